// Stand-in for CENTUM VP: the alarm process table of an EDF file as it lies in the file (reads and writes nothing).
// Record layout (packed): 16 levels x 26 status bits x {byte Color, byte Priority, byte DefColor, byte Reserved[2]} = 2080 bytes.
using System.Runtime.InteropServices;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.BKEEdtAlmDef
{
    /// <summary>
    /// Alarm process table: one entry per alarm level.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ChxBKEAlarmProcTbl
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public ChxBKEAlmProcTbl[] ArrayProc;
    }

    /// <summary>
    /// Alarm process of one level: one unit per status bit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ChxBKEAlmProcTbl
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public ChxBKEAlmBaseUnit[] AlmBaseUnit;
    }

    /// <summary>
    /// Colour and priority of one status bit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ChxBKEAlmBaseUnit
    {
        public byte Color;
        public byte Priority;
        public byte DefColor;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Reserved;
    }
}
