// ---------------------------------------------------------------------------------
//  fcVersionInfo
//
//  version information each data
//
//  Last update 2014/05/20
// --------------------------------------------------------------------------------- 
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Parses a version text of key=value lines, decides whether the client must update, and publishes
/// URLs, addresses and download jobs through static fields and shared singletons.
/// </summary>
public sealed class fcVersionInfo
{
	
	//------------------------	
	//	EXPORT
	//------------------------
	// public
	public static string	s_next_ver_name   = string.Empty;
	/// <summary>
	/// The installed app version, compared against version-list entries; with the default "0.0.0",
	/// a server version whose major part is above 0 makes the update Necessary.
	/// </summary>
	public static string	s_bundle_version  = "0.0.0";
	public static string	s_AppStoreLink    = string.Empty;
	public static string	s_streaming_path  = _GetBundleStreamingPath();
	/// <summary>
	/// Filled from the "cdn" key; s_Data_CDN below comes from "data_cdn" and prefixes the data and
	/// text download URLs.
	/// </summary>
	public static string	s_CDN			  = string.Empty;
	public static string	s_Data_CDN		  = string.Empty;
	/// <summary>
	/// Default used until a "web_url" key overrides it.
	/// </summary>
	public static string	s_Web_Url         = "http://auth.example:8613/";
	/// <summary>
	/// Read-only view of s_help_url_org, which is set from the "help_url" key.
	/// </summary>
	public static string	s_help_url		  { get { return s_help_url_org; } }
	/// <summary>
	/// Set from "text_ver" by LoadInfo and read by Info_GameTextDown, which therefore has to run
	/// after LoadInfo; stays 0 if the key is absent.
	/// </summary>
	public static int s_Text_Ver = 0;
	
	/// <summary>
	/// Only _Info_Version changes this, and never back to None, so a later LoadInfo cannot lower an
	/// earlier result.
	/// </summary>
	private static fcE_Client_Update_Type _client_update_type = fcE_Client_Update_Type.None;

	public static fcE_Client_Update_Type p_client_update_type { get{ return _client_update_type; } }

	// private
	private static string s_help_url_org		= string.Empty;
	
	//CS 게시판 URL
	public static string s_cs_url		= string.Empty; /// cs 게시판
	public static string s_forum_url	= string.Empty; /// 공식 포럼
	public static string s_faq_url		= string.Empty; /// faq
	public static string s_face_book_url= string.Empty; /// 페이스북

	// maintenance
	public static string s_maintenance_date = string.Empty;

	#region VersionInfo LOAD

	//--------------------------------
	//	VERSION INFOMATION
	//--------------------------------
	
    /// <summary>
    /// 버전 inf 텍스트를 파싱해서 필요한 데이터들을 설정. 
    /// </summary>
    /// <param name="strInfo">버전 fileString.</param>
    public static void LoadInfo( string strInfo, string file_name)
    {
		// Removing carriage returns lets Windows line endings split cleanly on '\n' without
		// leaving a trailing '\r' in values; a leading byte order mark is dropped next so it does
		// not stick to the first key.
		strInfo = strInfo.Replace("\r", string.Empty);
		
		if(strInfo.Length > 0 && strInfo[0] == '\ufeff')
		{
			strInfo = strInfo.Substring(1, strInfo.Length-1);
		}

		string branch = string.Empty;
		List<KeyValuePair<string, string>> version_list = new List<KeyValuePair<string, string>>();

		// Only version entries for this branch, compared without regard to case, are kept.
		branch = "Android";
		Dictionary<string, string> mapVersionInfo = new Dictionary<string, string>();

		string[] arrInfo = strInfo.Split('\n');
		for (int i = 0; i < arrInfo.Length; ++i)
		{
			if(arrInfo[i].Length == 0)
			{
				continue;
			}
			
			// Lines starting with ';' are comments; lines with no '=' or with nothing after it are
			// skipped too.
			if(arrInfo[i][0] == ';')
			{
				continue;
			} // comment line 확인 
			
			string strTemp = arrInfo[i];
			
			int iSplit = strTemp.IndexOf('=');
			if (iSplit == -1)
			{
				continue;
			}
			
			if ((iSplit + 1) >= strTemp.Length)
			{
				continue;
			}
			
			// value 값이 없는 지 확인 
			
			string key = strTemp.Substring(0, iSplit);
			// The key is the text before the first '=' and the value is everything after it, so
			// values may contain '='; nothing is trimmed, e.g. "data=12" gives key "data" and
			// value "12".
			string value = strTemp.Substring(iSplit + 1, strTemp.Length - (iSplit+1));
			
			// Keys are matched in lowercase from here on; values keep their case.
			string temp = key.ToLower();
			
			// Any key containing "version" is a version entry, e.g. value "Android,1.2.3,v1.txt"
			// becomes the pair 1.2.3 to v1.txt; a matching entry needs three comma fields or the
			// indexing throws.
			if(temp.Contains("version") == true)
			{
			    // ',' 를 기준으로 브랜치명, 버전명, 파일명으로 나누어 준다.
				
				string[] branch_version = value.Split(',');

				if(branch.ToLower() == branch_version[0].ToLower())
				{
                    KeyValuePair<string, string> pair = new KeyValuePair<string, string>(branch_version[1], branch_version[2]);

					// 리스팅한 버전을 검출해서 넣기 때문에, 중복 버전이 나올 확률을 배제할 수 없기 때문에
					// 중복되지 않게 제한을 걸어 놓는다.
					bool is_success = true;
					// When a version repeats, the first entry kept wins and later ones are
					// dropped.
					foreach(KeyValuePair<string, string> map_list in version_list)
					{
						if(map_list.Key == pair.Key)
						{
							is_success = false;
						}
					}
					
					if(is_success)
						version_list.Add(pair);
				}
			}
			else
			{
                // Dictionary.Add throws ArgumentException if two lines share a key after
                // lowercasing.
                mapVersionInfo.Add(temp, value);
			}
		}

        string cur_version = string.Empty;
		// File name reported by fcJalvetixSDK; its version is the fallback when the bundle version
		// has no entry.
		string req_version = (fcJalvetixSDK.GetVerTextName());
		string temp_req_version = string.Empty;
		
		// Walks entries in file order, noting the version listed for req_version, and stops at the
		// first entry equal to s_bundle_version, so entries after that one are never checked
		// against req_version.
		foreach(KeyValuePair<string, string> _version in version_list)
		{
			if (_version.Value == req_version)
			{
				temp_req_version = _version.Key;
			}

			if(_version.Key != s_bundle_version)
				continue;
			
			// If the bundle version points at the file being parsed, it is current; otherwise the
			// listed file is the next one, e.g. bundle 1.0.0 listed with b.txt while parsing a.txt
			// sets s_next_ver_name to b.txt.
			if(_version.Value == file_name)
			{
				cur_version = _version.Key;
			}
			else
			{
				// 이 다음 버전이 존재함 - 클라 실행자동 무조건 다운로드 진행
				s_next_ver_name = _version.Value;
			}
			break;
		}


		// A pending next file skips all settings below; the field is never cleared here, so every
		// later LoadInfo also returns at this point.
		if(s_next_ver_name.Length > 0)
		{
			return;
		}

		// With no entry for either version, cur_version stays empty and _Info_Version returns
		// without changing the update type.
		if(cur_version.Length <= 0)
		{
			cur_version	= temp_req_version;
		}

		// The data CDN must be read before _Info_LoadGameData, which builds its URL from
		// s_Data_CDN.
		_Info_Version(cur_version);
		_Info_Data_CDN_Url(mapVersionInfo);
		_Info_MarketLink( mapVersionInfo );
		_Info_LoadGameData( mapVersionInfo );
		_Info_GameText(mapVersionInfo);
		_Info_CDN_Url( mapVersionInfo );
		_Info_Notice(mapVersionInfo);
		_Info_Help_URL( mapVersionInfo );
		_Info_CS_URL(mapVersionInfo);
		_Info_Forum_URL(mapVersionInfo);
		_Info_Faq_URL(mapVersionInfo);
		_Info_FaceBook_URL(mapVersionInfo);
		_Info_AuthBaseAddress( mapVersionInfo );
		_Info_ServerManagerBaseAddress( mapVersionInfo );
		_Info_DeviceBaseAddress( mapVersionInfo );
		_Info_RelayBaseAddress( mapVersionInfo );
		_Info_BoardBaseAddress( mapVersionInfo );
		// 이벤트 소켓 주소 가져오기
		_Info_EventBaseAddress( mapVersionInfo );
		_Info_CommunityIP( mapVersionInfo );
		_Info_CommunityPort( mapVersionInfo );
		_Info_Maintenance( mapVersionInfo );
    }

    /// <summary>
    /// 서버 버전과 번들 버전을 비교해서 클라이언트 업데이트가 필요한지 설정한다. 
    /// </summary>
    /// <param name="ver">버젼</param>
    //-------------------------------------------------------
    private static void _Info_Version(string ver)
    {
        string cli_ver = ver;

		// Both versions must have at least three dot parts; extra parts are ignored, and int.Parse
		// throws on a non-numeric part.
		string[] arrVer = cli_ver.Split('.');
        if (arrVer.Length < 3)
        {
            return;
        }

        int iSvrVer1 = int.Parse( arrVer[0] );
        int iSvrVer2 = int.Parse( arrVer[1] );
        int iSvrVer3 = int.Parse( arrVer[2] );

        string[] arrVer2 = s_bundle_version.Split('.');
        if (arrVer2.Length < 3)
        {
            return;
        }

        int iVer1 = int.Parse( arrVer2[0]);
        int iVer2 = int.Parse( arrVer2[1] );
        int iVer3 = int.Parse( arrVer2[2] );
        
        // Compares numerically part by part: a newer major or minor needs an update, a newer patch
        // alone is advised, e.g. server 1.2.10 against bundle 1.2.9 gives Advice, and 1.3.0
        // against 1.2.9 gives Necessary.
        if (iSvrVer1 > iVer1)
        {
            _client_update_type = fcE_Client_Update_Type.Necessary;
            return;
        }

        if(iSvrVer1 == iVer1 && iSvrVer2 > iVer2)
		{
            _client_update_type = fcE_Client_Update_Type.Necessary;
            return;
        }

        if (iSvrVer1 == iVer1 && iSvrVer2 == iVer2 && iSvrVer3 > iVer3)
        {
			_client_update_type = fcE_Client_Update_Type.Advice;
        }
    }

	/// 버젼 정보에서 Market 이동시 사용하는 링크 정보를 가져온다. 
	//-------------------------------------------------------
	private static void _Info_MarketLink(Dictionary<string, string> mapVersionInfo)
	{
		string strAppLink = string.Empty;
		
		
		// 안드로이드
		strAppLink = "link_android";
		
		if(mapVersionInfo.ContainsKey(strAppLink))
			s_AppStoreLink = mapVersionInfo[strAppLink];
	}
	
	/// data 파일 다운로드를 진행합니다.
	private static void _Info_LoadGameData(Dictionary<string, string> mapVersionInfo)
	{
		string strKey = "data";
        if (mapVersionInfo.ContainsKey(strKey) == false) return;

        // The value is parsed as an int and turned back to text, so "007" becomes "7" and a
        // non-number throws; the callback is attached after construction.
        fcDownInfo down = new fcDownInfo( strKey, fcDataName.GAMEDATA, int.Parse(mapVersionInfo[strKey]).ToString(), s_Data_CDN + fcDataName.GAMEDATA, null );
        down._call_back_func = _SaveGameData;

        fcDownloadManager.Instance.AddDown( down, false );
    }

    static void _SaveGameData( fcDownInfo downInfo, bool error)
    {
        // On failure only the manager's shared error key is set and nothing is saved.
        if (error)
        {
            fcDownloadManager.Instance._error_key = "GT_Web_Down_Error_GameData";
            return;
        }
		fcSingleton<fcLocalFileManager>.Instance.DataSave(downInfo);
    }

	///	게임 텍스트의 버전에 따라서 다운로드를 진행한다.
	private static void _Info_GameTextDown(int text_ver, DownCallback downCall)
	{
		string down_name = fcDataName.SERVICE_GAMETEXT;
		// The download key appends the language type's name to "text_ver_"; the version and
		// callback come from the caller.
		fcDownInfo down = new fcDownInfo( "text_ver_"+minoNiaerviceType.LANGUAGE_TYPE.ToString(), down_name, text_ver.ToString(), s_Data_CDN + down_name, downCall );
		
		fcDownloadManager.Instance.AddDown( down, false );
    }
    static void _Info_GameText(Dictionary<string, string> mapVersionInfo)
	{
        string strKey = "text_ver";
        if (mapVersionInfo.ContainsKey(strKey) == false) return;

		s_Text_Ver = int.Parse(mapVersionInfo[strKey]);
    }
    static void _SaveGameText( fcDownInfo downInfo, bool error)
    {
        if (error)
        {
            fcDownloadManager.Instance._error_key = "GT_Web_Down_Error_GameText";
            return;
        }
		
		fcSingleton<fcLocalFileManager>.Instance.DataSave(downInfo);
    }

	// 원래 init 로직에서 처리하려고 했으나... 그렇게 되면 update실행 부분을 타이밍맞춰 넣기가 힘들어짐
	public static void Info_GameTextDown(DownCallback downCall)
	{
		// Uses the text version stored by the most recent LoadInfo, or 0 if none was read.
		_Info_GameTextDown(s_Text_Ver, downCall);
	}
	
	/// cdn Url 정보 저장해 둔다.
    //-------------------------------------------------------
    private static void _Info_CDN_Url(Dictionary<string, string> mapVersionInfo)
    {
        string strKey = "cdn";
        if (mapVersionInfo.ContainsKey(strKey) == false) return;

		s_CDN = mapVersionInfo[strKey];
    }
	
	
	/// data cdn Url 정보 저장해 둔다.
    //-------------------------------------------------------
    private static void _Info_Data_CDN_Url(Dictionary<string, string> mapVersionInfo)
    {
        string strKey = "data_cdn";
        if (mapVersionInfo.ContainsKey(strKey) == false) return;

		s_Data_CDN = mapVersionInfo[strKey];
    }

	// 게임 시작시 파일이 저장되어 있는 StreamingAssets 폴더의 경로를 구한다.
    //-------------------------------------------------------
    private static string _GetBundleStreamingPath()
    {
        string strDefaultBundlePath = string.Empty;
            // 원래 Application.dataPath + "/StreamingAssets/";하면 프로그램 폴더의 하위에 있는 위치를 가르킴.
			// 폰에서는 이거 못찾아서 Application.streamingAssetPath를 활용
		strDefaultBundlePath = Application.streamingAssetsPath + "/";
        return strDefaultBundlePath;
    }

	/// 공지사항 페이지 링크 저장
	//-------------------------------------------------------
	private static void _Info_Notice(Dictionary<string, string> mapVersionInfo)
	{
		string strKey = "web_url";
		if (mapVersionInfo.ContainsKey(strKey) == false) return;
		
		s_Web_Url = mapVersionInfo[strKey];
	}
	
	/// 도움말 URL 입력
	//-------------------------------------------------------
    private static void _Info_Help_URL(Dictionary<string, string> mapVersionInfo)
    {
        if (mapVersionInfo.ContainsKey("help_url") == false) return;

        s_help_url_org = mapVersionInfo["help_url"];
    }

	//CS 게시판 URL
	// cs - 고객지원게시판
	// forum - 일반공지내용, 이전 공식포럼과 동일
	// faq - 자주묻는 질문
	//-------------------------------------------------------
	/// CS 게시판
	//-------------------------------------------------------
    private static void _Info_CS_URL(Dictionary<string, string> mapVersionInfo)
    {
        if (mapVersionInfo.ContainsKey("cs_url") == false) return;

        s_cs_url = mapVersionInfo["cs_url"];
    }
    
	///공식 포럼
	//-------------------------------------------------------
	private static void _Info_Forum_URL(Dictionary<string, string> mapVersionInfo)
	{
		if (mapVersionInfo.ContainsKey("forum_url") == false) return;
		
		s_forum_url = mapVersionInfo["forum_url"];
	}
	
	/// Faq 
	//-------------------------------------------------------
	private static void _Info_Faq_URL(Dictionary<string, string> mapVersionInfo)
	{
		if (mapVersionInfo.ContainsKey("faq_url") == false) return;
		
		s_faq_url = mapVersionInfo["faq_url"];
	}
	
	/// 페이스북
	//-------------------------------------------------------
    private static void _Info_FaceBook_URL(Dictionary<string, string> mapVersionInfo)
    {
        if (mapVersionInfo.ContainsKey("face_book_url") == false) return;

        s_face_book_url = mapVersionInfo["face_book_url"];
    }
	
	/// 버젼에 상관없이 서버 장소는 같으므로 처음에 굽는다. 
	//-------------------------------------------------------
	private static void _Info_AuthBaseAddress(Dictionary<string, string> mapVersionInfo)
	{
		// The address comes from fcJalvetixSDK rather than the version file, so the map is not
		// read.
		fcSingleton<fcPlayerInfo>.Instance.p_auth_base_address = fcJalvetixSDK.GetJalvetixURL();
	}
	
	/// 서버 매니저 주소 (서버 on/off)
	//-------------------------------------------------------
	private static void _Info_ServerManagerBaseAddress(Dictionary<string, string> mapVersionInfo)
	{
		string strKey = "server_manager_base_address";
		if (mapVersionInfo.ContainsKey(strKey) == false) return;
		
		// These address setters write into the fcPlayerInfo singleton, and a missing key leaves
		// its previous value.
		fcSingleton<fcPlayerInfo>.Instance.p_server_manager_base_address = mapVersionInfo[strKey];
	}
	/// 버젼에 상관없이 InGame 채팅
	//-------------------------------------------------------
	private static void _Info_CommunityIP(Dictionary<string, string> mapVersionInfo)
	{
		string strKey = "community_ip";
		if (mapVersionInfo.ContainsKey(strKey) == false) return;
	}

	/// device 주소
	//-------------------------------------------------------
	private static void _Info_DeviceBaseAddress(Dictionary<string, string> mapVersionInfo)
	{
		string strKey = "device_base_address";
		if (mapVersionInfo.ContainsKey(strKey) == false) return;

		fcSingleton<fcPlayerInfo>.Instance.p_device_base_address = mapVersionInfo[strKey];
	}


	//	릴레이 주소, 포트
	//--------------------------------
	private static void _Info_RelayBaseAddress(Dictionary<string, string> mapVersionInfo)
	{
		string strKey = "relay_base_address";
		if (mapVersionInfo.ContainsKey(strKey) == false) return;
		
		fcSingleton<fcPlayerInfo>.Instance.p_relay_base_address = mapVersionInfo[strKey];
	}

	//	게시판 주소, 포트
	//--------------------------------
	private static void _Info_BoardBaseAddress(Dictionary<string, string> mapVersionInfo)
	{
		string strKey = "board_base_address";
		if (mapVersionInfo.ContainsKey(strKey) == false) return;
		
		fcSingleton<fcPlayerInfo>.Instance.p_board_base_address = mapVersionInfo[strKey];
	}

	//	이벤트 주소
	//--------------------------------
	private static void _Info_EventBaseAddress(Dictionary<string, string> mapVersionInfo)
	{
		string strKey = "event_base_address";
		if (mapVersionInfo.ContainsKey(strKey) == false) return;
		
		fcSingleton<fcPlayerInfo>.Instance.p_event_base_address = mapVersionInfo[strKey];
	}

	//	커뮤니티 포트 : 전투연습장 기준 
	//--------------------------------
	private static void _Info_CommunityPort(Dictionary<string, string> mapVersionInfo)
	{
		string strKey = "community_port";
		if (mapVersionInfo.ContainsKey(strKey) == false) return;
		// Convert.ToUInt16 throws on non-numeric text or on values outside 0 to 65535.
		fcSingleton<fcPlayerInfo>.Instance.p_community_port = System.Convert.ToUInt16( mapVersionInfo[strKey] );
	}

	// 점검시간을 읽는다.
	//--------------------------------
	private static void _Info_Maintenance(Dictionary<string, string> mapVersionInfo)
	{
		string strKey = "maintenance";
		if (mapVersionInfo.ContainsKey(strKey) == false) return;

		s_maintenance_date = mapVersionInfo[strKey];
	}


	private static void _SaveFile(WWW www, bool bError)
	{
		if (bError)
			return;
	}

    #endregion
	//--------------------------------
	//	유틸
	//--------------------------------

	// 점검시간 스킵하는지 파일이 존재하는지 판단
	public static bool IsSkipMaintenance()
	{
		// Only the existence of as.txt in persistentDataPath matters; its contents are not read.
		return System.IO.File.Exists(Application.persistentDataPath + "/as.txt");
	}
	
	/// 클라이언트 업데이트 내역
	 public enum fcE_Client_Update_Type
	{
		/// <summary>
		/// None stays until _Info_Version finds a newer server major or minor (Necessary) or only a
		/// newer patch (Advice).
		/// </summary>
		None,
		Necessary,
		Advice,
	}; // 클라이언트 버전이 낮아서 업데이트가 필요한가? 
}
