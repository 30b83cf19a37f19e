using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface
{
    /// <summary>
    /// Tag comments of the typical data of a multi-function block.
    /// </summary>
    [ServiceContract]
    public interface IChxBKEMfbEpa
    {
        /// <summary>
        /// Reads the typical file and fills in the comments of its tags.
        /// </summary>
        [OperationContract(Name = "GetTagCommentOfTypFile")]
        bool GetTagComment(string vpProjectName, string vpFCSStationName, string typFilePath, string workingCopyFolderPath, out ChxBKETypicalData typicalData, bool bSkipCheck);

        /// <summary>
        /// Fills in the comment of the function info's tag.
        /// </summary>
        [OperationContract(Name = "GetTagCommentOfFuncInfo")]
        bool GetTagComment(string vpProjectName, string vpFCSStationName, ref ChxBKEFuncInfo funcInfo, bool bSkipCheck);

        /// <summary>
        /// Fills in the comment of the function info's tag, into the function data too.
        /// </summary>
        [OperationContract(Name = "GetTagCommentOfFuncData")]
        bool GetTagComment(string vpProjectName, string vpFCSStationName, ref ChxBKEFuncInfo funcInfo, ref ChxBKEFuncData funcData, bool bSkipCheck);
    }
}
