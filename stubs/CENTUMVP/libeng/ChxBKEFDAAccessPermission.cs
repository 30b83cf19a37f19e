// Stand-in for CENTUM VP: FDA file access permission. Reads the registry's Project List and the file's attributes
// (<project folder>\[<station>\]<file>); grants only an existing writable file.
using System.IO;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.libeng
{
    /// <summary>
    /// The FDA file access permission of CENTUM VP.
    /// </summary>
    public static class ChxBKEFDAAccessPermission
    {
        /// <summary>
        /// The code of a refusal: the project is not registered.
        /// </summary>
        public const uint ProjectNotRegistered = 0x80040001;

        /// <summary>
        /// The code of a refusal: the file is missing or read-only.
        /// </summary>
        public const uint FileNotWritable = 0x80040002;

        /// <summary>
        /// Verifies that a file of a project (of the station when one is given) exists and is writable; 0 on success.
        /// </summary>
        public static uint CheckAccessPermission(uint functionType, ushort programId, uint actionId, uint messageOut, string projectName, string stationName, string fileName)
        {
            string folder = StandIn.ProjectFolder(projectName);
            if (folder == null)
            {
                return ProjectNotRegistered;
            }

            FileInfo file = new FileInfo(Path.Combine(folder, stationName ?? string.Empty, fileName));
            return file.Exists && !file.IsReadOnly ? 0 : FileNotWritable;
        }
    }
}
