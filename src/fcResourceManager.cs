/*
 * Loads game objects by upper-case file name and caches them in one dictionary per
 * fcE_Preload_Type. Init builds those dictionaries, creates the fcResourcesAssetBundles loader and
 * fills the Global and None caches from Unity Resources folders. Load checks every cache before
 * asking the loader, then caches what it returns, and byte and text reads try downloaded files
 * first. Preload and async requests are gathered here and handed to the loader, which reports
 * preloaded objects back through SetPreload.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

sealed public class fcResourceManager : fcSingleton<fcResourceManager>
{
    fcResource _Resources = null;

    /// <summary>
    /// Indexed by the integer value of fcE_Preload_Type, so the array length assumes the enum
    /// values run from 0 without gaps.
    /// </summary>
    Dictionary<string, fcPreloadInfo>[] _dicPreloadRes = null;

    /// <summary>
    /// Names waiting to be preloaded, each mapped to the cache group it should land in.
    /// </summary>
    Dictionary<string, fcE_Preload_Type> _dicPreloadList = new Dictionary<string, fcE_Preload_Type>();

    public float m_fProgress = 0.0f;
    public float m_fProgressTotalCount = 0.0f;
    public float m_fProgressCompleteCount = 0.0f;
    public long m_file_size = 0;
    public bool m_is_download = false;

    public void Init()
    {
        // Init must run before the other methods; until then _Resources is null and most of them
        // return early.
        int iCount = System.Enum.GetValues(typeof(fcE_Preload_Type)).Length;
        _dicPreloadRes = new Dictionary<string, fcPreloadInfo>[iCount];

        for (int i = 0; i < iCount; ++i)
        {
            _dicPreloadRes[i] = new Dictionary<string, fcPreloadInfo>();
        }

        // 초기화
        GameObject objRes = new GameObject("ResourceObject");
        _Resources = objRes.AddComponent<fcResourcesAssetBundles>();
        _Resources.Init();

        // The "Global" folder fills the Global cache and "StartScene" fills None, the same group
        // that Refresh clears.
        _CollectResources("Global", (int)fcE_Preload_Type.Global);
        _CollectResources("StartScene", (int)fcE_Preload_Type.None);
    }

	public void AddPreloadObject(string file_name_upper, Object obj)
	{
		if (obj == null)
			return;

		// Objects loaded on demand always go to the None group, and an existing entry under that
		// key is kept.
		int folder_type = (int)fcE_Preload_Type.None;
		if (!_dicPreloadRes[folder_type].ContainsKey(file_name_upper))
		{
            fcPreloadInfo preload_data = new fcPreloadInfo();
            preload_data.m_ePreloadType = fcE_Preload_Type.None;
            preload_data.m_obj = obj;
            preload_data.m_ResType = obj.GetType();
            preload_data.m_strFileName = file_name_upper;
            _dicPreloadRes[folder_type].Add(file_name_upper, preload_data);
		}
	}
	public Object Load(string fileName)
	{
        if (_Resources == null || fileName.Length <= 0)
            return null;

		// Directory and case are dropped, so "UI/Menu.prefab" is looked up as "MENU.PREFAB".
		fileName = Path.GetFileName (fileName);
        string file_name_upper = fileName.ToUpper();

        // PreloadList
		fcPreloadInfo pres_data = null;

		// Groups are searched in index order and the first match wins, so a key present in two
		// groups resolves to the lower index.
		for (int i = 0; i < _dicPreloadRes.Length; ++i)
		{
            if (_dicPreloadRes[i].TryGetValue(file_name_upper, out pres_data))
            {
                return pres_data.m_obj;
            }
		}

		Object resReturn = _Resources.Load(file_name_upper);
		// A null result is not cached, so a missing resource is asked of the loader again on every
		// call.
		AddPreloadObject (file_name_upper, resReturn);
		return resReturn;
	}
    public GameObject LoadPrefab(string fileName)
    {
        if (fileName.Length <= 0)
            return null;
		// Any extension is replaced, so "Menu.png" and "Menu" both load "Menu.prefab".
		string name = Path.GetFileNameWithoutExtension (fileName);
		name += ".prefab";
        return Load(name) as GameObject;
    }
    public GameObject LoadPrefabAndInstantiate(string fileName)
    {
		GameObject prefab = LoadPrefab(fileName);
        if (prefab == null) return null;
        GameObject obj = GameObject.Instantiate(prefab) as GameObject;
        // Keeps the instance's name identical to the prefab's instead of Unity's "(Clone)" form.
        obj.name = prefab.name;
        return obj;
    }
    public GameObject LoadPrefabAndInstantiateSetPos(string fileName)
    {
        GameObject prefab = LoadPrefab(fileName);
        if (prefab == null) return null;
        // Places the copy at the prefab's stored position but with no rotation.
        GameObject obj = GameObject.Instantiate(prefab, prefab.transform.position, Quaternion.identity) as GameObject;
        obj.name = prefab.name;
        return obj;
    }
    public byte[] LoadBytes(string fileName)
    {
		fileName = fileName.ToUpper ();

        // A downloaded file with this name takes priority over the bundled TextAsset.
        byte[] dwonData = fcDownloadManager.Instance.GetDownloadBytes(fileName);
        if(dwonData != null)
        {
            return dwonData;
        }

        TextAsset text = Load(fileName) as TextAsset;
        if (text == null)
            return null;
            
        return text.bytes;
    }

    public string LoadText(string fileName)
    {
        fileName = fileName.ToUpper();

        string resultText = fcDownloadManager.Instance.GetDownloadText(fileName);
        if(resultText.Length > 0)
        {
            // A leading character with code 65279 is removed before the text is returned; only
            // downloaded text is checked this way.
            if(resultText[0] == 65279)
            {
                resultText = resultText.Substring(1, resultText.Length - 1);
            }
            return resultText;
        }
        
        TextAsset text = Load(fileName) as TextAsset;
        if (text == null)
            return string.Empty;

        return text.text;
    }

    public void Refresh()
    {
        if (_Resources == null)
            return;
        // Only the None group is cleared, which drops objects cached by Load and the StartScene
        // resources; Global entries stay.
        ClearPreload(fcE_Preload_Type.None);
        _Resources.Refresh();
    }
    
    public void LoadStartBundles()
    {
        if (_Resources == null)
            return;
        _Resources.LoadStartBundles();
    }
    public bool IsBundleLoadComplete()
    {
        if (_Resources == null)
            return false;

        return _Resources.IsBundleLoadComplete();
    }

    public void AddPreload(fcE_Preload_Type load_type, List<string> file_list)
    {
        foreach (string file in file_list)
        {
            AddPreload(load_type, file);
        }
    }
    public void AddPreload(fcE_Preload_Type eLoadType, string strFileName)
    {
        // In low memory mode nothing is queued for preloading.
        if (fcSingleton<fcUserConfig>.Instance._game_low_memory)
            return;

        // PreloadList / Scene Bundle / Global Bundle
        string strNameUpper = strFileName.ToUpper();

        // 이미 리스트가 추가된 경우
		if (_dicPreloadList.ContainsKey(strNameUpper))
            return;

        // 이미 로드가 된 경우
        for (int i = 0; i < _dicPreloadRes.Length; ++i)
        {
            if (_dicPreloadRes[i].ContainsKey(strNameUpper))
                return;
        }
        // A name is queued once, with the first group given; a later call naming another group is
        // ignored.
        _dicPreloadList.Add(strNameUpper, eLoadType);

        return;
    }
    public void StartPreload()
    {
        if (_Resources == null || _dicPreloadList.Count == 0)
            return;
		// The pending list is passed as it is and is not cleared here; SetPreload receives each
		// loaded object.
		_Resources.StartPreload(_dicPreloadList, new PreloadCallback(SetPreload));
	}
	public bool IsPreloadComplete()
	{
        // With no loader there is nothing to wait for, so the preload counts as complete.
        if (_Resources == null) return true;
		return _Resources.IsAsyncLoadComplete();
	}
	public bool AddAsyncLoadData(string strFileName, LoadAsyncCallback completeCall = null, object call_param = null, bool is_add = true)
	{
        if (_Resources == null) return true;

		string strNameUpper = strFileName.ToUpper();
		fcAsyncLoadQueueInfo load_data = _Resources.GetAsyncInfo(strNameUpper);
        // 이미 비동기 리스트에 추가가 되어있는 경우
        if(load_data != null && is_add == true)
        {
            // A new callback joins the existing request, and its parameter is added alongside so
            // both lists stay the same length.
            if (completeCall != null)
            {
                load_data._complete_call_list.Add(completeCall);
                load_data._param_list.Add(call_param);
            }
        }
        else
        {
            // Reached when no request exists or when is_add is false; in the second case a further
            // request for the same name is added.
            fcAsyncLoadQueueInfo csInfo = new fcAsyncLoadQueueInfo();
            csInfo._file_name = strNameUpper;
            if (completeCall != null)
            {
                csInfo._complete_call_list.Add(completeCall);
                csInfo._param_list.Add(call_param);
            }
            _Resources.AddAsyncLoadData(csInfo);
        }
        // The result is always true, even when nothing was done.
        return true;
	}
	public void ClearPreload(fcE_Preload_Type eLoadType)
    {
        int iIndex = (int)eLoadType;
		// The group's objects are only dropped from the cache, not destroyed.
		_dicPreloadRes [iIndex].Clear ();
    }
	public void SetPreload(string strUpperName, fcE_Preload_Type eLoadType, Object obj)
	{
        int iIndex = (int)eLoadType;

		// The first object stored under a key in a group is kept, and later ones are ignored.
		if (!_dicPreloadRes[iIndex].ContainsKey(strUpperName))
		{
			fcPreloadInfo preload_data = new fcPreloadInfo ();
			preload_data.m_ePreloadType = eLoadType;
			preload_data.m_obj = obj;
            preload_data.m_ResType = obj.GetType();
			preload_data.m_strFileName = strUpperName;
			_dicPreloadRes [iIndex].Add (strUpperName, preload_data);
		}
    }
    void _CollectResources(string path,int preload_index)
    {
        // Loads every asset under that Resources path at once and keys each by its name plus an
        // extension chosen from its type.
        Object[] objects = Resources.LoadAll(path);

        System.Type gotype = typeof(GameObject);
        System.Type tttype = typeof(TextAsset);
        System.Type ttype = typeof(Texture2D);
        System.Type shtype = typeof(Shader);

        foreach (Object element in objects)
        {
            string info = string.Empty;
            
            System.Type elem_type = element.GetType();
            if (elem_type == gotype)
            {
                info = ".prefab";
            }
            else if (elem_type == tttype)
            {
                // Every TextAsset gets ".txt" whatever its source extension, so a ".bytes" file is
                // found here as "NAME.TXT".
                info = ".txt";
            }
            else if (elem_type == ttype)
            {
                info = ".png";
            }
            else if (elem_type == shtype)
            {
                info = ".shader";
            }      
            else
            {
                // Other asset types are not cached here.
                continue;
            }

            string file_name = element.name + info;
            file_name = file_name.ToUpper();
                        
            if (_dicPreloadRes[preload_index].ContainsKey(file_name))
                continue;
            
            fcPreloadInfo pres_data = new fcPreloadInfo();
            pres_data.m_ePreloadType = (fcE_Preload_Type)preload_index;
            pres_data.m_obj = element;
            pres_data.m_ResType = element.GetType();
            pres_data.m_strFileName = file_name;

            _dicPreloadRes[preload_index].Add(file_name, pres_data);
        }
    }
    public bool IsExistResource(string file_name)
    {
        if (_Resources == null)
            return false;
        // Asks only the loader, not the preload caches.
        return _Resources.IsExistResource(file_name.ToUpper());
    }
    public bool IsPreload(string file_name)
    {
        if (_Resources == null)
            return false;

        string strFileUpper = file_name.ToUpper();
        for (int i = 0; i < _dicPreloadRes.Length; ++i)
        {
            if (_dicPreloadRes[i].ContainsKey(strFileUpper))
                return true;
        }
        return false;
    }

    public void ClearAsyncList()
    {
        if (_Resources == null)
            return;
        _Resources.ClearAsyncList();
    }

    public bool RemovePreload(string file_name)
    {
        if (_Resources == null)
            return false;

        string strFileUpper = file_name.ToUpper();
        for (int i = 0; i < _dicPreloadRes.Length; ++i)
        {
            if (_dicPreloadRes[i].ContainsKey(strFileUpper))
            {
                // Removes the key only from the first group that has it.
                _dicPreloadRes[i].Remove(strFileUpper);
                return true;
            }
        }
        return false;
    }
}
