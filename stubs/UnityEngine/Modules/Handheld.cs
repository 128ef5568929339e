// Stand-in for UnityEngine.Handheld: the device has no vibrator here.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate() { }
    }
}
