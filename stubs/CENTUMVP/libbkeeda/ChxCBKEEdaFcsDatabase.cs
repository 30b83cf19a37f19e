// Stand-in for CENTUM VP: an FCS database is a station's file (<project folder>\<station>\station.txt) or a given file;
// its generation time is the file's last write time (UTC).
using System;
using System.IO;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeeda
{
    /// <summary>
    /// FCS database access.
    /// </summary>
    public class ChxCBKEEdaFcsDatabase : IDisposable
    {
        /// <summary>The database file is missing.</summary>
        public const uint ErrNoDatabase = 0x20000116;

        /// <summary>No database is open.</summary>
        public const uint ErrNotOpen = 0x20000117;

        private string path;

        /// <summary>
        /// Opens the database of a station of a registered project.
        /// </summary>
        public uint Open(string projectName, string stationName)
        {
            return Open(StandIn.StationFile(projectName, stationName));
        }

        /// <summary>
        /// Opens the database file.
        /// </summary>
        public uint Open(string filePath)
        {
            path = File.Exists(filePath) ? filePath : null;
            return path == null ? ErrNoDatabase : ResultCode.Success;
        }

        /// <summary>
        /// Gets the generation time as seconds and milliseconds since 1970 (UTC).
        /// </summary>
        public uint GetGenerationTime(ref uint sec, ref ushort msec)
        {
            if (path == null)
            {
                return ErrNotOpen;
            }

            TimeSpan time = File.GetLastWriteTimeUtc(path) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            sec = (uint)Math.Floor(time.TotalSeconds);
            msec = (ushort)time.Milliseconds;
            return ResultCode.Success;
        }

        /// <summary>
        /// Releases the database.
        /// </summary>
        public void Dispose()
        {
            path = null;
        }
    }
}
