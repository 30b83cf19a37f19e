// Stand-in for CENTUM VP: an EDT file's contents entry as libbkeeda.so finds it in a mapped header (reads and writes nothing).
using System.Runtime.InteropServices;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeeda
{
    /// <summary>
    /// Contents entry of an EDT file: {char ItemID[8]; uint32 Number, Offset, Pitch} (Offset from the file's start).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ChxBKEEdtContents
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string ItemID;
        public uint Number;
        public uint Offset;
        public uint Pitch;
    }
}
