// Stand-in for CENTUM VP (UGS): reads the [CustomController] records (ControllerDisplayName, ControllerType) of a project folder's project.txt.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataModel;
using Welbetor.IA.iPCS.ChronusENG.CSWrapper;

namespace Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataAccessors
{
    /// <summary>
    /// Reads the custom controllers of a project.
    /// </summary>
    public class CustomControllerInfoAccessor : ICustomControllerInfoAccessor
    {
        /// <summary>
        /// The project's data file.
        /// </summary>
        private string file;

        /// <summary>
        /// Sets the project folder to read; throws when it holds no project.txt.
        /// </summary>
        public void Initialize(string path)
        {
            this.file = Path.Combine(path, "project.txt");
            if (!File.Exists(this.file))
            {
                throw new FileNotFoundException("No UGS project at " + path, this.file);
            }
        }

        /// <summary>
        /// Reads all custom controllers of the project (none when the section is missing).
        /// </summary>
        public List<CustomControllerInfo> GetAllCustomControllerInfos()
        {
            return (StandIn.ReadSection(this.file, "CustomController") ?? new List<string[]>())
                .Select(r => new CustomControllerInfo { ControllerDisplayName = r[0], ControllerType = long.Parse(r[1]) }).ToList();
        }

        /// <summary>
        /// Forgets the project.
        /// </summary>
        public void Uninitialize()
        {
            this.file = null;
        }
    }
}
