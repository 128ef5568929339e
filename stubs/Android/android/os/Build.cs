// Stand-in for Android's android.os.Build and its nested class VERSION (SDK_INT).
namespace android.os
{
    public class Build
    {
        public class VERSION
        {
            // Android 9.
            public static int SDK_INT = 28;
        }
    }
}
