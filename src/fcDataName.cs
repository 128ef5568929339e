/*
 * Holds the fixed names of the downloaded data, text and list files and of the upload folder, and
 * picks the game text file for the service language. fcDownloadManager compares a request's file
 * name against these names to choose the loading message it shows.
 */
using UnityEngine;

//-----------------------------------
//  fcDataName
//-----------------------------------       
public class fcDataName : fcSingleton<fcDataManager> 
{
    //-----------------------------------
    public static readonly string COMPRESS_EXT = ".compress";
    public static readonly string GAMEDATA = "GameData_Client" + COMPRESS_EXT;
    public static readonly string GAMETEXT = "GameText" + COMPRESS_EXT;
    public static readonly string BUNDLE_LIST_NAME = "BUNDLELIST.ASSETBUNDLE";
    public static readonly string ASSET_LIST_NAME = "OBJECTLIST.ASSETBUNDLE";

    public static readonly string ASSETBUNDLE_FOLDER_NAME = "UploadFiles";
    //-----------------------------------   
    public static string SERVICE_GAMETEXT 
    { 
        get 
        {
            // KOR yields "GameText.compress". Any other language yields "GameText_" plus the enum
            // name plus ".compress", for example "GameText_<LANG>.compress".
            if (minoNiaerviceType.LANGUAGE_TYPE != fcE_LANGUAGE_TYPE.KOR)            
            {
                return string.Format("GameText_{0}{1}", minoNiaerviceType.LANGUAGE_TYPE.ToString(), COMPRESS_EXT);
            }
            else
            {
                return GAMETEXT;
            }
	    } 
    }
    //-----------------------------------
}
