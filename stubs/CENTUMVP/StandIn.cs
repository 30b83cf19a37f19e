// Stand-in for CENTUM VP: what the stand-in wrappers share. Finds CENTUM VP's folders where CENTUM VP
// registers them, and reads the one plain data format of the stand-ins: a line [Section] starts a
// section, each following non-empty line is one record with comma-separated fields.
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper
{
    internal static class StandIn
    {
        /// <summary>
        /// Gets the program folder of CENTUM VP (HKLM\SOFTWARE\WELBETOR\CS3K\COMMON, PROGRAMFOLDER), null when not registered.
        /// </summary>
        public static string ProgramFolder()
        {
            return ReadValue(@"SOFTWARE\WELBETOR\CS3K\COMMON", "PROGRAMFOLDER");
        }

        /// <summary>
        /// Gets the folder of a registered project (HKLM\SOFTWARE\WELBETOR\CS3K\ENG\Project List\&lt;project&gt;, Path), null when not registered.
        /// </summary>
        public static string ProjectFolder(string project)
        {
            return string.IsNullOrEmpty(project) ? null : ReadValue(@"SOFTWARE\WELBETOR\CS3K\ENG\Project List\" + project, "Path");
        }

        /// <summary>
        /// Gets the project's data file (&lt;project folder&gt;\project.txt), null when the project is not registered.
        /// </summary>
        public static string ProjectFile(string project)
        {
            string folder = ProjectFolder(project);
            return folder == null ? null : Path.Combine(folder, "project.txt");
        }

        /// <summary>
        /// Gets a station's data file (&lt;project folder&gt;\&lt;station&gt;\station.txt), null when the project is not registered.
        /// </summary>
        public static string StationFile(string project, string station)
        {
            string folder = ProjectFolder(project);
            return folder == null || string.IsNullOrEmpty(station) ? null : Path.Combine(folder, station, "station.txt");
        }

        /// <summary>
        /// Reads the records of a section; null when the file or the section is missing.
        /// </summary>
        public static List<string[]> ReadSection(string path, string section)
        {
            if (path == null || !File.Exists(path))
            {
                return null;
            }

            List<string[]> records = null;
            bool inSection = false;
            foreach (string line in File.ReadAllLines(path))
            {
                string text = line.Trim();
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    inSection = text == "[" + section + "]";
                    if (inSection && records == null)
                    {
                        records = new List<string[]>();
                    }
                }
                else if (inSection && text.Length > 0)
                {
                    records.Add(text.Split(','));
                }
            }

            return records;
        }

        private static string ReadValue(string subKey, string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(subKey))
            {
                return key == null ? null : key.GetValue(name) as string;
            }
        }
    }
}
