using System.Collections.Generic;

/// <summary>
/// The resource source behind fcResourceManager (fcResourcesAssetBundles): assets by upper-case
/// file name, the start bundles, preloads and the async load queue.
/// </summary>
public interface fcResource
{
    void Init();
    UnityEngine.Object Load(string fileUpper);
    void Refresh();
    void LoadStartBundles();
    bool IsBundleLoadComplete();
    void StartPreload(Dictionary<string, fcE_Preload_Type> preloadList, PreloadCallback preloadCall);
    bool IsAsyncLoadComplete();
    fcAsyncLoadQueueInfo GetAsyncInfo(string file_name);
    void AddAsyncLoadData(fcAsyncLoadQueueInfo async_info);
    bool IsExistResource(string file_name);
    void ClearAsyncList();
}
