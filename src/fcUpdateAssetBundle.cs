/*
 * Compares a bundle's current object list, each entry with a name and MD5, against a previous list
 * read from a text file. It logs created, changed and deleted objects and collects the names of
 * bundles that need updating. ListPasing runs first to load the previous list, and init clears the
 * log and bundle list between runs. UpDateBundle is then called per bundle, checking for a new
 * bundle name, then new or changed objects, then objects missing from the new list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using System.IO;

public class fcUpdateAssetBundle
{
    #region Variables
	private string				_BundleName;
	private bool                _UpDateCheck;
	
	public List<string>         UpdateBundle = new List<string>();
	public List<string>			UpdateLog = new List<string>();
	
	private List<string>        _OldObjList = new List<string>();
	private List<fcBundleListInfo> _OldBundle = new List<fcBundleListInfo>();
	private List<fcBundleListInfo> _NewBundle = new List<fcBundleListInfo>();
    #endregion

    #region Properties
	/// <summary>
	/// True only when the latest UpDateBundle call added its bundle to UpdateBundle. A bundle
	/// already listed by an earlier call leaves it false.
	/// </summary>
	public bool p_UpDateCheck
	{
        get { return _UpDateCheck; }
	}
    #endregion

    #region Methods
	public void init()
	{
		UpdateLog.Clear();
		UpdateBundle.Clear();
	}
	
	public void ListPasing(string filepath )
	{
		_TextPasingString(filepath);
	}
	
	public void UpDateBundle(List<fcBundleListInfo> ObjMD5List, string BundleName )
	{
		// An empty list returns before any check, so no deletions are logged for that bundle.
		// _OldObjList gathers the previous object names recorded under this bundle name only.
		_UpDateCheck = false;
		if(ObjMD5List.Count <= 0)
			return;
		
		_BundleName = BundleName;
		_NewBundle = ObjMD5List;
		
		_OldObjList.Clear ();
		
		for(int i = 0 ; i < _OldBundle.Count ; i++)
		{
			if( _OldBundle[i].p_AssetBundleName == _BundleName)
				_OldObjList.Add(_OldBundle[i].p_ObjectName);
		}	
		
		_NewBundleCheck();
		
		_InfoChange ();
		
		_InfoDelete ();
	}
	
	
	private void _UpDateList()
	{
		if(!UpdateBundle.Contains (_BundleName))
		{
			UpdateBundle.Add(_BundleName);
			_UpDateCheck = true;	
		}
	}
	
	private void _NewBundleCheck()
	{
		if(_BundleNameReduplication(_BundleName))
			return;
		
		_UpDateList();
	}
	
	private bool _BundleNameReduplication(string NewBundleName)
	{
		bool ReduplicationCheck = false;
		for(int i = 0 ; i< _OldBundle.Count ; i++)
		{
			if( _OldBundle[i].p_AssetBundleName == NewBundleName)
				ReduplicationCheck = true;
		}
		return ReduplicationCheck;
	}
	
	private void _InfoChange()
	{
		// Object names are looked up across every previous entry, not just this bundle's. A known
		// name with no entry matching both name and MD5 counts as changed.
		for(int i = 0 ; i< _NewBundle.Count ; i++)
		{
			if(!ListObjNameContains(_NewBundle[i].p_ObjectName))
			{
				UpdateLog.Add(_BundleName + " : "+_NewBundle[i].p_ObjectName +" / Create File");	
				_UpDateList();
			}
			else if(!_ObjMD5Matches(_NewBundle[i].p_ObjectName, _NewBundle[i].p_ObjMD5))
			{
				UpdateLog.Add(_BundleName + " : "+_NewBundle[i].p_ObjectName +" / Change File");	
				_UpDateList();
			}
		}
	}
	
	private bool ListObjNameContains(string objName)
	{
		bool check = false;
		
		for(int j = 0 ; j < _OldBundle.Count ; j++)
		{
			if(_OldBundle[j].p_ObjectName == objName)
			{
				check = true;
				break;
			}
		}
		return check;	
	}
	
	private bool ListMD5Contains(string MD5)
	{
		bool check = false;
		
		for(int j = 0 ; j < _OldBundle.Count ; j++)
		{
			if(_OldBundle[j].p_ObjMD5 == MD5)
			{
				check = true;
				break;
			}
		}
		return check;	
	}
	
	private bool _ObjMD5Matches(string objName, string MD5)
	{
		for(int j = 0 ; j < _OldBundle.Count ; j++)
		{
			if(_OldBundle[j].p_ObjectName == objName && _OldBundle[j].p_ObjMD5 == MD5)
				return true;
		}
		return false;
	}
	
	private void _InfoDelete()
	{
		for(int i = 0 ; i < _OldObjList.Count ; i++)
		{
			if(!_OldObjDeleteCheck(_OldObjList[i]))
			{
				UpdateLog.Add(_BundleName +" : "+_OldObjList[i]+" / Delete File");
				_UpDateList();
			}
		}
	}
	
	private bool _OldObjDeleteCheck(string OldObj)
	{
		bool ObjDeleteCheck = false;
		for(int i = 0 ; i < _NewBundle.Count ; i++)
		{
			if(_NewBundle[i].p_ObjectName == OldObj)
			{
				ObjDeleteCheck = true;
				break;
			}
		}
		return ObjDeleteCheck;				
	}
	
	private void _TextPasingString(string filepath)
	{
		// Skips the first two lines. Each later line is split on '/' and its first three fields
		// build one entry, so every such line needs at least three fields.
		FileRefresh();
		_OldBundle.Clear ();
		StreamReader file = new StreamReader (filepath);
		string str;
		int fileLine = 0;

		while((str = file.ReadLine()) != null)
		{
			if(fileLine >= 2)
			{
				string[] tempstring = str.ToString ().Split ('/');
				fcBundleListInfo asstettem = new fcBundleListInfo(tempstring[0], tempstring[1],tempstring[2] );
				_OldBundle.Add(asstettem );
			}
			else
			{
				fileLine++;
			}
		}
		
		file.Close ();		
	}
	
	private void FileRefresh()
	{
	}
    #endregion
}
