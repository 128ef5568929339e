// Stand-in for the packing tool of the download files: LZMA in the layout the client's _Decompress reads (5 property bytes, 8-byte LE length, stream).
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace GameServer
{
    public static class Lzma
    {
        public static byte[] Compress(byte[] data)
        {
            MemoryStream packed = new MemoryStream();
            byte[] properties;
            using (LzmaStream lzma = new LzmaStream(new LzmaEncoderProperties(), false, packed))
            {
                lzma.Write(data, 0, data.Length);
                properties = lzma.Properties;
            }

            MemoryStream result = new MemoryStream();
            result.Write(properties, 0, 5);
            long length = data.Length;
            for (int i = 0; i < 8; i++)
                result.WriteByte((byte)(length >> (i * 8)));
            byte[] stream = packed.ToArray();
            result.Write(stream, 0, stream.Length);
            return result.ToArray();
        }
    }
}
