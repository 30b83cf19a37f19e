using System;
using System.Runtime.InteropServices;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy
{
    /// <summary>
    /// Provide Native method definition
    /// </summary>
    public class NativeMethods
    {
        #region Dll Import Functions
        /// <summary>
        /// Return index of item name which is input in pcszItem in the array of pHeader 
        /// </summary>
        /// <param name="pHeader">Header that will be searched</param>
        /// <param name="pcszItem">Item name that will be searched in pHeader</param>
        /// <param name="ppContents">Return item index number</param>
        /// <returns>
        /// True: Succeeded
        /// False:   Failed
        /// </returns>
        [DllImport("libbkeeda.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true,
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "?BKEEdaEdtFindContents@@YAIPBU_BKEEdtFileHeader@@PBDPAPAU_BKEEdtContents@@@Z")]
        internal static extern uint BKEEdaEdtFindContents([In] IntPtr pHeader, [In] string pcszItem, out IntPtr ppContents);

        /// <summary>
        /// Check a character is hankaku character.
        /// </summary>
        /// <param name="checkByte">The character that need to check.</param>
        /// <returns>True: Character is hankaku character, else False.</returns>
        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "_ismbbkana")]
        internal static extern int _ismbbkana(uint checkByte);
        
        /// <summary>
        /// Determine multibyte-character lead bytes
        /// </summary>
        /// <param name="checkByte">The character that need to check.</param>
        /// <returns>
        /// True: Character need to be multiple byte
        /// False: Single byte character.
        /// </returns>
        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "_ismbblead")]
        internal static extern int _ismbblead(uint checkByte);
        #endregion
    }
}
