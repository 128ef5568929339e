/*
 * Screen and binary helpers. ScreenRotation allows auto-rotation between the two landscape
 * orientations only. ReadString reads an Int32 character count followed by that many characters,
 * as two-byte little-endian UTF-16 or as one-byte ASCII when bUnicode is false.
 */
using UnityEngine;
using System.IO;
using System.Text;

public static class fcUtil
{
    public static void ScreenRotation()
    {
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
    }

    public static string ReadString(BinaryReader binaryReader, bool bUnicode = true)
    {
        int nCharSize = 2;
        if (bUnicode == false) nCharSize = 1;

        // The count is in characters and becomes bytes here: a count of 3 in Unicode mode reads 6
        // bytes.
        int nCount = binaryReader.ReadInt32() * nCharSize;
        byte[] buffer = binaryReader.ReadBytes(nCount);
        string retString;

        if (bUnicode)
        {
            UnicodeEncoding unicode = new UnicodeEncoding();
            retString = unicode.GetString(buffer);
        }
        else
        {
            ASCIIEncoding ascii = new ASCIIEncoding();
            retString = ascii.GetString(buffer);
        }
        return retString;
    }
}
