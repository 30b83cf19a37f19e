// Stand-in for CENTUM VP: assigns drawings of the station's [Drawing] records (drawing, APM communication module) and
// records them as [Assign] records (drawing, application GUID) in the station's data; makes EDF files from module files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.BKEEdtCtlDrw
{
    /// <summary>
    /// Drawing assignment and EDF making.
    /// </summary>
    public interface IChxBKEEdtCtlDrwAccessor : IDisposable
    {
        bool ManaualAssign(string strPjtName, string strPjtGuid, string strFcsName, string strChxPath, List<string> detailList, out string apmComNames);

        bool AutoAssign(string strPjtName, string strPjtGuid, string strFcsName, string strChxPath, List<string> drawingList, List<string> appGuidList, out string info, out string apmComNames);

        void GetAssignResult(out string drawingNumber, out string apmGuid);

        bool MakeEdfFile(string strModuleFilePath, string strOutputFolder, string strModuleName, string strWorkPath);

        void GetLastError(out string lastError);
    }

    /// <summary>
    /// Assigns drawings to an FCS and makes EDF files.
    /// </summary>
    public class ChxBKEEdtCtlDrwAccessor : IChxBKEEdtCtlDrwAccessor
    {
        private string lastError = string.Empty;
        private string lastDrawing = string.Empty;
        private string lastApmGuid = string.Empty;

        /// <summary>
        /// Assigns the drawings of the details ("drawing,application GUID").
        /// </summary>
        public bool ManaualAssign(string strPjtName, string strPjtGuid, string strFcsName, string strChxPath, List<string> detailList, out string apmComNames)
        {
            return this.Assign(strPjtName, strFcsName, detailList.Select(d => d.Split(',')).ToList(), out apmComNames);
        }

        /// <summary>
        /// Assigns each drawing with the application GUID at the same place.
        /// </summary>
        public bool AutoAssign(string strPjtName, string strPjtGuid, string strFcsName, string strChxPath, List<string> drawingList, List<string> appGuidList, out string info, out string apmComNames)
        {
            bool ret = this.Assign(strPjtName, strFcsName, drawingList.Select((d, i) => new[] { d, appGuidList[i] }).ToList(), out apmComNames);
            info = ret ? string.Format("{0} drawing(s) assigned to {1}", drawingList.Count, strFcsName) : string.Empty;
            return ret;
        }

        /// <summary>
        /// Gives the last drawing handled and its application GUID.
        /// </summary>
        public void GetAssignResult(out string drawingNumber, out string apmGuid)
        {
            drawingNumber = this.lastDrawing;
            apmGuid = this.lastApmGuid;
        }

        /// <summary>
        /// Writes &lt;outputFolder&gt;\&lt;moduleName&gt;.edf in the EDT layout: one item per section of the module file, one record per line.
        /// </summary>
        public bool MakeEdfFile(string strModuleFilePath, string strOutputFolder, string strModuleName, string strWorkPath)
        {
            if (!File.Exists(strModuleFilePath))
            {
                this.lastError = "Module file not found: " + strModuleFilePath;
                return false;
            }

            var items = StandIn.ReadSections(strModuleFilePath);

            Directory.CreateDirectory(strOutputFolder);
            var pitches = items.Select(i => i.Value.Select(r => r.Length).DefaultIfEmpty(0).Max()).ToList();
            using (var writer = new BinaryWriter(File.Create(Path.Combine(strOutputFolder, strModuleName + ".edf"))))
            {
                int offset = 4 + (20 * items.Count);
                writer.Write((uint)items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    writer.Write(Encoding.ASCII.GetBytes(items[i].Key.PadRight(8, '\0').Substring(0, 8)));
                    writer.Write((uint)items[i].Value.Count);
                    writer.Write((uint)offset);
                    writer.Write((uint)pitches[i]);
                    offset += pitches[i] * items[i].Value.Count;
                }

                for (int i = 0; i < items.Count; i++)
                {
                    items[i].Value.ForEach(r => writer.Write(Encoding.ASCII.GetBytes(r.PadRight(pitches[i], '\0'))));
                }
            }

            this.lastError = string.Empty;
            return true;
        }

        public void GetLastError(out string lastError)
        {
            lastError = this.lastError;
        }

        public void Dispose()
        {
        }

        private bool Assign(string project, string fcs, List<string[]> assignments, out string apmComNames)
        {
            apmComNames = string.Empty;
            string stationFile = StandIn.StationFile(project, fcs);
            var drawings = StandIn.ReadSection(stationFile, "Drawing") ?? new List<string[]>();
            var modules = new List<string>();
            var records = new List<string> { "[Assign]" };
            foreach (string[] assignment in assignments)
            {
                this.lastDrawing = assignment[0];
                this.lastApmGuid = assignment[1];
                string[] drawing = drawings.FirstOrDefault(d => d[0] == assignment[0]);
                if (drawing == null)
                {
                    this.lastError = string.Format("Drawing {0} is not in {1}", assignment[0], fcs);
                    return false;
                }

                modules.Add(drawing[1]);
                records.Add(assignment[0] + "," + assignment[1]);
            }

            File.AppendAllLines(stationFile, records);
            apmComNames = string.Join(",", modules.Distinct());
            this.lastError = string.Empty;
            return true;
        }
    }
}
