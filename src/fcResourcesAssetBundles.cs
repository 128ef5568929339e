/*
 * Downloads, caches and indexes asset bundles, then serves their assets synchronously or through a
 * one-at-a-time async queue. LoadStartBundles fetches a bundle list; _SetAssetList parses it and
 * queues one manifest download per bundle. The last manifest triggers _SetBundleList, which splits
 * bundles into cached and to-download sets. Update runs one _CachingResource coroutine at a time;
 * when the queue empties, the user is asked to download the rest, or _UpdateAssetList indexes
 * assets and Refresh fills the lookup. Load refuses names still pending in the async queue.
 */
#define _USE_WEB_LOG_

using UnityEngine;
using System.Collections;
using System.IO;
using System.Linq;
using System.Collections.Generic;

public class fcResourcesAssetBundles : MonoBehaviour, fcResource
{
	public static bool CachingClear = false;

	private List<fcBundleAssetList> _listAssets = new List<fcBundleAssetList>();
	/// <summary>
	/// Holds each loaded bundle under its name ending in ".assetbundle". _CachingResource fills it
	/// and _UpdateAssetList reads it.
	/// </summary>
	private Dictionary<string, WWW> _dicBundles = new Dictionary<string, WWW>();
	/// <summary>
	/// The lookup used by Load and _LoadAsync: it maps an upper-case asset name to its asset, and
	/// Refresh rebuilds it from the two maps below.
	/// </summary>
	private Dictionary<string, fcAssetInfo> _dicResDatas = new Dictionary<string, fcAssetInfo>();
	/// <summary>
	/// English assets, and assets with any other language suffix, each keyed by full upper-case
	/// name.
	/// </summary>
	private Dictionary<string, fcAssetInfo> _dicResDatasEng = new Dictionary<string, fcAssetInfo>();
	private Dictionary<string, fcAssetInfo> _dicResDatasOther = new Dictionary<string, fcAssetInfo>();
	
	private Queue<fcLoadQueueInfo> _queueLoadBundles = new Queue<fcLoadQueueInfo>();
	private Queue<fcAsyncLoadQueueInfo> _async_load_list = new Queue<fcAsyncLoadQueueInfo>();

	private AssetBundleRequest _current_async_req = null;
	private fcAsyncLoadQueueInfo _current_async_info = null;

	private fcBundleList _bundles = ScriptableObject.CreateInstance<fcBundleList>();

	/// <summary>
	/// True while a _CachingResource coroutine runs. Update starts a new one only when it is false,
	/// so bundles load strictly one after another.
	/// </summary>
	bool _is_load_cahing = false;
	
	private class fcLoadQueueInfo
	{
		public Hash128 _verion;
		public string _bundle_name = string.Empty;
		
		public fcLoadQueueInfo(string name, Hash128 ver)
		{
			_bundle_name = name;
			_verion = ver;
		}
	}
	
	void Start()
	{
		DontDestroyOnLoad(gameObject);		// 게임 오브젝트가 쥴어지지 않도록
	}

	/// <summary>
	/// Builds the CDN URL. For "Android.txt" the result is fcVersionInfo.s_CDN +
	/// "Android/Android.txt", whichever branch runs.
	/// </summary>
	string _GetPlatformPath(string bundle_name, bool is_down, bool log = true)
	{
		string strPath = string.Empty;
		
		if (is_down || bundle_name.ToUpper().Contains("_DOWNLOAD"))
		{
			string strPlatform = string.Empty;
					strPlatform = "Android";
			strPath = fcVersionInfo.s_CDN + strPlatform + "/";
		}
		else
		{
			string strPlatform = string.Empty;
					strPlatform = "Android";
			strPath = fcVersionInfo.s_CDN + strPlatform + "/";
		}

		return strPath + bundle_name;
	}
	
	/// <summary>
	/// Each frame it advances _enumerator, starts a queued async load if none is running, finishes
	/// a completed one, and starts the next bundle caching step.
	/// </summary>
	void Update()
	{
		if(_enumerator != null)
		{
			if(!_enumerator.MoveNext())
				_enumerator = null;
		}

		_NextAsyncLoad();

		// 비동기 방식으로 에셋을 로드할 때
		if (_current_async_req != null && _current_async_req.isDone)
		{
			string file_name = _current_async_info._file_name;
			Object loaded_obj = _current_async_req.asset;

			List<LoadAsyncCallback> call_list = _current_async_info._complete_call_list;
			List<object> param_list = _current_async_info._param_list;
			// The object is registered with the resource manager before callbacks run, so a
			// callback that looks it up finds it as preloaded.
			fcSingleton<fcResourceManager>.Instance.AddPreloadObject(file_name, loaded_obj);

			// These are cleared before the callbacks run, so a callback can queue more work and
			// the _NextAsyncLoad call below can start the next item in the same frame.
			_current_async_info = null;
			_current_async_req = null;

			if (call_list.Count > 0)
			{
				for (int i = 0; i < call_list.Count; i++)
				{
					// Callbacks and parameters are parallel lists, so param_list needs an entry
					// for each callback index.
					call_list[i](file_name, loaded_obj, param_list[i]);
				}
			}
			
			_NextAsyncLoad();
		}

		if(_queueLoadBundles.Count == 0)
			return;
		
		if(!_is_load_cahing)
		{
			_is_load_cahing = true;

			fcLoadQueueInfo data = _queueLoadBundles.Dequeue();
			StartCoroutine(_CachingResource(data._bundle_name, data._verion));	
		}
	}
	
	/// <summary>
	/// Dequeues at most one request per call, and only while no request is in flight. A name
	/// already preloaded is answered at once from the resource manager. A name missing from
	/// _dicResDatas gets its callbacks with a null object. Otherwise an AssetBundleRequest starts
	/// and Update finishes it.
	/// </summary>
	void _NextAsyncLoad()
	{
		if (_async_load_list.Count > 0)
		{
			// 비동기 객체 로드가 현재 작업중이지 않을 경우에만..
			if (_current_async_req == null)
			{
				_current_async_info = _async_load_list.Dequeue();
				if (_current_async_info != null)
				{
					// Preload 정보에 저장되어 있지 않다면.. 
					if (!fcSingleton<fcResourceManager>.Instance.IsPreload(_current_async_info._file_name))
					{
						_current_async_req = _LoadAsync(_current_async_info._file_name);
					}
					// Preload 정보에 저장되어 있을 경우에는 콜백을 보낸다.
					else
					{
						if (_current_async_info._complete_call_list.Count > 0)
						{
							Object obj = fcSingleton<fcResourceManager>.Instance.Load(_current_async_info._file_name);
							for (int i = 0; i < _current_async_info._complete_call_list.Count; i++)
							{
								_current_async_info._complete_call_list[i](_current_async_info._file_name, obj, _current_async_info._param_list[i]);
							}
						}
						_current_async_info = null;
					}
				}
				
				// 객체 로드 정보가 없을 경우.. 
				if (_current_async_req == null)
				{
					if (_current_async_info != null)
					{
						for (int i = 0; i < _current_async_info._complete_call_list.Count; i++)
						{
							_current_async_info._complete_call_list[i](_current_async_info._file_name, null, _current_async_info._param_list[i]);
						}
					}
					_current_async_info = null;
				}
			}
		}
	}
	
	public void Init()
	{
		_dicResDatas.Clear();
		_listAssets.Clear();

		bool bUseNetCaching = true;
		
		if(!bUseNetCaching)
			return;
		
		// 1024^3 bytes, 1 GiB, for Unity's disk cache of downloaded bundles.
		UnityEngine.Caching.maximumAvailableDiskSpace = 1024 * 1024 * 1024;	// 1 giga
	}
	
	/// <summary>
	/// Keys are upper-case, so callers pass the upper-case name. Returns null for unknown names,
	/// and also while the same name is current or queued for async loading, which keeps one asset
	/// from being loaded both ways.
	/// </summary>
	public Object Load(string fileUpper)
	{
		// 비동기 로딩 요청이 아직 끝나지 않았을 경우에는 동기 방식으로의 로딩을 막는다.
		if (_async_load_list.Count > 0)
		{
			if (_current_async_info != null && _current_async_info._file_name == fileUpper)
			{
				return null;
			}
			else
			{
				foreach (fcAsyncLoadQueueInfo data in _async_load_list)
				{
					if (data._file_name == fileUpper)
					{
						return null;
					}
				}
			}
		}
		
		fcAssetInfo retInfo = null;
		if (!_dicResDatas.TryGetValue(fileUpper, out retInfo))
		{
			return null;
		}
		return retInfo.m_www.assetBundle.LoadAsset(retInfo.m_strFileName);
	}
	
	private AssetBundleRequest _LoadAsync(string fileUpper)
	{
		fcAssetInfo retInfo = null;
		if (!_dicResDatas.TryGetValue(fileUpper, out retInfo))
		{
			return null;
		}
		return retInfo.m_www.assetBundle.LoadAssetAsync(retInfo.m_strFileName);
	}
	
	/// <summary>
	/// Starts from a copy of the English map, then overlays each variant in the current language
	/// under its name with "_" plus the language removed. A key "TITLE_XYZ.PNG" under a language
	/// named XYZ replaces "TITLE.PNG". Keys are already upper-case, hence ToUpper on the enum name.
	/// </summary>
	public void Refresh()
	{	
		_dicResDatas = new Dictionary<string, fcAssetInfo>(_dicResDatasEng);
	
		if(minoNiaerviceType.LANGUAGE_TYPE == fcE_LANGUAGE_TYPE.ENG)
			return;

		foreach(KeyValuePair<string, fcAssetInfo> kp in _dicResDatasOther)
		{
			if(minoNiaerviceType.LANGUAGE_TYPE != kp.Value.m_eLanguageType)
				continue;
			
			string strNewFileName = kp.Key;
			strNewFileName = strNewFileName.Replace("_" + kp.Value.m_eLanguageType.ToString().ToUpper(), string.Empty);

			if(_dicResDatas.ContainsKey(strNewFileName))
				_dicResDatas[strNewFileName] = kp.Value;
			else
				_dicResDatas.Add(strNewFileName, kp.Value);
		}
	}

	// 게임 시작시 다운 받아야 되는 번들 리스트 얻기
	public void LoadStartBundles()
	{
		bool bIsDown = true;
		string strPath = string.Empty;

		strPath = "Android.txt";

		// The list file always takes the download path, and _SetAssetList receives it.
		fcDownloadManager.Instance.AddDown(
			new fcDownInfo(strPath, _GetPlatformPath(strPath, bIsDown), new DownCallback(_SetAssetList)));
	}
	
	public bool IsBundleLoadComplete()
	{
		// True once Refresh has put at least one asset into the lookup.
		return _dicResDatas.Count > 0;
	}
	
	/// <summary>
	/// Sorts each listed bundle into _caching_list, marking it used, when this exact hash is
	/// already in Unity's cache; otherwise it goes to _down_list. A missing bundle whose name
	/// contains "platform" is recorded in user config. Cached bundles load first; with none cached,
	/// the download prompt appears straight away.
	/// </summary>
	void _SetBundleList(fcBundleList bundles)
	{
		fcSingleton<fcResourceManager>.Instance.m_is_download = false;
		for (int i = 0; i < bundles.bundleNames.Length; ++i)
		{
			string strBundleName = bundles.bundleNames[i];

			// Names are given the ".assetbundle" ending so URLs and _down_list names match those
			// _CachingResource builds.
			if (!strBundleName.Contains(".assetbundle"))
			{
				strBundleName += ".assetbundle";
			}

			fcBundleList.BundleInfo info = new fcBundleList.BundleInfo();
			{
				info._name = strBundleName;
				info._version = bundles.version[i];
				info._size = bundles.size[i];
			}

			string url = _GetPlatformPath(strBundleName, false, false);
			if (Caching.IsVersionCached(url, bundles.version[i]))
			{
				Caching.MarkAsUsed(url, bundles.version[i]);
				
				bundles._caching_list.Add(info);
			}
			else
			{
				bundles._down_list.Add(info);

				if (info._name.Contains("platform"))
				{
					fcSingleton<fcUserConfig>.Instance.SavePlatformBundlesUpdate(true);
				}
			}
		}

		if (fcSingleton<fcUIManager>.Instance.p_s_loading_ui != null)
			fcSingleton<fcUIManager>.Instance.p_s_loading_ui.PrintSystemMessage(fcSingleton<fcGameText>.Instance.GetText("GT_DownLoad_Message_1"), false);

		WebApiValrelioLogPacket.Log(WebApiValrelioLogPacket.WebLogType.ResDown_BundleList);
		WebApiValrelioLogPacket.Log_ResDown_Start();

		_dicBundles.Clear();
		_queueLoadBundles.Clear();
		
		if (_bundles._caching_list.Count > 0)
		{
			_SetBundleLoadStart(_bundles._caching_list);
		}
		else
		{
			_SetPatchBundle();
		}
	}

	// 번들 파일 다운로드
	void _SetPatchBundle()
	{
		if (fcSingleton<fcUIManager>.Instance.p_s_loading_ui != null)
			fcSingleton<fcUIManager>.Instance.p_s_loading_ui.PrintSystemMessage(fcSingleton<fcGameText>.Instance.GetText("GT_DownLoad_Message_3"), false);
		
		fcGameText.SetText("GT_Warning_Download");
		fcGameText.Replace("{Value}", _GetDownLoadSize());
		// OK sets m_is_download and queues the missing bundles. Cancel logs and quits the app.
		fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE type)
        {
			if(type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
			{
				fcSingleton<fcResourceManager>.Instance.m_is_download = true;
				_SetBundleLoadStart(_bundles._down_list);
			}
			else if(type == fcE_MESSAGE_BOX_CONFIRM_TYPE.CANCEL)
			{
				WebApiValrelioLogPacket.Log(WebApiValrelioLogPacket.WebLogType.ResDown_AndroidWifiCancel);
				Application.Quit();
			}
        });
	}
	
	string _GetDownLoadSize()
	{
		// Total bytes of the bundles still to download, formatted by fcGameText.
		long lSize = 0;
		
		foreach(fcBundleList.BundleInfo data in _bundles._down_list)
		{
			lSize += data._size;
		}

		return fcSingleton<fcGameText>.Instance.GetTransFileSize(lSize);
	}
	
	void _SetBundleLoadStart(List<fcBundleList.BundleInfo> list)
	{
		// Appends to the queue rather than replacing it, then resets progress to 0 of the queue's
		// new length.
		for (int i = 0; i < list.Count; ++i)
		{
			_queueLoadBundles.Enqueue(new fcLoadQueueInfo(list[i]._name, list[i]._version));
		}
		
		fcSingleton<fcResourceManager>.Instance.m_fProgressTotalCount = _queueLoadBundles.Count;
		fcSingleton<fcResourceManager>.Instance.m_fProgressCompleteCount = 0f;
	}
	
	/// <summary>
	/// The list text is a count line followed by three lines per bundle: name, Hash128 version, and
	/// size in bytes, so a count of 2 means 7 lines. A manifest download is queued per bundle
	/// during parsing, and only the last uses _SetManifestFinish. A download error shows a dialog
	/// whose OK quits.
	/// </summary>
	void _SetAssetList (fcDownInfo downInfo, bool bError)
	{
		if (bError)
		{
			fcE_MESSAGE_BOX_TYPE type = fcE_MESSAGE_BOX_TYPE.OK;

            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Web_Down_Error_AssetList", type, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE _type)
            {
				if(_type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
				{
					Application.Quit();
				}
            });
			return;
		}
		
		_listAssets.Clear();
		
		List<string> bundleNames = new List<string>();	// 번들의 이름
		List<Hash128> versions = new List<Hash128>();	// 최신 버전
		List<long> sizeList = new List<long>();			// 용량

		StringReader stringReader = new StringReader(downInfo._down.text);

		string bundleSize = stringReader.ReadLine();
		int size = int.Parse(bundleSize);
		for (int i = 0; i < size; ++i)
		{
			string bundlename = stringReader.ReadLine ();
			string filename = bundlename + ".manifest";

			if(i == (size - 1))
				fcDownloadManager.Instance.AddDown(new fcDownInfo(filename, _GetPlatformPath(filename, false), new DownCallback(_SetManifestFinish)));
			else
				fcDownloadManager.Instance.AddDown(new fcDownInfo(filename, _GetPlatformPath(filename, false), new DownCallback(_SetManifest)));
				
			bundleNames.Add(bundlename);
			Hash128 vers = Hash128.Parse(stringReader.ReadLine());
			versions.Add(vers);
			
			string strBuffer = stringReader.ReadLine();
			sizeList.Add(System.Convert.ToInt64(strBuffer));
		}
		
		_bundles.bundleNames = bundleNames.ToArray();
		_bundles.version = versions.ToArray();
		_bundles.size = sizeList.ToArray();

		WebApiValrelioLogPacket.Log(WebApiValrelioLogPacket.WebLogType.ResDown_AssetList);
	}
	
	void _SetManifest (fcDownInfo downInfo, bool bError)
	{
		if (bError)
		{
			fcE_MESSAGE_BOX_TYPE type = fcE_MESSAGE_BOX_TYPE.OK;
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Web_Down_Error_AssetList", type, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE _type)
			{
				if(_type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
				{
					Application.Quit();
				}
			});
			return;
		}
		
		// Reads the manifest text after the "Assets:" line, one line at a time, while lines
		// contain "Assets/". Each keeps only its file name, and names containing "FBX" are
		// dropped.
		fcBundleAssetList assetList = ScriptableObject.CreateInstance<fcBundleAssetList>();
		assetList.bundleName = downInfo._file_name.Replace(".manifest", string.Empty);
	
		List<string> fileNames = new List<string>();
		
		int startAssets = downInfo._down.text.IndexOf("Assets:");
		if (startAssets != -1)
		{
			StringReader stringReader = new StringReader(downInfo._down.text.Substring(startAssets));
			
			stringReader.ReadLine();
			string temp = stringReader.ReadLine ();
			while(temp != null && temp.Contains("Assets/"))
			{
				temp = System.IO.Path.GetFileName(temp);
				
				if (!temp.Contains("FBX"))
				fileNames.Add(temp);
				
				temp = stringReader.ReadLine ();
			}
		}	

		assetList.AssetNames = fileNames.ToArray();

		_listAssets.Add(assetList);
	}
	
	void _SetManifestFinish (fcDownInfo downInfo, bool bError)
	{
		// Parsed like any manifest, then bundle sorting starts, since this is the last manifest
		// _SetAssetList queued.
		_SetManifest(downInfo, bError);
		_SetBundleList(_bundles);		
	}

	void _UpdateAssetList()
	{
		// Indexes each asset of every loaded bundle by upper-case file name, with its language
		// taken from the suffix. Bundles absent from _dicBundles are skipped. A name already seen
		// keeps its first bundle and shows a loading-screen message. The result is then split by
		// language and the lookup rebuilt.
		Dictionary<string, fcAssetInfo> dicAssetInfo = new Dictionary<string, fcAssetInfo> ();
		for (int i = 0; i < _listAssets.Count; ++i)
		{
			fcBundleAssetList data = _listAssets[i];
			if (data == null)
				continue;
			
			WWW bundle = null;
			if (!_dicBundles.TryGetValue(data.bundleName, out bundle))
			{
				continue;
			}
				
			for (int j = 0; j < data.AssetNames.Length; ++j)
			{
				fcE_LANGUAGE_TYPE eType = fcResourceUtil.GetLanguageType(data.AssetNames[j]);

				string strNewFileName = data.AssetNames[j].ToUpper();
				if (!dicAssetInfo.ContainsKey (strNewFileName))
				{
					dicAssetInfo.Add (strNewFileName, 
						new fcAssetInfo(strNewFileName, data.bundleName, bundle, eType));
				}
				else
				{
					if (fcSingleton<fcUIManager>.Instance.p_s_loading_ui != null)
					{
						fcGameText.SetText("GT_DownLoad_Message_2");
						fcSingleton<fcUIManager>.Instance.p_s_loading_ui.PrintSystemMessage(fcGameText.p_temp_text, true);
					}
				}
			}
		}
		
		_AddAssetInfos(dicAssetInfo);

		Refresh();
	}
	
	void _AddAssetInfos(Dictionary<string, fcAssetInfo> assetInfos)
	{
		// English assets go to one map and all others to the other; on a duplicate key the first
		// entry wins.
		_dicResDatasEng.Clear();
		_dicResDatasOther.Clear();
		
		foreach(KeyValuePair<string, fcAssetInfo> kp in assetInfos)
		{	
			if(kp.Value.m_eLanguageType != fcE_LANGUAGE_TYPE.ENG)
			{
				if(!_dicResDatasOther.ContainsKey(kp.Key))
					_dicResDatasOther.Add(kp.Key, kp.Value);
			}
			
			else
			{
				if(_dicResDatasEng.ContainsKey(kp.Key))
					continue;
				
				_dicResDatasEng.Add(kp.Key, kp.Value);
			}
		}
	}

	/// <summary>
	/// Caches or downloads one bundle. It records the bundle's size only during an approved
	/// download, waits for Unity's cache, and reports progress each frame. An error while the
	/// request runs with a network available restarts it. An error at the end shows a dialog whose
	/// OK quits. On success the bundle is stored and counted; once the queue is empty, bundles
	/// still missing before approval bring up the download prompt, or else assets are indexed.
	/// </summary>
	IEnumerator _CachingResource(string strBundleName, Hash128 iVersion)
	{
		if (!strBundleName.Contains(".assetbundle"))
		{
			strBundleName += ".assetbundle";
		}
		
		if (fcSingleton<fcResourceManager>.Instance.m_is_download)
		{
			foreach(fcBundleList.BundleInfo data in _bundles._down_list)
			{
				if(data._name != strBundleName)
					continue;
				
				fcSingleton<fcResourceManager>.Instance.m_file_size = data._size;
				break;
			}
		}
		else
		{
			fcSingleton<fcResourceManager>.Instance.m_file_size = 0;
		}
		
		while (!Caching.ready)
		{
			yield return null;
		}

		string strUrl = _GetPlatformPath(strBundleName, false);

		WWW wwwCaching = WWW.LoadFromCacheOrDownload(strUrl, iVersion);

		while (!wwwCaching.isDone)
		{
			fcSingleton<fcResourceManager>.Instance.m_fProgress = wwwCaching.progress;

			// 에러 발생 시
			if (wwwCaching.error != null && Application.internetReachability != NetworkReachability.NotReachable)
			{
				// 다시 다운로드 시도
				wwwCaching = WWW.LoadFromCacheOrDownload(wwwCaching.url, iVersion);
			}

			yield return null;
		}
		
		if (wwwCaching.error != null)
		{
			_is_load_cahing = false;
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Web_Down_Error_AssetList", fcE_MESSAGE_BOX_TYPE.OK, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE _type)
			{
				if(_type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
				{
					Application.Quit();
				}
			});
			yield break;
		}
		
		_dicBundles.Add(strBundleName, wwwCaching);
		fcSingleton<fcResourceManager>.Instance.m_fProgressCompleteCount += 1.0f;
		
		if(_queueLoadBundles.Count == 0)
		{
			// 캐싱할 파일이 남은 목록이 없고, 아직 다운로드 받아야 할 파일 목록이 남아 있으면 패치
			if(_bundles._down_list.Count > 0 && !fcSingleton<fcResourceManager>.Instance.m_is_download)
			{
				_SetPatchBundle();
			}
			
			// 캐싱을 다 끝냈다면 바로 로드 이어서 작업
			else
			{
				_UpdateAssetList();
				_listAssets.Clear();
			}
		}
		
		// Cleared last, so Update dequeues the next bundle on a later frame.
		_is_load_cahing = false;
	}
	
	IEnumerator _enumerator = null;


	
	/// <summary>
	/// Sets progress to 0 of the list size and queues each name with its preload type as parameter.
	/// Each callback counts one completion and passes non-null objects to preloadCall. The last one
	/// clears the caller's dictionary.
	/// </summary>
	public void StartPreload(Dictionary<string, fcE_Preload_Type> preloadList, PreloadCallback preloadCall)
	{
		fcSingleton<fcResourceManager>.Instance.m_fProgressCompleteCount = 0.0f;
		fcSingleton<fcResourceManager>.Instance.m_fProgressTotalCount = preloadList.Count;
		
		foreach (KeyValuePair<string, fcE_Preload_Type> data in preloadList)
		{
			fcSingleton<fcResourceManager>.Instance.AddAsyncLoadData(data.Key,
			(name, obj, param) =>
			{
				fcSingleton<fcResourceManager>.Instance.m_fProgressCompleteCount += 1.0f;
				fcSingleton<fcResourceManager>.Instance.m_fProgress = (fcSingleton<fcResourceManager>.Instance.m_fProgressCompleteCount / fcSingleton<fcResourceManager>.Instance.m_fProgressTotalCount);

				if (obj)
				{
					preloadCall((string)name, (fcE_Preload_Type)param, obj);
				}

				if (fcSingleton<fcResourceManager>.Instance.m_fProgressCompleteCount >= fcSingleton<fcResourceManager>.Instance.m_fProgressTotalCount)
				{
					preloadList.Clear();
				}
			}, data.Value);
		}
	}

	// 비동기 로드 관련
	public void AddAsyncLoadData(fcAsyncLoadQueueInfo async_info)
	{
		_async_load_list.Enqueue(async_info);
	}

	public void ClearAsyncList()
	{
		_async_load_list.Clear();
	}

	// 해당 정보가 큐에 저장되어 있을 경우..
	public fcAsyncLoadQueueInfo GetAsyncInfo(string file_name)
	{
		// Case-insensitive search of the in-flight item first, then a snapshot of the queue in
		// order. Returns null when absent.
		if (_current_async_info != null && string.Compare(_current_async_info._file_name, file_name, System.StringComparison.CurrentCultureIgnoreCase) == 0)
		{
			return _current_async_info;
		}
		
		fcAsyncLoadQueueInfo[] infos = _async_load_list.ToArray();

		for (int i = 0; i < infos.Length; ++i)
		{
			if (string.Compare(infos[i]._file_name, file_name, System.StringComparison.CurrentCultureIgnoreCase) == 0)
			{
				return infos[i];
			}
		}

		return null;
	}

	public bool IsAsyncLoadComplete()
	{
		// True only when nothing is queued and no AssetBundleRequest is in flight.
		if (_async_load_list.Count == 0 && 
		    _current_async_req == null)
			return true;
		else
			return false;
	}

	public bool IsExistResource(string file_name)
	{
		// An exact-key check, so the name must be upper-case to match.
		return _dicResDatas.ContainsKey(file_name);
	}
}
