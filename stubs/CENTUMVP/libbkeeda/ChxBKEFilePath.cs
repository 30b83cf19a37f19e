// Stand-in for CENTUM VP: gives file paths under a project's folder (registry Project List) or, with no project,
// under the program folder (registry PROGRAMFOLDER): <root>\Common\<fileID>, <root>\Etc\<fileID>, named files in Common.
using System;
using System.IO;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeeda
{
    /// <summary>
    /// File path access of a project.
    /// </summary>
    public class ChxBKEFilePath : IDisposable
    {
        /// <summary>The project (or the program folder) is not registered, or the accessor is not initialised.</summary>
        public const uint ErrNoProject = 0x20000201;

        private string root;

        /// <summary>
        /// Initialises the accessor for a registered project.
        /// </summary>
        public uint InitProject(string projectName)
        {
            root = StandIn.ProjectFolder(projectName);
            return root == null ? ErrNoProject : ResultCode.Success;
        }

        /// <summary>
        /// Initialises the accessor without a project (paths under the program folder).
        /// </summary>
        public uint InitDummyProject()
        {
            root = StandIn.ProgramFolder();
            return root == null ? ErrNoProject : ResultCode.Success;
        }

        /// <summary>
        /// Gets the program folder.
        /// </summary>
        public uint GetEngTopDir(ref string path)
        {
            return Give(StandIn.ProgramFolder(), ref path);
        }

        /// <summary>
        /// Gets &lt;root&gt;\Common\&lt;fileID&gt;, or the Common folder for a null fileID.
        /// </summary>
        public uint GetSystemCommPath(string fileID, ref string path)
        {
            return Give(Under("Common", fileID), ref path);
        }

        /// <summary>
        /// Gets &lt;root&gt;\Etc\&lt;fileID&gt;, or the Etc folder for a null fileID.
        /// </summary>
        public uint GetSystemEtcPath(string fileID, ref string path)
        {
            return Give(Under("Etc", fileID), ref path);
        }

        /// <summary>
        /// Gets the project reference file (Common\PjtReference.edf).
        /// </summary>
        public uint GetSystemPjtRefrencePath(ref string path)
        {
            return GetSystemCommPath("PjtReference.edf", ref path);
        }

        /// <summary>
        /// Gets the system status label file (Common\SysStsLabel.edf).
        /// </summary>
        public uint GetSystemSysStsLabelEDFPath(ref string path)
        {
            return GetSystemCommPath("SysStsLabel.edf", ref path);
        }

        /// <summary>
        /// Gets the alarm status label file (Common\AlmStsLabel.edf).
        /// </summary>
        public uint GetSystemAlmStsLabelEDFPath(ref string path)
        {
            return GetSystemCommPath("AlmStsLabel.edf", ref path);
        }

        /// <summary>
        /// Gets the block status label file (Common\BlkStsLabel.edf).
        /// </summary>
        public uint GetSystemBlkStsLabelEDFPath(ref string path)
        {
            return GetSystemCommPath("BlkStsLabel.edf", ref path);
        }

        /// <summary>
        /// Gets the user security file (Common\UserSecurity.edf).
        /// </summary>
        public uint GetSystemUserSeclPath(ref string path)
        {
            return GetSystemCommPath("UserSecurity.edf", ref path);
        }

        /// <summary>
        /// Releases the accessor.
        /// </summary>
        public void Dispose()
        {
            root = null;
        }

        private string Under(string folder, string fileID)
        {
            return root == null ? null : fileID == null ? Path.Combine(root, folder) : Path.Combine(root, folder, fileID);
        }

        private static uint Give(string value, ref string path)
        {
            if (value == null)
            {
                return ErrNoProject;
            }

            path = value;
            return ResultCode.Success;
        }
    }
}
