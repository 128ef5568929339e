// Stand-in for the game's Java plug-in com.valrelio.angelstone.PhoneStatus (device id, country, clipboard, packages, permissions).
using System;
using System.Globalization;

namespace com.valrelio.angelstone
{
    public class PhoneStatus
    {
        // A made-up hardware address, the same for the whole run.
        static readonly string _macAddress = MakeMacAddress();
        static string _clipboard = string.Empty;

        public static string GetMacAddress(object activity)
        {
            return _macAddress;
        }

        // Two-letter region of the machine's culture, lower case as Java's Locale gives it.
        public static string GetCountry(object activity)
        {
            string name = CultureInfo.CurrentCulture.Name;
            if (name.IndexOf('-') < 0)
                return string.Empty;
            return new RegionInfo(name).TwoLetterISORegionName.ToLowerInvariant();
        }

        public static void SetClipboard(object activity, string text)
        {
            _clipboard = text;
        }

        public static string GetClipboard(object activity)
        {
            return _clipboard;
        }

        // Only the game itself is installed on this device.
        public static bool IsInstalled(object activity, string packageName)
        {
            return packageName == com.unity3d.player.UnityPlayerActivity.PackageName;
        }

        // This device grants every permission.
        public static bool CheckPermission(object activity, string permission)
        {
            return true;
        }

        public static bool RequestPermission(object activity, string permission)
        {
            return true;
        }

        public static bool isEmulator()
        {
            return false;
        }

        static string MakeMacAddress()
        {
            byte[] bytes = Guid.NewGuid().ToByteArray();
            // Locally administered, unicast.
            bytes[0] = (byte)((bytes[0] & 0xFC) | 0x02);
            return string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", bytes[0], bytes[1], bytes[2], bytes[3], bytes[4], bytes[5]);
        }
    }
}
