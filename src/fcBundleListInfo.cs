/*
 * Immutable record of an object name, its asset bundle name and an MD5 string. The constructor
 * sets all three, and they are exposed only through read-only properties.
 */
using UnityEngine;

public class fcBundleListInfo
{
    private string ObjectName;          // 오브젝트 이름
    private string AssetBundleName;     // 번들 이름
    private string ObjMD5;              // MD5 코드
    //-------------------------------------------------
    public fcBundleListInfo(string ObjName, string BundleName, string MD5)
    {
        ObjectName = ObjName;
        AssetBundleName = BundleName;
        ObjMD5 = MD5;
    }

    public string p_ObjectName
    {
        get{return ObjectName;}
    }
    public string p_AssetBundleName
    {
        get {return AssetBundleName;}
    }
    public string p_ObjMD5
    {
        get {return ObjMD5;}
    }

}
