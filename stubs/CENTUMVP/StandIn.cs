// Stand-in for CENTUM VP: what the stand-in wrappers share. Finds CENTUM VP's folders where CENTUM VP
// registers them, and reads the one plain data format of the stand-ins: a line [Section] starts a
// section, each following non-empty line is one record with comma-separated fields.
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
            List<KeyValuePair<string, List<string>>> named = ReadSections(path)?.Where(s => s.Key == section).ToList();
            return named == null || named.Count == 0 ? null : named.SelectMany(s => s.Value.Select(r => r.Split(','))).ToList();
        }

        /// <summary>
        /// Reads every section in file order, with its record lines; null when the file is missing.
        /// </summary>
        public static List<KeyValuePair<string, List<string>>> ReadSections(string path)
        {
            if (path == null || !File.Exists(path))
            {
                return null;
            }

            List<KeyValuePair<string, List<string>>> sections = new List<KeyValuePair<string, List<string>>>();
            foreach (string line in File.ReadAllLines(path))
            {
                string text = line.Trim();
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    sections.Add(new KeyValuePair<string, List<string>>(text.Substring(1, text.Length - 2), new List<string>()));
                }
                else if (sections.Count > 0 && text.Length > 0)
                {
                    sections[sections.Count - 1].Value.Add(text);
                }
            }

            return sections;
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
