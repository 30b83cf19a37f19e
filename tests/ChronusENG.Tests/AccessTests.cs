/*
 * Exercises the engineering access wrappers against throwaway projects. Each test makes a fresh
 * project folder through TestEnv.NewProject, writes the files it needs, calls a proxy, then checks
 * the returned codes and what ends up on disk. All but one test call the proxies in-process. The
 * check-in test goes through a hosted duplex channel and waits on CheckInCallback for the
 * asynchronous result. Info builds the shared AccessInformation, so the station, program, ids and
 * operation that appear in the history log all come from it.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.BKECAMSSpInstAlarm;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libBKEFDALogin;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libeng;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface;
using Xunit;

namespace ChronusENG.Tests
{
    public class AccessTests
    {
        /// <summary>
        /// Required header of every CAMS alarm csv. The import test expects it once as the first
        /// line of CAMSAlm.edf, so three lines means one header plus two rows, with no header
        /// repeated per file.
        /// </summary>
        private const string AlarmHeader = "TagName,AlarmStatus,Priority,Message";

        // A registered project is certified; an unregistered one is refused with its reason; no system view logon.
        [Fact]
        public void CertifyEngineerGrantsRegisteredProjectOnly()
        {
            string folder;
            string project = TestEnv.NewProject(out folder);
            var certify = new ChxBKEFDACertifyManage();
            string reason = string.Empty;
            // The same reason variable is passed to both calls; only the refused call's text is
            // checked, so whatever the granted call leaves in it does not matter.
            Assert.Equal(0u, certify.CertifyEngineer(1, 2, "Builder", 3, project, ref reason));
            Assert.NotEqual(0u, certify.CertifyEngineer(1, 2, "Builder", 3, "NOPROJECT", ref reason));
            Assert.Contains("NOPROJECT", reason);
            Assert.False(certify.IsLogonSystemView(1, 2, "Builder", 3));
        }

        // Through the host, a check-in of files calls back 0 and copies each under its path into History; a missing file calls back non-zero.
        [Fact]
        public void CheckInFileAsyncCallsBackAndCopiesIntoHistory()
        {
            string folder;
            string project = TestEnv.NewProject(out folder);
            TestEnv.Write(Path.Combine(folder, "A.txt"), "a");
            TestEnv.Write(Path.Combine(folder, "B.txt"), "b");
            // Two stations hold the same file name, so History must keep the station subfolder;
            // flattening the paths would let one copy overwrite the other.
            TestEnv.Write(Path.Combine(folder, "FCS0101", "DR0001.edf"), "fcs0101");
            TestEnv.Write(Path.Combine(folder, "FCS0102", "DR0001.edf"), "fcs0102");
            var callback = new CheckInCallback();
            using (var fixture = new HostFixture())
            {
                // The callback object is bound to the duplex channel, and the service answers
                // through CheckInCompleted, which stores Result and sets Completed.
                var access = fixture.DuplexChannel<IChxBKECHGHISTSVRAccess>("ChxBKECHGHISTSVRAccess", callback);
                access.CheckInFileAsync(Info(project, "A.txt", "B.txt", @"FCS0101\DR0001.edf", @"FCS0102\DR0001.edf"));
                // WaitOne returns false after 30 seconds, so a lost callback fails the test
                // instead of hanging it.
                Assert.True(callback.Completed.WaitOne(30000));
                Assert.Equal(0u, callback.Result);
                Assert.Equal("a", File.ReadAllText(Path.Combine(folder, "History", "A.txt")).Trim());
                Assert.Equal("b", File.ReadAllText(Path.Combine(folder, "History", "B.txt")).Trim());
                Assert.Equal("fcs0101", File.ReadAllText(Path.Combine(folder, "History", "FCS0101", "DR0001.edf")).Trim());
                Assert.Equal("fcs0102", File.ReadAllText(Path.Combine(folder, "History", "FCS0102", "DR0001.edf")).Trim());

                // The same callback is reused; Completed is an AutoResetEvent that the first wait
                // already reset, so this wait only returns on the second completion.
                access.CheckInFileAsync(Info(project, "Missing.txt"));
                Assert.True(callback.Completed.WaitOne(30000));
                Assert.NotEqual(0u, callback.Result);
                ((ICommunicationObject)access).Abort();
            }
        }

        // Permission for an existing file; a missing one among several is refused with its own code.
        [Fact]
        public void ChangeHistoryPermissionGrantsExistingFilesOnly()
        {
            string folder;
            string project = TestEnv.NewProject(out folder);
            TestEnv.Write(Path.Combine(folder, "A.txt"), "a");
            var access = new ChxBKECHGHISTSVRAccess();
            uint[] errors;
            // errors holds one code per FilePath entry in the same order.
            Assert.Equal(0u, access.CheckAccessPermission(Info(project, "A.txt"), out errors));
            // A single missing file makes the overall result non-zero even though A.txt passes.
            Assert.NotEqual(0u, access.CheckAccessPermission(Info(project, "A.txt", "Missing.txt"), out errors));
            Assert.Equal(0u, errors[0]);
            Assert.NotEqual(0u, errors[1]);
        }

        // Each RecordLog appends its record to the history log.
        [Fact]
        public void RecordLogAppendsRecords()
        {
            string folder;
            string project = TestEnv.NewProject(out folder);
            var access = new ChxBKECHGHISTSVRAccess();
            Assert.Equal(0u, access.RecordLog(Info(project, "A.txt")));
            Assert.Equal(0u, access.RecordLog(Info(project, "B.txt")));
            // Each record is OperationId, ProgramId, ProgramName, OperationTarget, StationName and
            // file, taken from Info: 2, 1, Builder, Edit, STN1, then A.txt or B.txt, one line per
            // call in call order.
            Assert.Equal(new[] { "2,1,Builder,Edit,STN1,A.txt", "2,1,Builder,Edit,STN1,B.txt" }, File.ReadAllLines(Path.Combine(folder, "History", "history.log")));
        }

        // The check-in fail marker is created, found and deleted.
        [Fact]
        public void CheckInFailFileIsCreatedFoundAndDeleted()
        {
            string folder;
            string project = TestEnv.NewProject(out folder);
            var access = new ChxBKECHGHISTSVRAccess();
            // A fresh project has no marker yet.
            Assert.False(access.IsExistCheckInFailFile(project));
            Assert.Equal(0u, access.CreateCheckInFailFile(project));
            Assert.True(access.IsExistCheckInFailFile(project));
            Assert.Equal(0u, access.DeleteCheckInFailFile(project));
            Assert.False(access.IsExistCheckInFailFile(project));
        }

        // A second station is refused while the first holds the lock, and gets it after the unlock.
        [Fact]
        public void LockProjectIsHeldByOneStation()
        {
            string folder;
            string project = TestEnv.NewProject(out folder);
            var first = new ChxBKECHGLock();
            var second = new ChxBKECHGLock();
            string holder;
            Assert.Equal(0u, first.LockProject(project, "STN1", 0, 0, out holder));
            // The lock belongs to the project, not to the accessor instance: a second instance is
            // refused and holder names the station that has it.
            Assert.NotEqual(0u, second.LockProject(project, "STN2", 0, 0, out holder));
            Assert.Equal("STN1", holder);
            Assert.Equal(0u, first.Unlock(project));
            // Once the first accessor unlocks, the lock is free for the second station.
            Assert.Equal(0u, second.LockProject(project, "STN2", 0, 0, out holder));
            second.Dispose();
            first.Dispose();
        }

        // The current revision is valid; an older one and a missing project are not.
        [Fact]
        public void IsVersionValidChecksProjectRevision()
        {
            string folder;
            TestEnv.NewProject(out folder);
            var attribute = new ChxCFileProjectAtr();
            TestEnv.Write(Path.Combine(folder, "project.txt"), "[Project]", "Revision,6.10");
            // The revision is expected to compare by version parts, where 6.10 is newer than 6.9;
            // a decimal or plain string comparison would put them the other way round.
            Assert.True(attribute.IsVersionValid(folder));
            TestEnv.Write(Path.Combine(folder, "project.txt"), "[Project]", "Revision,6.9");
            Assert.False(attribute.IsVersionValid(folder));
            // A folder with no project.txt is reported as invalid rather than throwing.
            Assert.False(attribute.IsVersionValid(Path.Combine(folder, "Missing")));
        }

        // An existing file of a station may be accessed; a missing one is refused and logged.
        [Fact]
        public void FDAAccessPermissionGrantsExistingFileOnly()
        {
            string folder;
            string project = TestEnv.NewProject(out folder);
            TestEnv.Write(Path.Combine(folder, "FCS0101", "Drawing.txt"), "x");
            var permission = new ChxBKEFDAAccessPermission();
            Assert.Equal(0u, permission.CheckAccessPermission(1, 1, 0, 0, project, "FCS0101", "Drawing.txt"));
            Assert.NotEqual(0u, permission.CheckAccessPermission(1, 1, 0, 0, project, "FCS0101", "Missing.txt"));
            // The refusal is expected to write the file name to the log that TestEnv.Log returns.
            Assert.Contains("fileName: Missing.txt", TestEnv.Log());
        }

        // The rows of two csv files are saved into the project's CAMSAlm.edf.
        [Fact]
        public void ImportSavesCsvFilesIntoCAMSAlm()
        {
            string folder;
            string project = TestEnv.NewProject(out folder);
            string edf = Path.Combine(folder, "Common", "CAMS_for_HIS", "CAMSAlm.edf");
            // The CAMS_for_HIS folder is created here, so the import writes into a folder that
            // already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(edf));
            string source = Path.Combine(folder, "Import");
            TestEnv.Write(Path.Combine(source, "a.csv"), AlarmHeader, "FIC100,HI,1,High flow");
            TestEnv.Write(Path.Combine(source, "b.csv"), AlarmHeader, "TIC200,LO,2,Low temperature");
            Assert.True(new ChxCAMSAlarmBuilder().Import(project, source).IsSuccessful);
            string[] lines = File.ReadAllLines(edf);
            Assert.Equal(3, lines.Length);
            Assert.Equal(AlarmHeader, lines[0]);
            // Row order is not asserted because the order in which the two csv files are read is
            // not fixed.
            Assert.Contains("FIC100,HI,1,High flow", lines);
            Assert.Contains("TIC200,LO,2,Low temperature", lines);
        }

        // A csv with a wrong header fails with its "Error:" message; an empty project name throws.
        [Fact]
        public void ImportReportsWrongHeaderAndEmptyProject()
        {
            string folder;
            string project = TestEnv.NewProject(out folder);
            Directory.CreateDirectory(Path.Combine(folder, "Common", "CAMS_for_HIS"));
            string source = Path.Combine(folder, "Import");
            // The header "Tag,Level" does not match AlarmHeader, so the file is rejected.
            TestEnv.Write(Path.Combine(source, "bad.csv"), "Tag,Level", "FIC100,HI");
            var builder = new ChxCAMSAlarmBuilder();
            CAMSAlarmsImportResult result = builder.Import(project, source);
            Assert.False(result.IsSuccessful);
            Assert.StartsWith("Error:", result.ErrorMessage);
            // An empty, not null, project name is still expected to raise ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => builder.Import(string.Empty, source));
        }

        // The special instruments and their statuses come from the CAMS data file of the program folder.
        [Fact]
        public void GetSpecialAlarmStatusesReadsInstruments()
        {
            // Each row gives a name, a pattern flag and statuses separated by semicolons, so
            // "PVI-DV,true,HH;LL" becomes PVI-DV, true and [HH, LL]; the file sits in the shared
            // program folder, not in a project.
            TestEnv.Write(Path.Combine(TestEnv.ProgramFolder, "CAMSSpecialInst.txt"), "[SpecialInst]", "PVI-DV,true,HH;LL", "MLD-SW,false,ANS+");
            var statuses = new ChxCAMSSpecialInstInfoAccessorProxy().GetSpecialAlarmStatuses();
            Assert.Equal(2, statuses.Count);
            Assert.Equal("PVI-DV", statuses[0].InstName);
            Assert.True(statuses[0].IsPatternChecked);
            Assert.Equal(new[] { "HH", "LL" }, statuses[0].Statuses);
            Assert.Equal("MLD-SW", statuses[1].InstName);
            Assert.False(statuses[1].IsPatternChecked);
            Assert.Equal(new[] { "ANS+" }, statuses[1].Statuses);
        }

        /// <summary>
        /// Every request comes from station STN1 and program Builder (id 1), with operation 2 on
        /// Edit; files are relative to the project folder and keep their given order.
        /// </summary>
        private static AccessInformation Info(string project, params string[] files)
        {
            return new AccessInformation { ProjectName = project, StationName = "STN1", ProgramName = "Builder", ProgramId = 1, OperationId = 2, OperationTarget = "Edit", FilePath = files };
        }

        /// <summary>
        /// Receives the result of a check-in.
        /// </summary>
        [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
        public sealed class CheckInCallback : IChxBKECHGHISTSVRAccessCallback
        {
            /// <summary>
            /// Each Set releases exactly one waiting WaitOne and then resets, which lets the two
            /// check-ins in one test be told apart.
            /// </summary>
            public readonly AutoResetEvent Completed = new AutoResetEvent(false);

            /// <summary>
            /// Written on the callback thread before Set, and read only after WaitOne returns.
            /// </summary>
            public uint Result;

            public void CheckInCompleted(uint result)
            {
                this.Result = result;
                this.Completed.Set();
            }
        }
    }
}
