/*
 * ScriptableObject asset that pairs one bundle name with the names of the assets it holds.
 */
using UnityEngine;

public class fcBundleAssetList : ScriptableObject
{
    public string bundleName;
    public string[] AssetNames;
}
