using System.IO;
using System.Text;

namespace SettingsBackend.Tests
{
    /// <summary>
    /// Writes PE files as Windows would hold them: copies of SettingsBackend.dll with another machine field and file version
    /// </summary>
    internal static class Pe
    {
        public const ushort X86 = 0x14C;
        public const ushort X64 = 0x8664;
        public const ushort Arm64 = 0xAA64;

        /// <param name="version">File version of 7 characters, the length of the copy's "1.0.0.0"</param>
        public static void Write(string path, ushort machine, string version = "1.0.0.0")
        {
            byte[] pe = File.ReadAllBytes(typeof(ApiSettings).Assembly.Location);
            // Offset 0x3C holds where the PE signature starts, and the machine field follows its 4
            // bytes.
            BitConverter.GetBytes(machine).CopyTo(pe, BitConverter.ToInt32(pe, 0x3C) + 4);

            int key = IndexOf(pe, Encoding.Unicode.GetBytes("FileVersion"), 0);
            Encoding.Unicode.GetBytes(version).CopyTo(pe, IndexOf(pe, Encoding.Unicode.GetBytes("1.0.0.0"), key));
            File.WriteAllBytes(path, pe);
        }

        /// <summary>
        /// First position at or after start where part occurs.
        /// </summary>
        private static int IndexOf(byte[] data, byte[] part, int start)
        {
            for (int i = start; ; i++)
            {
                if (data.Skip(i).Take(part.Length).SequenceEqual(part))
                    return i;
            }
        }
    }
}
