// Stand-in for Android's android.content.pm.PackageInfo (packageName, versionName).
namespace android.content.pm
{
    public class PackageInfo
    {
        public string packageName;
        public string versionName;

        public PackageInfo(string packageName, string versionName)
        {
            this.packageName = packageName;
            this.versionName = versionName;
        }
    }
}
