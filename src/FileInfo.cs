/*
 * Two plain data holders whose public fields are set once by their constructors. fcFileInfo is
 * built by fcFilePath with an upper-case path, an upper-case file-name key and a bundle group.
 * fcDownloadManager also builds it, with a request URL, an upper-case name and an empty group, and
 * both tag each entry with a language type.
 */
using UnityEngine;

// 파일 정보
public class fcFileInfo
{
    public string m_strFilePath;
    public string m_strFileName;
    public string m_strGroupName;
    public fcE_LANGUAGE_TYPE m_eLanguageType;
    //-----------------------------------
    public fcFileInfo(string strFilePath, string strFileName, string strGroupName, fcE_LANGUAGE_TYPE eLanguageType)
    {
        m_strFilePath = strFilePath;
        m_strFileName = strFileName;
        m_strGroupName = strGroupName;
        m_eLanguageType = eLanguageType;
    }
}
/// <summary>
/// Ties a file name and a bundle name to a WWW request and a language type.
/// </summary>
public class fcAssetInfo
{
    public string m_strFileName;
    public string m_strBundleName;
    public WWW m_www;
    public fcE_LANGUAGE_TYPE m_eLanguageType;
    //-----------------------------------
    public fcAssetInfo(string strFileName, string strBundleName, WWW www, fcE_LANGUAGE_TYPE eLanguageType)
    {
        m_strFileName = strFileName;
        m_strBundleName = strBundleName;
        m_www = www;
        m_eLanguageType = eLanguageType;
    }
}
