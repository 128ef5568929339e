// Stand-in for Android's android.content.pm.PackageManager (getPackageInfo of the game's own package).
namespace android.content.pm
{
    public class PackageManager
    {
        public PackageInfo getPackageInfo(string packageName, int flags)
        {
            return new PackageInfo(packageName, StandIn.StandinSettings.AppVersion);
        }
    }
}
