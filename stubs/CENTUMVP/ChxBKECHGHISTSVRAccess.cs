// Stand-in for CENTUM VP: the change history server. Finds projects through the registry's Project List (keeping them
// until disconnected), grants access to files that exist in the project folder, copies checked-in files into
// <project folder>\History\<their paths in the project>, appends log records to <project folder>\History\history.log,
// and keeps the check-in fail marker <project folder>\CheckInFail.flg.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper
{
    /// <summary>
    /// The change history server access of CENTUM VP.
    /// </summary>
    public static class ChxBKECHGHISTSVRAccess
    {
        /// <summary>
        /// The code of a refusal: the project is not registered.
        /// </summary>
        public const uint ProjectNotRegistered = 0x80050002;

        /// <summary>
        /// The code of a refusal: the file is missing.
        /// </summary>
        public const uint FileNotFound = 0x80050003;

        /// <summary>
        /// The folders of the projects connected so far, by project name.
        /// </summary>
        private static readonly Dictionary<string, string> Projects = new Dictionary<string, string>();

        /// <summary>
        /// Checks the access permission of a file: 0 when it exists in the project.
        /// </summary>
        public static uint CheckAccessPermission(uint functionType, uint programId, uint operationId, uint messageFlag, string projectName, string stationName, string filePath)
        {
            string folder = Connect(projectName);
            if (folder == null)
            {
                return ProjectNotRegistered;
            }

            return File.Exists(Path.Combine(folder, filePath)) ? 0 : FileNotFound;
        }

        /// <summary>
        /// Checks the access permission of files; errorObject holds each file's code; gives the first non-zero code.
        /// </summary>
        public static uint CheckAccessPermission(uint functionType, uint programId, uint operationId, uint messageFlag, string projectName, string stationName, string[] filePath, out uint[] errorObject)
        {
            errorObject = filePath.Select(file => CheckAccessPermission(functionType, programId, operationId, messageFlag, projectName, stationName, file)).ToArray();
            return errorObject.FirstOrDefault(code => code != 0);
        }

        /// <summary>
        /// Checks in a file: copies it under its path into the project's History folder and appends the log record.
        /// </summary>
        public static uint CheckInFile(uint functionType, string projectName, string stationName, uint messageFlag, string filePath, ChxBKECHGHistLog log)
        {
            return Write(projectName, stationName, new[] { filePath }, log, true);
        }

        /// <summary>
        /// Checks in files: copies them under their paths into the project's History folder and appends the log records.
        /// </summary>
        public static uint CheckInFile(uint functionType, string projectName, string stationName, uint messageFlag, string[] filePath, ChxBKECHGHistLog log)
        {
            return Write(projectName, stationName, filePath, log, true);
        }

        /// <summary>
        /// Appends the log record of a file.
        /// </summary>
        public static uint RecordLog(uint functionType, string projectName, string stationName, uint messageFlag, string filePath, ChxBKECHGHistLog log)
        {
            return Write(projectName, stationName, new[] { filePath }, log, false);
        }

        /// <summary>
        /// Appends the log records of files.
        /// </summary>
        public static uint RecordLog(uint functionType, string projectName, string stationName, uint messageFlag, string[] filePath, ChxBKECHGHistLog log)
        {
            return Write(projectName, stationName, filePath, log, false);
        }

        /// <summary>
        /// Creates the check-in fail marker of a project.
        /// </summary>
        public static uint CreateCheckInFailFile(string projectName)
        {
            string folder = Connect(projectName);
            if (folder == null)
            {
                return ProjectNotRegistered;
            }

            File.WriteAllText(Path.Combine(folder, "CheckInFail.flg"), projectName);
            return 0;
        }

        /// <summary>
        /// Deletes the check-in fail marker of a project.
        /// </summary>
        public static uint DeleteCheckInFailFile(string projectName)
        {
            if (!IsExistCheckInFailFile(projectName))
            {
                return FileNotFound;
            }

            File.Delete(Path.Combine(Connect(projectName), "CheckInFail.flg"));
            return 0;
        }

        /// <summary>
        /// Determines whether the check-in fail marker of a project exists.
        /// </summary>
        public static bool IsExistCheckInFailFile(string projectName)
        {
            string folder = Connect(projectName);
            return folder != null && File.Exists(Path.Combine(folder, "CheckInFail.flg"));
        }

        /// <summary>
        /// Drops every connected project.
        /// </summary>
        public static void DisconnectSvr()
        {
            lock (Projects)
            {
                Projects.Clear();
            }
        }

        /// <summary>
        /// Drops a connected project.
        /// </summary>
        public static void DisconnectSvr(string projectName)
        {
            lock (Projects)
            {
                Projects.Remove(projectName);
            }
        }

        /// <summary>
        /// Gets the folder of a project, connecting it when new; null when it is not registered.
        /// </summary>
        private static string Connect(string projectName)
        {
            lock (Projects)
            {
                string folder;
                if (!Projects.TryGetValue(projectName, out folder))
                {
                    folder = StandIn.ProjectFolder(projectName);
                    if (folder != null)
                    {
                        Projects.Add(projectName, folder);
                    }
                }

                return folder;
            }
        }

        /// <summary>
        /// Appends the log record of each file, copying the files into History first when checking in.
        /// </summary>
        private static uint Write(string projectName, string stationName, string[] files, ChxBKECHGHistLog log, bool checkIn)
        {
            string folder = Connect(projectName);
            if (folder == null)
            {
                return ProjectNotRegistered;
            }

            if (checkIn && !files.All(file => File.Exists(Path.Combine(folder, file))))
            {
                return FileNotFound;
            }

            string history = Directory.CreateDirectory(Path.Combine(folder, "History")).FullName;
            foreach (string file in files)
            {
                if (checkIn)
                {
                    string copy = Path.Combine(history, file);
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.Copy(Path.Combine(folder, file), copy, true);
                }

                File.AppendAllText(Path.Combine(history, "history.log"), string.Join(",", log.Record, stationName, file) + Environment.NewLine);
            }

            return 0;
        }
    }
}
