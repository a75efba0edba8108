/*
 * Reads a whole file into a byte array, asking the BinaryReader for exactly as many bytes as
 * FileInfo reports.
 */
using System.IO;

namespace Talteto.Shared.Helpers
{
    public static class FileHelper
    {
        public static byte[] GetFileBytes(FileInfo fInfo)
        {
            byte[] bytes;
            using (System.IO.Stream stream = fInfo.OpenRead())
            {
                var reader = new BinaryReader(stream);
                bytes = reader.ReadBytes((int)fInfo.Length);
                reader.Dispose();
            }

            return bytes;
        }
    }
}
