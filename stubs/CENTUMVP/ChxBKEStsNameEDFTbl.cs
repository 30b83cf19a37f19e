// Stand-in for CENTUM VP: a status label table of an EDF file as it lies in the file (reads and writes nothing).
// Record layout (packed, 76 bytes, ANSI strings NUL-padded): char StsTblName[8], byte Digit, byte Table, byte Dummy[2], char StsString[8][8].
using System.Runtime.InteropServices;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper
{
    /// <summary>
    /// Status label table.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct ChxBKEStsNameEDFTbl
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string StsTblName;
        public byte Digit;
        public byte Table;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Dummy;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public ChxBKEStsNameItem[] StsStringList;
    }

    /// <summary>
    /// One status label.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct ChxBKEStsNameItem
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string StsString;
    }
}
