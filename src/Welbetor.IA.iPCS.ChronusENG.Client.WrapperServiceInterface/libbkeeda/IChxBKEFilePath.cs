/*
 * Declares a WCF contract that resolves file-system paths for engineering projects and their
 * system files. Most lookups take a project name, and some also take a file ID. GetEngTopPath and
 * GetNonProjectSystemCommPath need no project. InitProject and UnInitProject are paired by project
 * name. Every path lookup returns a FilePathResult, which pairs a uint result code with the path
 * string.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeeda
{
    /// <summary>
    /// Gives the file paths of projects.
    /// </summary>
    [ServiceContract]
    public interface IChxBKEFilePath
    {
        /// <summary>
        /// Returns only a uint code, with no path, unlike the lookups below.
        /// </summary>
        [OperationContract]
        uint InitProject(string vpProjectName);

        [OperationContract]
        FilePathResult GetNonProjectSystemCommPath(string fileID);

        [OperationContract]
        FilePathResult GetSystemPjtReferencePath(string vpProjectName);

        [OperationContract]
        FilePathResult GetSystemCommPath(string vpProjectName, string fileID);

        [OperationContract]
        FilePathResult GetEngTopPath();

        [OperationContract]
        FilePathResult GetSystemEtcPath(string vpProjectName, string fileID);

        [OperationContract]
        FilePathResult GetSystemSysStsLabelEDFPath(string vpProjectName);

        [OperationContract]
        FilePathResult GetSystemAlmStsLabelEDFPath(string vpProjectName);

        [OperationContract]
        FilePathResult GetSystemBlkStsLabelEDFPath(string vpProjectName);

        [OperationContract]
        FilePathResult GetSystemAlmTblEDFPath(string vpProjectName);

        [OperationContract]
        FilePathResult GetSystemUserSeclPath(string vpProjectName);

        /// <summary>
        /// Returns void, so unlike every other operation here it gives the caller no result code.
        /// </summary>
        [OperationContract]
        void UnInitProject(string vpProjectName);
    }

    /// <summary>
    /// A file path.
    /// </summary>
    [DataContract]
    public class FilePathResult
    {
        /// <summary>
        /// The caller should check this code before using Path, since both come back together in
        /// one object.
        /// </summary>
        [DataMember]
        public uint Result { get; set; }

        [DataMember]
        public string Path { get; set; }
    }
}
