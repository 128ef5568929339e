/*
 * Stores downloaded files under Application.persistentDataPath and records their versions in
 * fcGameConfig. A later run can then read a matching local copy instead of downloading the file
 * again.
 */
using UnityEngine;
using System.IO;

public class fcLocalFileManager : fcSingleton<fcLocalFileManager>
{
    //---------------------------------------------
    // 로컬 경로 값 가져오기
    public string GetLocalPath()
    {
        string strLocalPath = string.Empty;
		strLocalPath = Application.persistentDataPath + "/";
		return strLocalPath;
	}

	public void DataSave(fcDownInfo save_data)
	{
        string config_file_value = string.Empty;
        // Skips the write when the config already holds this version and the file exists.
        if (fcGameConfig.Get(save_data._save_key, ref config_file_value) && 
             config_file_value == save_data._ver && File.Exists(GetLocalPath() + save_data._file_name))
        {
            return;     
        }
        
        // With an empty save key the file is written without recording any version, so
        // CheckReadFile never accepts it.
        if ( save_data._save_key.Length > 0)
        {
            fcGameConfig.Set(save_data._save_key, save_data._ver);
            fcGameConfig.Save();
        }

        File.WriteAllBytes (GetLocalPath() + save_data._file_name,save_data._data_byte);
    }

	public bool CheckReadFile(fcDownInfo down_info)
	{
        string file_name = down_info._file_name;
		// Only requests built with a save key can be read locally; the stored version must equal
		// the requested one and the file must exist.
		if (down_info._save_key.Length > 0) 
		{
			string config_ver = string.Empty;
			if (!fcGameConfig.Get(down_info._save_key, ref config_ver)) 
			{
				return false;
			}
            if (down_info._ver == config_ver && File.Exists(GetLocalPath() + file_name))
            {
                return true;
            }
		}
		return false;
	}
}
