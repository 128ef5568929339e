/*
 * Scans a folder under Assets and its visible subfolders, recording every file of a listed type
 * under its upper-case file name. Each entry keeps the full upper-case path and a group. The group
 * is the last folder in the path whose name contains "_BUNDLE", or otherwise the root folder name.
 * CollectFilePath clears and rebuilds the table, and GetFileInfo reads it without regard to case.
 */
using System.Collections.Generic;
using System.IO;

public class fcFilePath
{
    private const string KEYWORD = "_BUNDLE";

    //---------------------------------------------
    static string[] _OBJECT_TYPE = new string[] {
        ".PREFAB", ".MAT", ".PNG", ".EXR", ".SHADER", ".TXT", ".BYTES", ".XML", ".ASSET",".MP3",
    };
    /// <summary>
    /// Keyed by upper-case file name alone, so when two folders hold the same name only the first
    /// file found is kept.
    /// </summary>
    Dictionary<string, fcFileInfo> _dicFileContains = new Dictionary<string, fcFileInfo>();
    public Dictionary<string, fcFileInfo> p_dicFileContains { get { return _dicFileContains; } }
    string _strRootFolderName = string.Empty;

    public void CollectFilePath(string strFolder)
    {
        _dicFileContains.Clear();
        strFolder = strFolder.ToUpper();
        string folder;
        // "Ui" becomes "ASSETS/UI" with root name "UI". "Assets/Res/Ui" keeps its path and uses
        // its last segment, "UI", as the root name.
        if (strFolder.Contains("ASSETS/") == false)
        {
            folder = "ASSETS/" + strFolder;
            _strRootFolderName = strFolder;
        }
        else
        {
            folder = strFolder;
            string[] seperate = strFolder.Split('/');
            _strRootFolderName = seperate[seperate.Length - 1];
        }

        _AddFiles(folder);
        _SubDirectorys(folder);
    }
    //-----------------------------------------
    public fcFileInfo GetFileInfo(string strFileName)
    {
        fcFileInfo find_info = null;
        string strName = strFileName.ToUpper();
        _dicFileContains.TryGetValue(strName, out find_info);
        return find_info;
    }
    //-----------------------------------------
    private void _AddFiles(string dirPath)
    {
        string[] files = Directory.GetFiles(dirPath);

        foreach (string strFileName in files)
        {
            // Backslashes are turned into slashes so the path splits into folders the same way on
            // every platform.
            string upper_name = strFileName.ToUpper().Replace('\\', '/');
            // A name ending in ".META" is skipped, however many dots it has.
            if (upper_name.EndsWith(".META"))
            {
                continue;
            }
            string strGroupName = _strRootFolderName;
            // Example: "ASSETS/RES/UI_BUNDLE/ICON.PNG" gets the group "UI_BUNDLE". A segment with
            // an extension, such as a file named "X_BUNDLE.PNG", is not taken as a group.
            if (upper_name.Contains(KEYWORD))
            {
                string[] folders = upper_name.Split('/');
                foreach (string folder in folders)
                {
                    if (!folder.Contains(KEYWORD))
                    {
                        continue;
                    }
                    if (Path.HasExtension(folder))
                    {
                        continue;
                    }
                    strGroupName = folder;
                }
            }
            
            string origin_file_name = Path.GetFileName(upper_name);
            string strFileNameKey = origin_file_name.ToUpper();
            // _TypeCheck looks for the extension anywhere in the name, so "A.PNG.BAK" also passes.
            if (!_TypeCheck(strFileNameKey))
            {
                continue;
            }

            // 키 명칭이 원본파일 이벤트(지속적 게임 진행 가능하도록)에 덮어쓰지 못하게
            fcE_LANGUAGE_TYPE language_type = fcResourceUtil.GetLanguageType(origin_file_name);

            if (!_dicFileContains.ContainsKey(strFileNameKey))
            {
                _dicFileContains.Add(strFileNameKey, new fcFileInfo(upper_name, strFileNameKey, strGroupName, language_type));
            }
        }
    }
    private void _SubDirectorys(string dirPath)
    {
        // Recursion is depth-first and a folder's own files are added before its subfolders, so on
        // a name clash the file nearer the root of that branch wins.
        string[] folders = Directory.GetDirectories(dirPath);

        foreach (string strFolderPath in folders)
        {
            DirectoryInfo csInfo = new DirectoryInfo(strFolderPath);
            // Hidden subfolders and everything beneath them are skipped; the starting folder
            // itself is not checked.
            if ((csInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                continue;
            _AddFiles(strFolderPath);
            _SubDirectorys(strFolderPath);
        }
    }

    private bool _TypeCheck(string file_name)
    {
        for(int i = 0; i < _OBJECT_TYPE.Length; ++i)
        {
            if(!file_name.Contains(_OBJECT_TYPE[i]))
            {
                continue;
            }
            return true;
        }
        return false;
    }

}
