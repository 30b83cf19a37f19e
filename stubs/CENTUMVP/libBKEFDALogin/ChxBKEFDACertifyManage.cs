// Stand-in for CENTUM VP: engineer certification. Reads the registry's Project List; certifies only for a registered project.
using System;
using System.Globalization;
using System.IO;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.libBKEFDALogin
{
    /// <summary>
    /// The engineer certification of CENTUM VP.
    /// </summary>
    public class ChxBKEFDACertifyManage : IDisposable
    {
        /// <summary>
        /// The code of a refusal: the project is not registered.
        /// </summary>
        public const uint ProjectNotRegistered = 0x80040001;

        /// <summary>
        /// Certifies the engineer: 0 for a registered project, else the code and the reason.
        /// </summary>
        public uint CertifyEngineer(uint functionType, uint programId, string programName, uint operation, string project, ref string reason)
        {
            string folder = StandIn.ProjectFolder(project);
            if (folder != null && Directory.Exists(folder))
            {
                return 0;
            }

            reason = string.Format(CultureInfo.InvariantCulture, "Project '{0}' is not registered.", project);
            return ProjectNotRegistered;
        }

        /// <summary>
        /// Determines whether the engineer is logged on to the system view: false, there is no logon session here.
        /// </summary>
        public bool IsLogonSystemView(uint functionType, uint programId, string programName, uint operation)
        {
            return false;
        }

        /// <summary>
        /// Releases nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
