// Stand-in for CENTUM VP: a change history log record. Keeps the record given to SetData for the history server stand-in to write.
using System;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper
{
    /// <summary>
    /// A change history log record of CENTUM VP.
    /// </summary>
    public class ChxBKECHGHistLog : IDisposable
    {
        /// <summary>
        /// The code of a refusal: the record has no program name.
        /// </summary>
        public const uint NoProgramName = 0x80050001;

        /// <summary>
        /// Gets the record as written to the history log.
        /// </summary>
        internal string Record { get; private set; }

        /// <summary>
        /// Sets the record; non-zero when the program name is empty.
        /// </summary>
        public uint SetData(uint operationId, uint programId, string programName, string target)
        {
            if (string.IsNullOrEmpty(programName))
            {
                return NoProgramName;
            }

            this.Record = string.Join(",", operationId, programId, programName, target);
            return 0;
        }

        /// <summary>
        /// Releases nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
