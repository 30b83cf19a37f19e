// Stand-in for CENTUM VP: the result codes and constants of libbkeeda's wrappers (reads and writes nothing).
namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeeda
{
    /// <summary>
    /// Result codes shared by the wrappers.
    /// </summary>
    public static class ResultCode
    {
        /// <summary>The call succeeded.</summary>
        public const uint Success = 0;
    }

    /// <summary>
    /// Constants of the wrappers.
    /// </summary>
    public static class ChxWrapperConstants
    {
        /// <summary>Opens an EDA file for reading.</summary>
        public const uint CHX_BKE_EDA_FILE_READ = 1;
    }

    /// <summary>
    /// Result codes of the EDA file functions.
    /// </summary>
    public enum ChxBKEEdaErrCode : uint
    {
        CHX_BKE_SUCCESS = 0,
        CHX_BKE_ERR_FILE_OPEN = 0x20000101,
        CHX_BKE_ERR_NO_CONTENTS = 0x20000104
    }

    /// <summary>
    /// Result codes of the EDT functions.
    /// </summary>
    public enum ChxBKEEdtErrCode : uint
    {
        CHX_BKE_SUCCESS = 0
    }

    /// <summary>
    /// Result codes of ChxBKEEdaRefCom.
    /// </summary>
    public enum ChxBKEEdaRefComErrCode : uint
    {
        CHX_BKE_REF_SUCCESS = 0,
        CHX_BKE_REF_ERR_OPEN = 0x20000301,
        CHX_BKE_REF_ERR_NO_DATA = 0x20000302
    }
}
