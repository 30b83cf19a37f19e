// Stand-in for CENTUM VP: the licence key check. It reads nothing: these machines hold no CENTUM VP licence.
namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper
{
    /// <summary>
    /// The licence key check of CENTUM VP.
    /// </summary>
    public static class ChxBKCKeyCode
    {
        /// <summary>
        /// Checks the key code of a package: always false, nothing passes it.
        /// </summary>
        public static bool CheckKeyCode(string packageName)
        {
            return false;
        }
    }
}
