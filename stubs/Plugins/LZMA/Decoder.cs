// Stand-in for the LZMA SDK's SevenZip.Compression.LZMA.Decoder; the decoding is handed to SharpCompress's LzmaStream.
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    public class Decoder
    {
        byte[] _properties;

        // The 5 property bytes of the LZMA header (lc/lp/pb and the dictionary size).
        public void SetDecoderProperties(byte[] properties)
        {
            _properties = properties;
        }

        // Reads inSize bytes of raw LZMA data from inStream and writes the outSize decoded bytes to outStream.
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            using (LzmaStream lzma = new LzmaStream(_properties, inStream, inSize, outSize))
            {
                byte[] buffer = new byte[81920];
                long written = 0;
                while (written < outSize)
                {
                    int want = (int)System.Math.Min(buffer.Length, outSize - written);
                    int read = lzma.Read(buffer, 0, want);
                    if (read <= 0)
                        break;
                    outStream.Write(buffer, 0, read);
                    written += read;
                }
            }

            if (progress != null)
                progress.SetProgress(inSize, outSize);
        }
    }
}
