// Stand-in for the LZMA SDK's SevenZip.ICodeProgress interface (the progress argument of Decoder.Code).
namespace SevenZip
{
    public interface ICodeProgress
    {
        void SetProgress(long inSize, long outSize);
    }
}
