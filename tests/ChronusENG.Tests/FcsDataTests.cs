/*
 * Tests the FCS engineering-data proxies against text files made for each test: a station.txt
 * inside the station folder FCS0101 of a fresh project, sometimes with a project.txt beside it,
 * each made of bracketed sections with comma-separated lines. NewStation builds the usual case and
 * returns the project name, which most proxy calls take along with the station name. Each test
 * checks Result 0 and the list that is expected back, including the filtering by device, kind,
 * instrument type or section. The last two tests cover missing stations, files, folders and
 * entries, and matrix calls made outside Initialize/UnInitialize.
 */
using System.IO;
using System.Linq;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.BKECSEdaInst;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.BKEEdtCtlDrw;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.BKEFcsMatrixEpa;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeEdtEpa;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeSEQLibEpa;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeSysVEpa;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeSysVFile;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.SysVFcsAttr;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.SysVFcsAttr;
using Xunit;

namespace ChronusENG.Tests
{
    /// <summary>
    /// FCS engineering data of a station (station.txt) and its project (project.txt).
    /// </summary>
    public class FcsDataTests
    {
        /// <summary>
        /// Every station test writes its data under this folder name and passes the same name to
        /// the proxies.
        /// </summary>
        private const string Station = "FCS0101";

        /// <summary>
        /// Returns the project name, not the folder; the station file is placed at
        /// folder/FCS0101/station.txt.
        /// </summary>
        private static string NewStation(params string[] lines)
        {
            string folder;
            string project = TestEnv.NewProject(out folder);
            TestEnv.Write(Path.Combine(folder, Station, "station.txt"), lines);
            return project;
        }

        [Fact]
        public void FbrDevicesAndTheBlocksOfOne()
        {
            // Block lines are "device,block"; DEV01 has B001 and B003, with a DEV02 block between
            // them.
            string project = NewStation("[FBRDevice]", "DEV01", "DEV02", "[FBRBlock]", "DEV01,B001", "DEV02,B002", "DEV01,B003");
            var proxy = new ChxBKEEdtEpaFBRDBCtrl();

            var devices = proxy.GetDeviceList(project, Station);
            var blocks = proxy.GetBlockIDList(project, Station, "DEV01");

            Assert.Equal(0u, devices.Result);
            Assert.Equal(new[] { "DEV01", "DEV02" }, devices.DeviceList);
            Assert.Equal(0u, blocks.Result);
            // Only DEV01's blocks come back, in file order, skipping B002.
            Assert.Equal(new[] { "B001", "B003" }, blocks.BlockIDList);
            Assert.True(devices.Newest && blocks.Newest);
        }

        [Fact]
        public void SeqListHoldsOnlyTheAskedKind()
        {
            // Lines are "kind,name,comment"; the first comment holds a comma of its own.
            string project = NewStation("[SeqLib]", "1,SEQ01,Mixing, stage 1", "2,SEQ02,other", "1,SEQ03,third");

            var result = new ChxBKESeqLibEpa().ChxFCSSEQLibEpaGetSeqList(project, Station, 1);

            Assert.Equal(0u, result.Result);
            // Kind 2's SEQ02 is left out, and "Mixing, stage 1" comes back whole, so the comment
            // keeps the rest of the line after the name.
            Assert.Equal(new[] { "SEQ01:Mixing, stage 1", "SEQ03:third" }, result.SeqList.Select(s => s.Name + ":" + s.Comment));
        }

        [Fact]
        public void MatrixNamesOfAStation()
        {
            string project = NewStation("[Matrix]", "MTX01", "MTX02");

            var result = new ChxBKESysVEpa().ChxSysVGetMatrixList(project, Station);

            Assert.Equal(0u, result.Result);
            Assert.Equal(new[] { "MTX01", "MTX02" }, result.MatrixName);
        }

        [Fact]
        public void DrawingCommentComesBack()
        {
            // The file lies in a plain temp folder outside any project, so the proxy reads the
            // path alone.
            string path = TestEnv.Write(Path.Combine(Path.GetTempPath(), "chronus-tests", System.Guid.NewGuid().ToString("N"), "DR0001.edf"), "[Drawing]", "Level control, unit 1");
            string comment;

            Assert.True(new ChxEditFileProxy().GetDrawingComment(path, out comment));
            Assert.Equal("Level control, unit 1", comment);
        }

        [Fact]
        public void FcsConst3PropertiesComeBack()
        {
            // The five fields map in order to BlockActFlag, FcsExtOption, SystemCabinetHKU,
            // CalAlarm and CommandLine; the 0 shows that a zero field is read as it is.
            string project = NewStation("[FCSConst3]", "1,2,3,0,5");

            var result = new ChxBKESysVFileAccessorProxy().GetFCSConst3Property(project, Station);

            Assert.Equal(0u, result.Result);
            var p = result.FcsConst3Property;
            Assert.Equal(new[] { 1, 2, 3, 0, 5 }, new[] { p.BlockActFlag, p.FcsExtOption, p.SystemCabinetHKU, p.CalAlarm, p.CommandLine });
        }

        [Fact]
        public void FcsDrawingCountOfItsFolder()
        {
            string folder;
            TestEnv.NewProject(out folder);
            string fcs = Path.Combine(folder, Station);
            TestEnv.Write(Path.Combine(fcs, "DR0001.edf"), "[Drawing]");
            TestEnv.Write(Path.Combine(fcs, "DR0002.edf"), "[Drawing]");
            TestEnv.Write(Path.Combine(fcs, "DR0003.edf"), "[Drawing]");
            // station.txt in the same folder is not an .edf drawing file and is expected to stay
            // out of the count.
            TestEnv.Write(Path.Combine(fcs, "station.txt"), "[Matrix]");

            // GetFcsDrawingCout takes the project folder and the full station folder path, not the
            // project and station names.
            var result = new ChxSysVFcsAttrProxy().GetFcsDrawingCout(folder, fcs);

            Assert.Equal(FcsAttrErrorType.SUCCESS, result.ErrorType);
            Assert.Equal(3, result.Number);
        }

        [Fact]
        public void DataItemsAndAlarmStatusesOfAnInstrumentType()
        {
            // Data item lines are
            // "type,name,DataType,DataSize,TableNo,Array1,Array2,CheckMethods"; the bool picks
            // [DataItem] (false) or [DataItem0015sp] (true).
            string project = NewStation(
                "[DataItem]", "PID,PV,3,4,1,0,0,1", "PID,SV,3,4,2,0,0,2", "PVI,PV,3,4,7,0,0,1",
                "[DataItem0015sp]", "PID,MV,4,8,3,2,1,3",
                "[AlarmStatus]", "PID,HH", "PID,LL", "PVI,HH");
            var proxy = new ChxBKECSEdaInstAccessorProxy();

            var items = proxy.GetDataItems(project, Station, "PID", false);
            var sp = proxy.GetDataItems(project, Station, "PID", true).DataItemList.Single();

            Assert.Equal(0u, items.Result);
            // PVI's PV line is left out because only PID items are asked for.
            Assert.Equal(new[] { "PV:1", "SV:2" }, items.DataItemList.Select(i => i.DataItemName + ":" + i.TableNo));
            Assert.Equal(new[] { 4, 8, 3, 2, 1, 3 }, new[] { sp.DataType, sp.DataSize, sp.TableNo, sp.Array1, sp.Array2, sp.CheckMethods });
            Assert.Equal("MV", sp.DataItemName);
            // Two of the three alarm status lines belong to PID.
            Assert.Equal(2, proxy.GetAlarmStatusNumber(project, Station, "PID"));
        }

        [Fact]
        public void InstrumentDrawingsOfAStation()
        {
            string project = NewStation("[InstDrawing]", "DR0001", "DR0002");

            Assert.Equal(new[] { "DR0001", "DR0002" }, new ChxBKEDrwUtilProxy().GetInstrumentList(project, Station));
        }

        [Fact]
        public void MatrixTableNumbersFromFcsAndProject()
        {
            string folder;
            string project = TestEnv.NewProject(out folder);
            TestEnv.Write(Path.Combine(folder, Station, "station.txt"), "[MatrixTable]", "MTX01,11,12");
            TestEnv.Write(Path.Combine(folder, "project.txt"), "[MatrixTable]", "MTX01,21,22");
            var proxy = new ChxBKEFcsMatrixEpaProxy();

            // Both tables are read between Initialize and UnInitialize; the results keep their
            // values after UnInitialize.
            Assert.Equal(0u, proxy.Initialize(project, Station));
            var fcs = proxy.GetTableNumberByMatrixFromFCS("MTX01");
            var pjt = proxy.GetTableNumberByMatrixFromPJT("MTX01");
            proxy.UnInitialize();

            // The FCS numbers come from station.txt and the project numbers from project.txt,
            // though both files name MTX01.
            Assert.Equal(new[] { 0u, 11u, 12u }, new uint[] { fcs.Result, fcs.MatrixEpaInfo.BlkStsTbl, fcs.MatrixEpaInfo.StsChgTbl });
            Assert.Equal(new[] { 0u, 21u, 22u }, new uint[] { pjt.Result, pjt.MatrixEpaInfo.BlkStsTbl, pjt.MatrixEpaInfo.StsChgTbl });
        }

        // A station, file or folder without data gives the caller's code, nothing else, and the log line.
        [Fact]
        public void MissingDataGivesTheCallersCodes()
        {
            string folder;
            string project = TestEnv.NewProject(out folder);

            var devices = new ChxBKEEdtEpaFBRDBCtrl().GetDeviceList(project, "NOSTN");
            var blocks = new ChxBKEEdtEpaFBRDBCtrl().GetBlockIDList(project, "NOSTN", "DEV01");
            // Only non-zero is checked, along with both FBR calls giving the same code for the
            // missing station.
            Assert.NotEqual(0u, devices.Result);
            Assert.Equal(devices.Result, blocks.Result);
            // On failure the lists are empty, not null.
            Assert.Empty(devices.DeviceList);
            Assert.Empty(blocks.BlockIDList);

            string comment;
            Assert.False(new ChxEditFileProxy().GetDrawingComment(Path.Combine(folder, "DR0009.edf"), out comment));
            // The out value is an empty string, not null, when the file is missing.
            Assert.Equal(string.Empty, comment);

            var const3 = new ChxBKESysVFileAccessorProxy().GetFCSConst3Property(project, "NOSTN");
            Assert.NotEqual(0u, const3.Result);
            // The logged code is the returned Result in eight upper-case hex digits.
            Assert.Contains("sVFileFcslAccessor.Init; Param: " + project + ", NOSTN; Error: 0x" + const3.Result.ToString("X8"), TestEnv.Log());

            Assert.Equal(FcsAttrErrorType.FAILURE_OPEN, new ChxSysVFcsAttrProxy().GetFcsDrawingCout(folder, Path.Combine(folder, "NOSTN")).ErrorType);

            Assert.Empty(new ChxBKEDrwUtilProxy().GetInstrumentList(project, "NOSTN"));
            Assert.Contains("chxBKEDrwUtil.CreateInstList; Param: " + project + ", NOSTN", TestEnv.Log());
        }

        // An unknown instrument type or matrix gives non-zero; a matrix call before Initialize or after UnInitialize gives 0x20000117.
        [Fact]
        public void UnknownEntriesAndUninitializedCallsGiveNonZero()
        {
            string project = NewStation("[DataItem]", "PID,PV,3,4,1,0,0,1", "[MatrixTable]", "MTX01,11,12");

            Assert.NotEqual(0u, new ChxBKECSEdaInstAccessorProxy().GetDataItems(project, Station, "NOSUCH", false).Result);

            var proxy = new ChxBKEFcsMatrixEpaProxy();
            // Before Initialize the call fails with 0x20000117 without looking for the matrix.
            Assert.Equal(0x20000117u, proxy.GetTableNumberByMatrixFromFCS("MTX01").Result);
            // Initialize's result is not checked here; only the unknown-matrix lookup that follows
            // is.
            proxy.Initialize(project, Station);
            Assert.NotEqual(0u, proxy.GetTableNumberByMatrixFromFCS("NOSUCH").Result);
            proxy.UnInitialize();
            // After UnInitialize the project lookup fails the same way as before Initialize.
            Assert.Equal(0x20000117u, proxy.GetTableNumberByMatrixFromPJT("MTX01").Result);
        }
    }
}
