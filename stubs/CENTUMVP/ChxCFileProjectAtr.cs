// Stand-in for CENTUM VP: the project attribute file. Reads the record "Revision,<major.minor>" of [Project] in
// <project folder>\project.txt and compares it with the stand-in engineering's revision.
using System;
using System.Collections.Generic;
using System.IO;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper
{
    /// <summary>
    /// The project attribute file of CENTUM VP.
    /// </summary>
    public class ChxCFileProjectAtr : IDisposable
    {
        /// <summary>
        /// The revision of the stand-in engineering.
        /// </summary>
        public static readonly Version EngineeringRevision = new Version(6, 10);

        /// <summary>
        /// The project's revision, read by Init.
        /// </summary>
        private Version revision;

        /// <summary>
        /// Reads the project's revision; false when project.txt, its [Project] section or the revision is missing.
        /// </summary>
        public bool Init(string projectPath)
        {
            List<string[]> records = StandIn.ReadSection(Path.Combine(projectPath, "project.txt"), "Project");
            string[] record = records == null ? null : records.Find(r => r.Length > 1 && r[0] == "Revision");
            return record != null && Version.TryParse(record[1], out this.revision);
        }

        /// <summary>
        /// Determines whether the project's revision is older than the engineering's (the project needs a revision up).
        /// </summary>
        public bool IsRevisionUp()
        {
            return this.revision < EngineeringRevision;
        }

        /// <summary>
        /// Releases nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
