// Stand-in for CENTUM VP: an operator user record of an EDF file as it lies in the file (reads and writes nothing).
// Record layout (packed, 51 bytes, ANSI strings NUL-padded): char LoginName[16], char Initials[4], uint32 LogoutTime,
// byte AccessID[2], char UserOutPasswd[16], byte LogoutMode, uint16 UserNo, uint16 UserGrpNo, byte UserOK, byte ResetPassword, byte Aux3E[2].
using System.Runtime.InteropServices;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.bkhis
{
    /// <summary>
    /// Operator user information.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct ChxOdtUserInf
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string LoginName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string Initials;
        public uint LogoutTime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] AccessID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string UserOutPasswd;
        public byte LogoutMode;
        public ushort UserNo;
        public ushort UserGrpNo;
        public byte UserOK;
        public byte ResetPassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Aux3E;
    }
}
