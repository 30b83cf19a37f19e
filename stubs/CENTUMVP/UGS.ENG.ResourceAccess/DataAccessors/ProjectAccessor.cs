// Stand-in for CENTUM VP (UGS): opens a project folder (its project.txt) under a new session key kept until Close,
// and reads the [Line] section of the session's project.txt.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataModel;
using Welbetor.IA.iPCS.ChronusENG.CSWrapper;

namespace Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataAccessors
{
    /// <summary>
    /// Opens, reads and closes UGS projects.
    /// </summary>
    public class ProjectAccessor
    {
        /// <summary>
        /// The open sessions: session key to the project's data file.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> Sessions = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Opens the project in the folder; throws when the folder holds no project.txt.
        /// </summary>
        public void Open(string path, bool isReadOnly, out string sessionKey)
        {
            string file = Path.Combine(path, "project.txt");
            if (!File.Exists(file))
            {
                throw new FileNotFoundException("No UGS project at " + path, file);
            }

            sessionKey = Guid.NewGuid().ToString();
            Sessions[sessionKey] = file;
        }

        /// <summary>
        /// Reads the lines of the session's project.
        /// </summary>
        public List<Line> ReadLines(string sessionKey)
        {
            return Records(sessionKey, "Line").Select(r => new Line(long.Parse(r[0]), 0, 0, DataState.Valid)
            {
                LineType = long.Parse(r[1]),
                Line1TCPAddress = r[2],
                Line2TCPAddress = r[3],
                Line1SerialDevice = r[4],
                Line2SerialDevice = r[5],
            }).ToList();
        }

        /// <summary>
        /// Ends the session; throws for an unknown session key.
        /// </summary>
        public void Close(USSProject project, string sessionKey)
        {
            if (!Sessions.TryRemove(sessionKey, out _))
            {
                throw new ArgumentException("Unknown session key " + sessionKey);
            }
        }

        /// <summary>
        /// Reads the records of a section of the session's project.txt (none when the section is missing); throws for an unknown session key.
        /// </summary>
        internal static List<string[]> Records(string sessionKey, string section)
        {
            if (!Sessions.TryGetValue(sessionKey, out string file))
            {
                throw new ArgumentException("Unknown session key " + sessionKey);
            }

            return StandIn.ReadSection(file, section) ?? new List<string[]>();
        }
    }
}
