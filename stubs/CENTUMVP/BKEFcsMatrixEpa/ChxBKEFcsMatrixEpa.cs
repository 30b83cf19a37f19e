// Stand-in for CENTUM VP: matrix table numbers, read from [MatrixTable] (name, block status table, status change table) of a station's station.txt (FCS) or its project.txt (PJT).
using System;
using System.Collections.Generic;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.BKEFcsMatrixEpa
{
    /// <summary>
    /// Matrix table numbers of a station and its project.
    /// </summary>
    public class ChxBKEFcsMatrixEpa : IDisposable
    {
        /// <summary>Code of a call before Initialize or after Dispose.</summary>
        private const uint NotInitialized = 0x20000117;

        /// <summary>Code of a station or matrix without data.</summary>
        private const uint NoData = 0x20000701;

        /// <summary>The station's data file, null until Initialize succeeds.</summary>
        private string stationFile;

        /// <summary>The project's data file, null until Initialize succeeds.</summary>
        private string projectFile;

        /// <summary>
        /// Opens the matrix data of a station; non-zero when the station has no data.
        /// </summary>
        public uint Initialize(string project, string station)
        {
            string file = StandIn.StationFile(project, station);
            if (file == null || !System.IO.File.Exists(file))
            {
                return NoData;
            }

            this.stationFile = file;
            this.projectFile = StandIn.ProjectFile(project);
            return 0;
        }

        /// <summary>
        /// Gets a matrix's table numbers from the station's data.
        /// </summary>
        public uint GetTableNumberByMatrixFromFCS(string name, out ushort blkStsTbl, out ushort stsChgTbl)
        {
            return Find(this.stationFile, name, out blkStsTbl, out stsChgTbl);
        }

        /// <summary>
        /// Gets a matrix's table numbers from the project's data.
        /// </summary>
        public uint GetTableNumberByMatrixFromPJT(string name, out ushort blkStsTbl, out ushort stsChgTbl)
        {
            return Find(this.projectFile, name, out blkStsTbl, out stsChgTbl);
        }

        /// <summary>
        /// Closes the matrix data.
        /// </summary>
        public void Dispose()
        {
            this.stationFile = null;
            this.projectFile = null;
        }

        private uint Find(string path, string name, out ushort blkStsTbl, out ushort stsChgTbl)
        {
            blkStsTbl = 0;
            stsChgTbl = 0;
            if (this.stationFile == null)
            {
                return NotInitialized;
            }

            foreach (string[] record in StandIn.ReadSection(path, "MatrixTable") ?? new List<string[]>())
            {
                if (record[0] == name)
                {
                    blkStsTbl = ushort.Parse(record[1]);
                    stsChgTbl = ushort.Parse(record[2]);
                    return 0;
                }
            }

            return NoData;
        }
    }
}
