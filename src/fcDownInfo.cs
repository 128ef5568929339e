/*
 * Describes one download request and, once it is finished, its result. fcDownloadManager fills
 * _down, _data_byte and _url. The save key and version from the longer constructor let
 * fcLocalFileManager decide whether a stored local copy can be read instead.
 */
using UnityEngine;

//-----------------------------------
//  fcDownInfo
//-----------------------------------
public class fcDownInfo
{
    public WWW _down;
    public byte[] _data_byte;

    public DownCallback _call_back_func;

    public string _save_key = string.Empty;
    public string _file_name = string.Empty;
    public string _ver = string.Empty;

    public string _web_url = string.Empty;
    public string _url = string.Empty;

    public fcDownInfo(string fileName, string webURL, DownCallback callback = null)
    {
        _file_name = fileName;
        _call_back_func = callback;
        _web_url = webURL;
    }
    public fcDownInfo(string configKey, string fileName, string version, string webURL, DownCallback callback = null)
    {
        _save_key = configKey;
        _file_name = fileName;
        _ver = version;
        _web_url = webURL;
        _call_back_func = callback;
    }

    /// <summary>
    /// Uses a case-sensitive substring test, so ".compress" anywhere in the name, not only at its
    /// end, marks the data for LZMA decompression when it is read.
    /// </summary>
    public bool IsCompress()
    {
        return _file_name.Contains(fcDataName.COMPRESS_EXT);
    }
}
