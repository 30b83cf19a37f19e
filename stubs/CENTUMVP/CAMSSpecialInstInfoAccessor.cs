// Stand-in for CENTUM VP: CAMS special instrument information. Reads the [SpecialInst] records
// (InstName,IsPatternChecked,Status;Status;...) of CAMSSpecialInst.txt in the program folder (PROGRAMFOLDER).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper
{
    /// <summary>
    /// The CAMS special instrument information of CENTUM VP.
    /// </summary>
    public class CAMSSpecialInstInfoAccessor : IDisposable
    {
        /// <summary>
        /// Gets the alarm statuses of the special instruments; none when the file or section is missing.
        /// </summary>
        public List<CAMSSpecialInstStatusInfo> GetSpecialAlarmStatuses()
        {
            List<string[]> records = StandIn.ReadSection(Path.Combine(StandIn.ProgramFolder(), "CAMSSpecialInst.txt"), "SpecialInst") ?? new List<string[]>();
            return records.Select(r => new CAMSSpecialInstStatusInfo { InstName = r[0], IsPatternChecked = bool.Parse(r[1]), Statuses = r[2].Split(';').ToList() }).ToList();
        }

        /// <summary>
        /// Releases nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The alarm statuses of a special instrument.
    /// </summary>
    public class CAMSSpecialInstStatusInfo
    {
        /// <summary>Gets or sets the instrument name.</summary>
        public string InstName { get; set; }

        /// <summary>Gets or sets a value indicating whether the pattern is checked.</summary>
        public bool IsPatternChecked { get; set; }

        /// <summary>Gets or sets the alarm statuses.</summary>
        public List<string> Statuses { get; set; }
    }
}
