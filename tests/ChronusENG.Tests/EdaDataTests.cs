/*
 * Tests the engineering-data proxies against files built on disk: binary EDT files holding alarm,
 * user and status label tables, and text files split into bracketed sections for reference lists,
 * alarm groups, FCS databases and plant classes. Each test makes its own project folder through
 * TestEnv, so only the shared log read by TestEnv.Log ties the tests together. WriteEdt lays out
 * an EDT file from (name, record count, bytes) items; User, Status and Text write the fixed-width
 * records, and Bytes collects them into arrays. A Result of 0 means success, and each failure is
 * checked against its exact code and, where shown, its log line.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.CAMSADPTWrapper;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeeda;
using Xunit;

namespace ChronusENG.Tests
{
    public class EdaDataTests
    {
        // Alarm table, users and status label tables of an EDT file (layout in DESIGN.md and the stand-in structs).
        [Fact]
        public void EdfFileGivesAlarmTableUsersAndStatusLabels()
        {
            // Only the path is made here; the file itself does not exist until WriteEdt creates
            // it.
            string path = NewFolderFile("data.edf");
            // 16 alarm processes of 26 units of 5 bytes each make 2080 bytes: Color is the process
            // index (i / 130), Priority the unit index (i / 5 % 26), DefColor 7 and both Reserved
            // bytes 9. For process 15, unit 25, i = 15 * 130 + 25 * 5 = 2075, which gives Color
            // 2075 / 130 = 15, and i = 2076 gives Priority 415 % 26 = 25.
            byte[] alarms = Enumerable.Range(0, 16 * 26 * 5).Select(i => (byte)(i % 5 == 0 ? i / 130 : i % 5 == 1 ? i / 5 % 26 : i % 5 == 2 ? 7 : 9)).ToArray();
            // Two 51-byte user records make 102 bytes, and with a count of 2 WriteEdt stores a
            // record size of 102 / 2 = 51.
            byte[] users = Bytes(w => { User(w, "alice", 1); User(w, "bob", 2); });
            // Each status id becomes its own item with a count of 1 and one 76-byte table, so the
            // label lists can be checked for which ids they pick.
            string[] stsItems = { "DTST", "BLMD", "BLST", "ALST", "ALFL", "ALOF", "ALDT" };
            // Data is laid out in this array's order, so APT comes right after the 9 * 20 byte
            // directory, at offset 4 + 180 = 184, USIF at 184 + 2080 = 2264, and each status table
            // follows at 76-byte steps.
            WriteEdt(path, new[] { Tuple.Create("APT", 1, alarms), Tuple.Create("USIF", 2, users) }
                .Concat(stsItems.Select(id => Tuple.Create(id, 1, Bytes(w => Status(w, id))))).ToArray());
            var accessor = new ChxBKEDataAccessor();

            var alarm = accessor.GetAlarmProcList(path);
            Assert.Equal(0u, alarm.Result);
            // Process 15, unit 25 is the last unit of the last process, so a wrong record size or
            // offset would show up here first.
            var unit = alarm.AlarmProcTbl.ArrayProc[15].AlmBaseUnit[25];
            Assert.Equal(new byte[] { 15, 25, 7, 9, 9 }, new[] { unit.Color, unit.Priority, unit.DefColor, unit.Reserved[0], unit.Reserved[1] });
            // A second unit, process 3 unit 4, checks that Color follows the process index and not
            // the byte position.
            Assert.Equal(3, alarm.AlarmProcTbl.ArrayProc[3].AlmBaseUnit[4].Color);

            var userList = accessor.GetOdtUserInfList(path);
            Assert.Equal(0u, userList.Result);
            // Users come back in the order in which they were written.
            Assert.Equal(new[] { "alice", "bob" }, userList.OdtUserInfList.Select(u => u.LoginName));
            var bob = userList.OdtUserInfList[1];
            // User builds the initials from the first two letters of the login name, upper-cased.
            Assert.Equal("BO", bob.Initials);
            // For n = 2, User writes LogoutTime 1000 * 2, password "pw2", LogoutMode and UserNo 2,
            // UserGrpNo 10 * 2, UserOK 1 and ResetPassword 0.
            Assert.Equal(new object[] { 2000u, "pw2", (byte)2, (ushort)2, (ushort)20, (byte)1, (byte)0 },
                new object[] { bob.LogoutTime, bob.UserOutPasswd, bob.LogoutMode, bob.UserNo, bob.UserGrpNo, bob.UserOK, bob.ResetPassword });
            Assert.Equal(new byte[] { 2, 3 }, bob.AccessID);
            Assert.Equal(new byte[] { 4, 5 }, bob.Aux3E);

            var sys = accessor.GetSysStsLabelList(path);
            Assert.Equal(0u, sys.Result);
            // The system list is expected to hold all seven tables, in file order.
            Assert.Equal(stsItems, sys.StatusList.Select(t => t.StsTblName));
            // The block list is expected to pick BLST alone, as the alarm list is expected to pick
            // ALST alone.
            var blk = accessor.GetBlkStsLabelList(path).StatusList.Single();
            // Status sets Digit to the id length and Table to twice that, so "BLST" gives 4 and 8.
            Assert.Equal(new object[] { "BLST", (byte)4, (byte)8 }, new object[] { blk.StsTblName, blk.Digit, blk.Table });
            Assert.Equal(new byte[] { 1, 2 }, blk.Dummy);
            Assert.Equal(Enumerable.Range(0, 8).Select(i => "BLST" + i), blk.StsStringList);
            Assert.Equal("ALST", accessor.GetAlmStsLabelList(path).StatusList.Single().StsTblName);
        }

        // EDT file errors: an item missing from the file gives 0x20000104, a missing file the Open code.
        [Fact]
        public void EdfFileErrorsGiveTheirCodes()
        {
            string path = NewFolderFile("empty.edf");
            // With no items the file is just a 4-byte count of 0, so every table lookup misses.
            WriteEdt(path);
            var accessor = new ChxBKEDataAccessor();
            Assert.Equal(0x20000104u, accessor.GetAlarmProcList(path).Result);
            Assert.Equal(0x20000104u, accessor.GetOdtUserInfList(path).Result);
            Assert.Equal(0x20000104u, accessor.GetAlmStsLabelList(path).Result);
            // The ".none" suffix names a file that does not exist, which fails at open rather than
            // at item lookup.
            Assert.Equal(0x20000101u, accessor.GetAlarmProcList(path + ".none").Result);
            Assert.Equal(0x20000101u, accessor.GetSysStsLabelList(path + ".none").Result);
        }

        // FCS reference lists.
        [Fact]
        public void RefComGivesUnitsLabelsAndUserGroups()
        {
            // In the second switch label line all four labels are set, while the first leaves
            // labels 3 and 4 empty.
            string path = TestEnv.Write(NewFolderFile("ref.txt"), "[EngUnit]", "1,kg", "2,m3/h", "[SwitchLabel]", "1,ON,OFF,,", "2,OPEN,CLOSE,MID,ERR",
                "[UserGroup]", "1,Operators", "2,Engineers");
            var proxy = new ChxBKEEdaRefComProxy();

            var units = proxy.GetEngUnitList(path, false, true);
            Assert.Equal(0u, units.Result);
            Assert.Equal(new[] { "1 kg", "2 m3/h" }, units.EngUnitList.Select(u => u.UnitId + " " + u.Unit));
            var labels = proxy.GetSwitchLabelList(path, false, true);
            // The empty Label3 and Label4 of entry 1 come back as empty strings, so joining with
            // spaces ends in two spaces: "1 ON OFF  ".
            Assert.Equal(new[] { "1 ON OFF  ", "2 OPEN CLOSE MID ERR" }, labels.LabelList.Select(l => string.Join(" ", l.LabelId, l.Label1, l.Label2, l.Label3, l.Label4)));
            var groups = proxy.GetUserGroupTblList(path, false, true);
            Assert.Equal(new[] { "1 Operators", "2 Engineers" }, groups.UserGroupList.Select(g => g.UserGroupID + " " + g.UserGroupName));
        }

        // Projects are ref-counted; their paths come from the registered folder; the program folder answers without a project.
        [Fact]
        public void FilePathsComeFromTheProjectWhileItIsInitialised()
        {
            string folder;
            string project = TestEnv.NewProject(out folder);
            var proxy = new ChxBKEFilePathProxy();
            // The project is initialised twice here, and the paths below are expected while at
            // least one initialisation is still held.
            Assert.Equal(0u, proxy.InitProject(project));
            Assert.Equal(0u, proxy.InitProject(project));

            Assert.Equal(Path.Combine(folder, "Common", "A.edf"), proxy.GetSystemCommPath(project, "A.edf").Path);
            // A null file name gives the Common folder itself.
            Assert.Equal(Path.Combine(folder, "Common"), proxy.GetSystemCommPath(project, null).Path);
            Assert.Equal(Path.Combine(folder, "Etc", "B"), proxy.GetSystemEtcPath(project, "B").Path);
            Assert.Equal(Path.Combine(folder, "Common", "SYALMTBL"), proxy.GetSystemAlmTblEDFPath(project).Path);
            Assert.Equal(Path.Combine(folder, "Common", "BlkStsLabel.edf"), proxy.GetSystemBlkStsLabelEDFPath(project).Path);
            // These two calls take no project and answer from TestEnv.ProgramFolder.
            Assert.Equal(TestEnv.ProgramFolder, proxy.GetEngTopPath().Path);
            Assert.Equal(Path.Combine(TestEnv.ProgramFolder, "Common", "C"), proxy.GetNonProjectSystemCommPath("C").Path);

            // After one of the two UnInitProject calls the project still answers with paths.
            proxy.UnInitProject(project);
            Assert.Equal(Path.Combine(folder, "Common", "UserSecurity.edf"), proxy.GetSystemUserSeclPath(project).Path);
            // The second UnInitProject releases the last hold, so the project path is then null.
            proxy.UnInitProject(project);
            Assert.Null(proxy.GetSystemPjtReferencePath(project));
        }

        // Alarm group names from CAMSAlmgrp.edf; a header-only file gives an empty list.
        [Fact]
        public void AlarmGroupNamesComeFromCamsFile()
        {
            string folder;
            string project = TestEnv.NewProject(out folder);
            // The first line is a header and is not returned as a group name.
            string path = TestEnv.Write(Path.Combine(folder, "Common", "CAMS_for_HIS", "CAMSAlmgrp.edf"), "No,AlarmGroupName", "1,Boiler", "2,Turbine");
            var proxy = new ChxCAMSUserDefineInfoAccessorProxy();

            var names = proxy.GetAlarmGroupNames(project);
            Assert.Equal(0u, names.Result);
            Assert.Equal(new[] { "Boiler", "Turbine" }, names.AlarmGroupNames);

            // With only the header left, the call still succeeds and gives an empty list rather
            // than a failure code.
            TestEnv.Write(path, "No,AlarmGroupName");
            names = proxy.GetAlarmGroupNames(project);
            Assert.Equal(0u, names.Result);
            Assert.Empty(names.AlarmGroupNames);
        }

        // The FCS database's generation time is its file's time, through both Open forms.
        [Fact]
        public void FcsDatabaseGivesFileTimeAsGenerationTime()
        {
            string folder;
            string project = TestEnv.NewProject(out folder);
            string path = TestEnv.Write(Path.Combine(folder, "FCS0101", "station.txt"), "[Station]");
            // The time has an 890 ms part, so both the seconds and the millisecond fields of the
            // result are checked.
            var time = new DateTime(2021, 3, 4, 5, 6, 7, 890, DateTimeKind.Utc);
            File.SetLastWriteTimeUtc(path, time);

            foreach (bool byStation in new[] { true, false })
            {
                // A new proxy is used for each Open form and closed at the end of each pass.
                var proxy = new ChxCBKEEdaFcsDatabase();
                Assert.Equal(0u, byStation ? proxy.Open(project, "FCS0101") : proxy.Open(path));
                var generation = proxy.GetGenerationTime();
                Assert.Equal(0u, generation.Result);
                // The time is UTC, so DateTimeOffset gets a zero offset; ToUnixTimeSeconds drops
                // the 890 ms, which comes back separately in U16MSec.
                Assert.Equal((uint)new DateTimeOffset(time).ToUnixTimeSeconds(), generation.U32Sec);
                Assert.Equal((ushort)890, generation.U16MSec);
                proxy.Close();
            }
        }

        // Plant hierarchy of the project.
        [Fact]
        public void PlantClassListComesFromProject()
        {
            string folder;
            string project = TestEnv.NewProject(out folder);
            // Each plant line gives, in order, PlantName, PlantNo, ParentNo, PlantType, ObsOK,
            // MsgOK, OpeOK, AckOK and SysOK; AREA2's ParentNo 1 is PLANT1's PlantNo.
            TestEnv.Write(Path.Combine(folder, "project.txt"), "[PlantClass]", "PLANT1,1,0,1,1,1,1,1,0", "AREA2,2,1,2,1,0,1,0,1");

            var result = new ChxBKEEdaPlantClass().CustomList(project, 0);
            Assert.Equal(0u, result.Result);
            Assert.Equal(new[] { "PLANT1 1 0 1 1 1 1 1 0", "AREA2 2 1 2 1 0 1 0 1" }, result.CustomPlantList.Select(p =>
                string.Join(" ", p.PlantName, p.PlantNo, p.ParentNo, p.PlantType, p.ObsOK, p.MsgOK, p.OpeOK, p.AckOK, p.SysOK)));
        }

        // FCS reference, file path, FCS database and plant class errors: missing file, unregistered project, database not opened.
        [Fact]
        public void MissingOrUnregisteredGiveTheirCodes()
        {
            string missing = NewFolderFile("none.txt");
            Assert.Equal(0x20000301u, new ChxBKEEdaRefComProxy().GetEngUnitList(missing, false, true).Result);
            // The failure is also written to the log with the call name, the parameter and the
            // code as eight hex digits.
            Assert.Contains("accessor.DbOpen; Param: " + missing + "; Error: 0x20000301", TestEnv.Log());

            Assert.Equal(0x20000201u, new ChxBKEFilePathProxy().InitProject("PJTUNREGISTERED"));
            // 536871191 is 0x20000117 in decimal, and it is returned here because
            // GetGenerationTime is called before any Open.
            Assert.Equal(536871191u, new ChxCBKEEdaFcsDatabase().GetGenerationTime().Result);
            var plants = new ChxBKEEdaPlantClass().CustomList("PJTUNREGISTERED", 0);
            Assert.Equal(0x20000401u, plants.Result);
            // On failure the plant list is empty, not null.
            Assert.Empty(plants.CustomPlantList);
        }

        /// <summary>
        /// The project name is not kept; only the fresh folder is used to place a file name in it,
        /// and the file is not created.
        /// </summary>
        private static string NewFolderFile(string name)
        {
            string folder;
            TestEnv.NewProject(out folder);
            return Path.Combine(folder, name);
        }

        /// <summary>
        /// Directory layout: a uint item count, then 20 bytes per item (an 8-byte NUL-padded name,
        /// a uint record count, a uint data offset and a uint record size), then the data of all
        /// items in the same order.
        /// </summary>
        private static void WriteEdt(string path, params Tuple<string, int, byte[]>[] items)
        {
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write((uint)items.Length);
                // The data starts right after the 4-byte count and the 20-byte entries, so with 2
                // items the first offset is 44.
                uint offset = (uint)(4 + 20 * items.Length);
                foreach (var item in items)
                {
                    Text(w, item.Item1, 8);
                    w.Write((uint)item.Item2);
                    w.Write(offset);
                    // The record size is the total length divided by the count, so each item's
                    // bytes are assumed to be count equal records.
                    w.Write((uint)(item.Item3.Length / item.Item2));
                    offset += (uint)item.Item3.Length;
                }

                // The data is written in the same order as the entries, which is what makes the
                // offsets added up above correct.
                foreach (var item in items)
                {
                    w.Write(item.Item3);
                }
            }
        }

        // User record (51 bytes): LoginName[16], Initials[4], LogoutTime, AccessID[2], UserOutPasswd[16], LogoutMode, UserNo, UserGrpNo, UserOK, ResetPassword, Aux3E[2].
        private static void User(BinaryWriter w, string name, int n)
        {
            Text(w, name, 16);
            // The name must be at least two characters long for Substring(0, 2).
            Text(w, name.Substring(0, 2).ToUpperInvariant(), 4);
            // For user n, the fields come from n alone (LogoutTime 1000 * n, AccessID n and n + 1,
            // password "pw" + n, UserGrpNo 10 * n, Aux3E n + 2 and n + 3), so each one can be
            // checked for its own value.
            w.Write((uint)(1000 * n));
            w.Write(new byte[] { (byte)n, (byte)(n + 1) });
            Text(w, "pw" + n, 16);
            w.Write((byte)n);
            w.Write((ushort)n);
            w.Write((ushort)(10 * n));
            w.Write((byte)1);
            w.Write((byte)0);
            w.Write(new byte[] { (byte)(n + 2), (byte)(n + 3) });
        }

        // Status label table (76 bytes): StsTblName[8], Digit, Table, Dummy[2], StsString[8][8].
        private static void Status(BinaryWriter w, string id)
        {
            Text(w, id, 8);
            // These are the Digit, Table and two Dummy bytes; Digit is the id length and Table
            // twice that.
            w.Write(new byte[] { (byte)id.Length, (byte)(2 * id.Length), 1, 2 });
            for (int i = 0; i < 8; i++)
            {
                // The eight 8-byte strings are the id followed by 0 to 7, which fits in 8 bytes
                // only for ids of up to 7 characters.
                Text(w, id + i, 8);
            }
        }

        /// <summary>
        /// Disposing the writer closes the MemoryStream, and ToArray still works on a closed
        /// MemoryStream, so the bytes are read after the using block.
        /// </summary>
        private static byte[] Bytes(Action<BinaryWriter> write)
        {
            var stream = new MemoryStream();
            using (var w = new BinaryWriter(stream))
            {
                write(w);
            }

            return stream.ToArray();
        }

        private static void Text(BinaryWriter w, string text, int size)
        {
            // The text is NUL-padded up to size; a longer text would be written in full and move
            // every later field, so callers keep each text within its size.
            w.Write(Encoding.ASCII.GetBytes(text.PadRight(size, '\0')));
        }
    }
}
