/*
 * ScriptableObject asset holding arrays of bundle names, Hash128 versions and long sizes. It also
 * holds two lists of BundleInfo records that combine those three values for each bundle.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcBundleList : ScriptableObject
{
    public struct BundleInfo
    {
        public string _name;
        public Hash128 _version;
        public long _size;
    }

    public string[] bundleNames;
    public Hash128[] version;
    public long[] size;

    public List<BundleInfo> _caching_list = new List<BundleInfo>();
    public List<BundleInfo> _down_list = new List<BundleInfo>();
}
