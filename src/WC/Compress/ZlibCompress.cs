/*
 * Inflates zlib data, given as bytes or read whole from a file, into a new output file; both
 * overloads end in the byte overload.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace WC.Compress
{
    /// <summary>
    /// Inflates zlib data into a file.
    /// </summary>
    public static class ZlibCompress
    {
        public static void DecompressFile(byte[] data, string outFile)
        {
            using (InflaterInputStream input = new InflaterInputStream(new MemoryStream(data)))
            using (FileStream output = File.Create(outFile))
            {
                // File.Create makes outFile or overwrites it, and both streams close when the
                // using blocks end.
                input.CopyTo(output);
            }
        }

        public static void DecompressFile(string inFile, string outFile)
        {
            DecompressFile(File.ReadAllBytes(inFile), outFile);
        }
    }
}
