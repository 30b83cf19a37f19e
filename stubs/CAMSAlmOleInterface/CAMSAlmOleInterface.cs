// Stand-in for CENTUM VP: the CAMS alarm builder. Checks the project in the registry's Project List, reads and writes
// CAMSAlm.edf as CSV (header row, one alarm a row) and appends the rows of imported csv files whose header matches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Welbetor.IA.iPCS.ChronusENG.CSWrapper;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.CAMS.CAMSAlmOLEInterface
{
    /// <summary>
    /// The CAMS alarm builder of CENTUM VP.
    /// </summary>
    public class CAMSAlmOleInterface : ICAMSAlmOleInterface
    {
        /// <summary>
        /// The header of a new CAMSAlm.edf.
        /// </summary>
        public const string Header = "TagName,AlarmStatus,Priority,Message";

        private string path;
        private string header;
        private List<string> rows;
        private bool blankAsDefault;
        private bool forcePriorityValue;
        private bool adoImport;
        private int errorCode;
        private string errorSource = string.Empty;
        private string errorMessage = string.Empty;
        private string messageText = string.Empty;

        /// <inheritdoc />
        public bool O_SetProjectName(string projectName)
        {
            return StandIn.ProjectFolder(projectName) != null;
        }

        /// <inheritdoc />
        public bool O_Open(string filePath)
        {
            if (!Directory.Exists(Path.GetDirectoryName(filePath)))
            {
                return false;
            }

            List<string> lines = File.Exists(filePath) ? File.ReadAllLines(filePath).ToList() : new List<string> { Header };
            this.path = filePath;
            this.header = lines[0];
            this.rows = lines.Skip(1).ToList();
            return true;
        }

        /// <inheritdoc />
        public void O_SetBlankAsDefaultOption(bool option)
        {
            this.blankAsDefault = option;
        }

        /// <inheritdoc />
        public void O_SetForcePriorityValueOption(bool option)
        {
            this.forcePriorityValue = option;
        }

        /// <inheritdoc />
        public void O_SetADOImportOption(bool option)
        {
            this.adoImport = option;
        }

        /// <inheritdoc />
        public void O_Import(string csvFile)
        {
            string[] lines = File.ReadAllLines(csvFile);
            this.errorSource = csvFile;
            if (lines.Length == 0 || lines[0] != this.header)
            {
                this.errorCode = 1;
                this.errorMessage = string.Format(CultureInfo.InvariantCulture, "Error: the header of {0} is not \"{1}\".", Path.GetFileName(csvFile), this.header);
                return;
            }

            this.errorCode = 0;
            this.errorMessage = string.Empty;
            this.rows.AddRange(lines.Skip(1).Where(line => line.Length > 0));
        }

        /// <inheritdoc />
        public void O_GetLastError(ref int code, ref string source, ref string message)
        {
            code = this.errorCode;
            source = this.errorSource;
            message = this.errorMessage;
        }

        /// <inheritdoc />
        public bool O_Save()
        {
            try
            {
                File.WriteAllLines(this.path, new[] { this.header }.Concat(this.rows));
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                this.messageText = "ERROR:" + ex.Message + "\n";
                return false;
            }
        }

        /// <inheritdoc />
        public void O_GetMsgWndText(ref string text)
        {
            text = this.messageText;
        }

        /// <inheritdoc />
        public void O_CloseBuilder()
        {
            this.path = null;
            this.rows = null;
        }
    }
}
