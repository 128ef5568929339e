/*
 * Runs file downloads one at a time from a queue and keeps the finished results by upper-case file
 * name. Init creates the component. AddDown either answers from the result cache or enqueues the
 * request, and Update starts the next request only while the state is Idle. The _UpdateDown
 * coroutine fetches from the web or from a valid local copy, stores the result and fires the
 * callback. The language tables map a base file name to the downloaded file for the service
 * language, and the Get methods read results through that mapping, decompressing ".compress" data.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

sealed public class fcDownloadManager : MonoBehaviour
{
    //------------------------------------
    float _fProgerss = 0.0f;    
    /// <summary>
    /// Progress of the current request only, from 0 to 1 as WWW reports it; it is reset to 0 when
    /// each request starts.
    /// </summary>
    public float p_fProgress { get { return _fProgerss; } }

    /// <summary>
    /// Counts the requests still waiting, not the one currently downloading.
    /// </summary>
    public int p_Count { get { return _queueDownload.Count; } }

    fcE_Down_State _eDownState = fcE_Down_State.Idle;
    public fcE_Down_State p_eDownState { get { return _eDownState; } }
    
    static fcDownloadManager _Instance = null;
    static public fcDownloadManager Instance { get { return _Instance; } }

    // 서버 Url
    public static string WEB_URL;

    Queue<fcDownInfo> _queueDownload = new Queue<fcDownInfo>();
    /// <summary>
    /// Holds only successful results, keyed by upper-case file name without its directory, so two
    /// paths ending in the same name share one entry.
    /// </summary>
    Dictionary<string, fcDownInfo> _dicResultDown = new Dictionary<string, fcDownInfo>();

    public string _error_key = string.Empty;
    //-------------------------------------
    // 언어 파일 리스트
    Dictionary<string, fcFileInfo> _res_down_language = new Dictionary<string, fcFileInfo>();
    /// <summary>
    /// _res_down_eng receives entries whose name parses as KOR and _res_down_other receives every
    /// other language; _res_down_language is rebuilt from both after each result.
    /// </summary>
    Dictionary<string, fcFileInfo> _res_down_eng = new Dictionary<string, fcFileInfo>();
    Dictionary<string, fcFileInfo> _res_down_other = new Dictionary<string, fcFileInfo>();
    //------------------------------------
    static public void Init(string strWebUrl)
    {
        // Must run before any other use; it sets the base URL and creates the object that Instance
        // returns.
        WEB_URL = strWebUrl;
        GameObject obj = new GameObject("DownLoader");
        _Instance = obj.AddComponent<fcDownloadManager>();
    }
    void Start()
    {
        // Keeps the downloader and its result tables alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }
    //-------------------------------------
    void Update()
    {
        // A Download or Stop state blocks dequeuing, which keeps the manager to one request in
        // flight.
        if (p_eDownState != fcE_Down_State.Idle)
            return;

        if (_queueDownload.Count > 0)
        {
            // 아직 다운 받지 않은 경우
            fcDownInfo downInfo = _queueDownload.Dequeue();
            StartCoroutine(_UpdateDown(downInfo));
        }
    }
    public void AddDown(fcDownInfo downInfo,bool reflesh = false)
    {
        // Keys ignore directory and case, so "Data/gametext.compress" is looked up as
        // "GAMETEXT.COMPRESS".
        string fileName = Path.GetFileName(downInfo._file_name);
        string strUpper = fileName.ToUpper();

        // With reflesh set, the old result is dropped so the file is fetched again instead of
        // being answered from the cache.
        if(reflesh && _dicResultDown.ContainsKey(strUpper))
        {
            _dicResultDown.Remove(strUpper);
        }

        fcDownInfo csResultInfo = null;
        // 이미 다운 받은 경우
        if (_dicResultDown.TryGetValue(strUpper, out csResultInfo))
        {
            // Re-registering a cached hit keeps the language tables in step even though nothing
            // new was downloaded.
            _AddResDownLanguage(strUpper, csResultInfo);

            if (downInfo._call_back_func != null)
            {
                // A cached hit calls back at once with false as the second argument, the same
                // error flag _UpdateDown passes there.
                downInfo._call_back_func(csResultInfo, false);
            }
        }
        // 아직 다운 받지 않은 경우
        else
        {
            // Queued requests are not checked for duplicates, so the same file can be fetched
            // twice.
            _queueDownload.Enqueue(downInfo);
        }
    }

    IEnumerator _UpdateDown(fcDownInfo downInfo)
    {
        _fProgerss = 0.0f;
        // The state is set here rather than in Update, so it stays Download for the whole
        // coroutine.
        _eDownState = fcE_Down_State.Download;
        string fileName = Path.GetFileName(downInfo._file_name);
        string strUpper = fileName.ToUpper();
        
        // 로컬에 미리 저장된 파일이 있는지 체크
        if (fcSingleton<fcLocalFileManager>.Instance.CheckReadFile(downInfo))
        {
            downInfo._web_url = "file://" + fcSingleton<fcLocalFileManager>.Instance.GetLocalPath() + downInfo._file_name;
        }

        WWW wwwDown = new WWW(downInfo._web_url);
        // ShowSystemMessage matches the full _file_name, so a name that includes a directory shows
        // no message.
        ShowSystemMessage(downInfo._file_name);

        // Polls once per frame and copies the WWW progress into p_fProgress until the request
        // completes.
        while(wwwDown.isDone == false)
        {
            _fProgerss = wwwDown.progress;
            yield return null;
        }
        // 에러 체크
        bool bError = false;
        if(wwwDown.error != null)
        {
            if(fcSingleton<fcUIManager>.Instance.p_s_loading_ui != null)
                fcSingleton<fcUIManager>.Instance.p_s_loading_ui.PrintSystemMessage(
                    fcSingleton<fcGameText>.Instance.GetText("GT_DownLoad_Message_2"), true);

            bError = true;
        }

        // The data, the WWW object and the final URL are attached even on error, so the callback
        // can inspect what was received.
        downInfo._down = wwwDown;
        downInfo._data_byte = wwwDown.bytes;
        downInfo._url = wwwDown.url;
        
        if(bError == false)
        {
            // The key may already exist, e.g. when the same file was queued twice
            // before the first finished; the later result replaces it.
            _dicResultDown[strUpper] = downInfo;
            _AddResDownLanguage(strUpper, downInfo);
        }
        
        // Returning to Idle before the callback lets a callback queue another request, which the
        // next Update then starts.
        _eDownState = fcE_Down_State.Idle;
        if(downInfo._call_back_func != null)
        {
            downInfo._call_back_func(downInfo, bError);
        }
    }
    //--------------------------------------
    // 다운로드 스트링 얻기
    public string GetDownloadText(string strFileName)
    {
        fcFileInfo info = null;
        // A base name such as "GAMETEXT.COMPRESS" is redirected to the file chosen for the service
        // language; names not in the table are used unchanged.
        if (_res_down_language.TryGetValue(strFileName, out info))
        {
            strFileName = info.m_strFileName.ToUpper();
        }
        fcDownInfo csDownInfo = null;
        // Only successful downloads are in this table, so a failed or pending request yields an
        // empty string.
        if (_dicResultDown.TryGetValue(strFileName, out csDownInfo) == false)
        {
            return string.Empty;
        }

        byte[] outPut = null;

        if (outPut == null)
        {
            if (csDownInfo._down == null)
                return string.Empty;
            outPut = csDownInfo._data_byte;
        }

        // Compressed data is decompressed on every call; the result is not cached.
        if (csDownInfo.IsCompress())
        {
            outPut = _Decompress(csDownInfo._data_byte);
        }

        // fcResourceUtil picks the text encoding from the bytes themselves.
        System.Text.Encoding encoding = fcResourceUtil.GetEncodingType(outPut);
        return encoding.GetString(outPut);
    }
    public byte[] GetDownloadBytes(string strFileName)
    {
        fcFileInfo info = null;
        if (_res_down_language.TryGetValue(strFileName, out info))
        {
            strFileName = info.m_strFileName.ToUpper();
        }
        fcDownInfo csDownInfo = null;
        if (_dicResultDown.TryGetValue(strFileName, out csDownInfo) == false)
        {
            return null;
        }
        if (csDownInfo._down == null)
            return null;

        if (csDownInfo.IsCompress())
        {
            return _Decompress(csDownInfo._data_byte);
        }
        // For uncompressed files the stored array itself is returned, not a copy.
        return csDownInfo._data_byte;
    }
    public fcDownInfo GetDownloadInfo(string strFileName)
    {
        fcFileInfo info = null;
        if (_res_down_language.TryGetValue(strFileName, out info))
        {
            strFileName = info.m_strFileName.ToUpper();
        }
        fcDownInfo csDownInfo = null;
        if (_dicResultDown.TryGetValue(strFileName, out csDownInfo) == false)
        {
            return null;
        }
        return csDownInfo;
    }
    private void ShowSystemMessage(string name)
    {
        string msg = string.Empty;

        // Comparisons are exact and case-sensitive; a name not listed leaves msg empty, so nothing
        // is printed.
        if (name == fcDataName.BUNDLE_LIST_NAME)
        {
            msg = "GT_Down_BundleList";
        }
        else if (name == fcDataName.ASSET_LIST_NAME)
        {
            msg = "GT_Down_AssetList";
        }
        else if (name == fcDataName.GAMEDATA)
        {
            msg = "GT_Down_Data";
        }
        else if (name == fcDataName.SERVICE_GAMETEXT)
        {
            msg = "GT_Down_Text";
        }
        
        if (msg != string.Empty && fcSingleton<fcUIManager>.Instance.p_s_loading_ui != null)
        {
            fcSingleton<fcUIManager>.Instance.p_s_loading_ui.PrintSystemMessage(fcSingleton<fcGameText>.Instance.GetText(msg), false);
        }
    }
    public void DownStop()
    {
        // Update dequeues only in Idle, so queued requests wait until DownStart. A request already
        // running still finishes and then sets the state back to Idle itself.
        _eDownState = fcE_Down_State.Stop;
    }
    public void DownStart()
    {
        _eDownState = fcE_Down_State.Idle;
    }
    //--------------------------------------
    void _AddResDownLanguage(string upper_name, fcDownInfo down_info)
    {
        // fcResourceUtil parses the language from the upper-case file name. Each name is added
        // once, and later results for it do not replace its stored entry.
        fcE_LANGUAGE_TYPE language_type = fcResourceUtil.GetLanguageType(upper_name);
        if (language_type != fcE_LANGUAGE_TYPE.KOR)
        {
            if (!_res_down_other.ContainsKey(upper_name))
            {
                _res_down_other.Add(upper_name, new fcFileInfo(down_info._web_url, upper_name, string.Empty, language_type));
            }
        }
        else
        {
            if (!_res_down_eng.ContainsKey(upper_name))
            {
                _res_down_eng.Add(upper_name, new fcFileInfo(down_info._web_url, upper_name, string.Empty, language_type));
            }
        }
        // 언어 파일 덮어쓰기
        _res_down_language = new Dictionary<string, fcFileInfo>(_res_down_eng);

        // The table is first copied from the KOR entries under their own names. For a non-KOR
        // service language, entries of that language then replace or add their base names.
        if (minoNiaerviceType.LANGUAGE_TYPE != fcE_LANGUAGE_TYPE.KOR)        // 리소스 언어 파일 덮어쓰기
        {
            foreach (KeyValuePair<string, fcFileInfo> pair in _res_down_other)
            {
                if (minoNiaerviceType.LANGUAGE_TYPE != pair.Value.m_eLanguageType)
                    continue;

                string key = pair.Key;
                // Strips the language suffix so the file stands in for its base name:
                // "GAMETEXT_<LANG>.COMPRESS" becomes "GAMETEXT.COMPRESS" and replaces the KOR
                // entry of that name. Replace removes every occurrence of the suffix in the key.
                key = key.Replace("_" + pair.Value.m_eLanguageType.ToString().ToUpper(), string.Empty);

                if (_res_down_language.ContainsKey(key))
                {
                    _res_down_language[key] = pair.Value;
                }
                else
                {
                    _res_down_language.Add(key, pair.Value);
                }
            }
        }
    }

    /// <summary>
    /// Expects LZMA data. The first 5 bytes go to the decoder as its properties, the next 8 give
    /// the output length with the least significant byte first, and the rest is the compressed
    /// stream. Returns null if the data ends before those 8 bytes are read.
    /// </summary>
    private byte[] _Decompress(byte[] data)
    {
        using (MemoryStream destination = new MemoryStream())
        {
            using (MemoryStream source = new MemoryStream(data))
            {
                SevenZip.Compression.LZMA.Decoder decoder = new SevenZip.Compression.LZMA.Decoder();
                byte[] datetime = new byte[5];
                source.Read(datetime, 0, 5);
                long lenth = 0;
                for (int i = 0; i < 8; i++)
                {
                    int v = source.ReadByte();
                    if (v < 0)
                    {
                        return null;
                    }

                    // Example: the length bytes 00 10 00 00 00 00 00 00 give 0x1000, that is 4096
                    // bytes of output.
                    lenth |= ((long)(byte)v) << (i * 8);
                }

                long input_lenth = source.Length - source.Position;
                decoder.SetDecoderProperties(datetime);
                decoder.Code(source, destination, input_lenth, lenth, null);
                return destination.ToArray();
            }
        }

    }
}
