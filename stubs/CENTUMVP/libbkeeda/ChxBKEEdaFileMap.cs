// Stand-in for CENTUM VP: maps an EDT/EDF file by reading the whole file into unmanaged memory.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeeda
{
    /// <summary>
    /// Maps an EDA file into memory.
    /// </summary>
    public class ChxBKEEdaFileMap
    {
        private IntPtr memory = IntPtr.Zero;

        /// <summary>
        /// Reads the whole file into memory and gives its start; CHX_BKE_ERR_FILE_OPEN when the file is missing.
        /// </summary>
        public uint Open(string path, uint mode, out IntPtr header)
        {
            header = IntPtr.Zero;
            if (!File.Exists(path))
            {
                return (uint)ChxBKEEdaErrCode.CHX_BKE_ERR_FILE_OPEN;
            }

            byte[] bytes = File.ReadAllBytes(path);
            memory = Marshal.AllocHGlobal(Math.Max(bytes.Length, 1));
            Marshal.Copy(bytes, 0, memory, bytes.Length);
            header = memory;
            return (uint)ChxBKEEdaErrCode.CHX_BKE_SUCCESS;
        }

        /// <summary>
        /// Frees the mapped file.
        /// </summary>
        public void Close()
        {
            if (memory != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(memory);
                memory = IntPtr.Zero;
            }
        }
    }
}
