// Stand-in for CENTUM VP: a drawing file's comment, read from the [Drawing] section (its first record) of that file.
using System;
using System.Collections.Generic;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeSysVFile
{
    /// <summary>
    /// Drawing file editing.
    /// </summary>
    public class ChxEditFile : IDisposable
    {
        /// <summary>
        /// Gets the comment of a drawing file; false when the file or its comment is missing.
        /// </summary>
        public bool GetDrawingComment(string path, ref string comment)
        {
            List<string[]> records = StandIn.ReadSection(path, "Drawing");
            if (records == null || records.Count == 0)
            {
                return false;
            }

            comment = string.Join(",", records[0]);
            return true;
        }

        /// <summary>
        /// Releases nothing: the stand-in holds no resource.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
