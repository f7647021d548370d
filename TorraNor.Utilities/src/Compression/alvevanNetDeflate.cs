/*
 * Compresses and decompresses whole byte arrays in memory with raw Deflate; DeCompressBytes
 * expects data in the format CompressBytes produces.
 */
using System.IO;
using System.IO.Compression;

namespace TorraNor.Utilities.Compression
{
    public class alvevanNetDeflate
    {


        public static byte[] CompressBytes(byte[] b)
        {
            using (var compressedStream = new MemoryStream())
            using (var compressorStream = new DeflateStream(compressedStream, CompressionMode.Compress))
            {
                compressorStream.Write(b, 0, b.Length);
                // Closing flushes the final compressed block; reading the array before this could
                // lose the tail of the output.
                compressorStream.Close();
                return compressedStream.ToArray();
            }

        }
        public static byte[] DeCompressBytes(byte[] b)
        {
            using (var compressedStream = new MemoryStream())
            using (var deCompressorStream = new DeflateStream(compressedStream, CompressionMode.Decompress))
            {

                compressedStream.Write(b, 0, b.Length);

                // Rewind so the decompressor reads the input from its first byte.
                compressedStream.Seek(0, SeekOrigin.Begin);

                using (var zipTargetStream = new MemoryStream())
                {
                    //Read the contents of the DeflateStream into the output stream

                    byte[] dataBuffer = new byte[4096];

                    int bytesRead = 0;
                    // Read in 4096-byte chunks until the decompressor returns 0, which means the
                    // input is used up.
                    while ((bytesRead = deCompressorStream.Read(dataBuffer, 0, dataBuffer.Length)) != 0)
                    {
                        zipTargetStream.Write(dataBuffer, 0, bytesRead);
                    }

                    zipTargetStream.Close();


                    // ToArray still works after the memory stream is closed.
                    return zipTargetStream.ToArray();
                }
            }

        }

    }
}
