// Stand-in for UnityEngine.AsyncOperation and AssetBundleRequest: work that is done when isDone is true.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool _done;

        public bool isDone { get { return _done; } }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object _asset;

        public Object asset { get { return _asset; } }
    }
}
