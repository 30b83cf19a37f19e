/*
 * Covers the drawing-data proxies: typical files, tag comments from a station file, block info
 * parsed from sectioned text, the drawing schema XML, drawing assignment and EDF generation. Each
 * test writes its input into its own temp folder from NewFolder or a project from
 * TestEnv.NewProject, so tests share no files. Typical and Schema build the fixed inputs several
 * tests reuse. The last test drives the same objects through bad input to check the error codes
 * and that later calls still answer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.BKEEdtCtlDrw;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.BKEEdtCtlDrw;
using Xunit;

namespace ChronusENG.Tests
{
    public class DrawingDataTests
    {
        // A typical is written, read back whole and listed.
        [Fact]
        public void TypicalFileIsWrittenReadBackAndListed()
        {
            string root = NewFolder();
            string folder = Path.Combine(root, "TYP1");
            var accessor = new ChxBKETypicalFileAccessor();

            Assert.Equal(0u, accessor.WriteTypFile(folder, Typical("TYP1", "FIC100")));
            // The typical folder is passed as both arguments, so the file is read from the folder
            // it was written to.
            ReadTypFileResult read = accessor.ReadTypFile(folder, folder);

            Assert.Equal(0u, read.Result);
            Assert.Equal("TYP1", read.TypicalData.TypName);
            // 7 is the SerialNo that Typical sets, so the header survives the round trip.
            Assert.Equal(7, read.TypicalData.SerialNo);
            ChxBKEFuncInfo info = Assert.Single(read.TypicalData.FuncInfoAry);
            Assert.Equal("FIC100", info.TagName);
            ChxBKEFuncData data = Assert.Single(info.FuncDataAry);
            Assert.Equal("SH", data.Id);
            Assert.Equal(new[] { "AUT", "MAN" }, data.CmbDataArray);
            // ReadTYPS lists the typicals under root; only TYP1 was written, so the list is just
            // "TYP1".
            Assert.Equal("TYP1", accessor.ReadTYPS(root).Typs);
        }

        // Form 1 fills the comments of a typical file, form 3 those of the given function data; an unknown tag gives false.
        [Fact]
        public void TagCommentsAreFilledFromTheStation()
        {
            string project = TestEnv.NewProject(out string projectFolder);
            // Station rows are tag,comment; comments are looked up by tag in the FCS0101 station
            // file.
            TestEnv.Write(Path.Combine(projectFolder, "FCS0101", "station.txt"), "[TagComment]", "FIC100,Feed flow", "TIC200,Reactor temp");
            string folder = Path.Combine(projectFolder, "TYP1");
            new ChxBKETypicalFileAccessor().WriteTypFile(folder, Typical("TYP1", "FIC100"));
            var mfb = new ChxBKEMfbEpa();

            // The range path points at Typ.rge in the folder just written, so WriteTypFile is
            // relied on to create that file.
            Assert.True(mfb.GetTagComment(project, "FCS0101", Path.Combine(folder, "Typ.rge"), folder, out ChxBKETypicalData typical, false));
            Assert.Equal("Feed flow", typical.FuncInfoAry[0].FuncDataAry[0].TypComment);

            var info = new ChxBKEFuncInfo { TagName = "TIC200" };
            var data = new ChxBKEFuncData { Id = "SH" };
            // Form 3 takes the tag from info and fills the comment into data through the ref.
            Assert.True(mfb.GetTagComment(project, "FCS0101", ref info, ref data, false));
            Assert.Equal("Reactor temp", data.TypComment);

            var unknown = new ChxBKEFuncInfo { TagName = "XX999" };
            // data is reused from the call above; XX999 has no station row, so the call answers
            // false.
            Assert.False(mfb.GetTagComment(project, "FCS0101", ref unknown, ref data, false));
        }

        // Two blocks come back with their items, column data and GCNC links.
        [Fact]
        public void BlockInfoListIsParsedFromSourceData()
        {
            // Sections are joined with "\n". Item fields run tag, id, RecNo, Data, title, flag,
            // ChildFlg. Column fields give Title fifth, CheckFncParam eleventh and TitleIDAry
            // last, split on ";". GCNC ends with DestBlkKind and DestChkNo.
            List<ChxBKEMfbBlockInfo> blocks = new ChxBlockInfoAccessor().CreateBlockInfoList(string.Join("\n",
                "[Block]", "FIC100,PID,1,SRC1,PID", "FI101,PVI,2,SRC1,PVI",
                "[Item]", "FIC100,SH,3,100.0,High limit,true,false", "FI101,SL,4,0.0,Low limit,false,true",
                "[Column]", "FIC100,SH,SH,1,Scale high,2,0,9999,8,5,REAL,0,A;B,10;11",
                "[GCNC]", "FIC100,5,PVI,2"));

            // Blocks keep their source order.
            Assert.Equal(new[] { "FIC100", "FI101" }, blocks.Select(b => b.TagName));
            Assert.Equal("PID", blocks[0].BlockType);
            ChxBKEMfbItemInf item = blocks[0].DetailDataMap["SH"];
            Assert.Equal(3, item.RecNo);
            Assert.Equal("100.0", item.Data);
            Assert.Equal("Scale high", item.ColData.Title);
            Assert.Equal("REAL", item.ColData.CheckFncParam);
            Assert.Equal(new[] { 10, 11 }, item.ColData.TitleIDAry);
            // FI101's item ends in true, so its ChildFlg is true, while FIC100's ends in false.
            Assert.True(blocks[1].DetailDataMap["SL"].ChildFlg);
            ChxBKEMfbGCNCInfo link = Assert.Single(blocks[0].GCNCInfAry);
            Assert.Equal("PVI", link.DestBlkKind);
            Assert.Equal(2, link.DestChkNo);
            // FI101 has no GCNC row, so its list is empty rather than null.
            Assert.Empty(blocks[1].GCNCInfAry);
        }

        // An entry with column and limit data comes back whole.
        [Fact]
        public void InstDataOfTheDrawingSchemaComesBackWhole()
        {
            string folder = Schema();
            var accessor = new ChxCBKEDrawingSchemaAccessor();
            accessor.Initialize(folder);

            // The entry is found by its Id FB and SubId 1 from the schema XML.
            ReadInstDataResult read = accessor.ReadInstData("FB", "1", "PVI");

            Assert.Equal(0u, read.Result);
            Assert.Equal("DEF", read.InstData.DefaultInf);
            Assert.Equal(new[] { "PID", "PVI" }, read.InstData.InstAry);
            ChxCBKEColData column = Assert.Single(read.InstData.ColDataPtrAry);
            Assert.Equal("SH", column.DataID);
            // The XML element is spelled CheckFncParm, yet the value is expected in CheckFncParam.
            Assert.Equal("HI", column.CheckFncParam);
            Assert.Equal(new[] { "A", "B" }, column.ComboItem);
            Assert.Equal(new[] { 3 }, column.TitleIDAry);
            Assert.Equal(new[] { "SH", "SL" }, read.InstData.LimitData.IDArray);
            // The escaped &lt; in the XML reads back as "<".
            Assert.Equal("SL<SH", Assert.Single(read.InstData.LimitData.LimitItemPtrAry).SetParam);
        }

        // Two drawings are assigned; an unknown one fails, named by the last error and the assign result.
        [Fact]
        public void DrawingsAreAssignedToTheFcs()
        {
            string project = TestEnv.NewProject(out string projectFolder);
            // Station rows pair a drawing with its APM; Write returns the file path, which is kept
            // to check the assignment.
            string station = TestEnv.Write(Path.Combine(projectFolder, "FCS0101", "station.txt"), "[Drawing]", "DR0001,APM01", "DR0002,APM02");
            var proxy = new ChxBKEEdtCtlDrwAccessorProxy();

            // Drawings pair with the APP ids by position, and ApmComMsg joins the APMs of the
            // assigned drawings with commas.
            AssignDetail auto = proxy.AutoAssign(project, "G", "FCS0101", "", new List<string> { "DR0001", "DR0002" }, new List<string> { "APP1", "APP2" });
            Assert.True(auto.Result);
            Assert.Equal("APM01,APM02", auto.ApmComMsg);
            Assert.Contains("DR0002,APP2", File.ReadAllLines(station));

            // The manual form takes "drawing,app" strings; DR0009 has no station row, so it fails,
            // and both GetLastError and GetAssignResult describe that pair.
            Assert.False(proxy.ManaualAssign(project, "G", "FCS0101", "", new List<string> { "DR0009,APP9" }).Result);
            Assert.Contains("DR0009", proxy.GetLastError());
            AssignResult result = proxy.GetAssignResult();
            Assert.Equal("DR0009", result.DrawingNum);
            Assert.Equal("APP9", result.ApmGUID);
        }

        // The EDF file is made from a module file.
        [Fact]
        public void EdfFileIsMadeFromAModuleFile()
        {
            string folder = NewFolder();
            string module = TestEnv.Write(Path.Combine(folder, "MOD1.dsm"), "[DRWLST]", "DR0001", "DR0002");

            Assert.True(new ChxBKEEdtCtlDrwAccessorProxy().MakeEdfFile(module, Path.Combine(folder, "out"), "MOD1", folder));

            byte[] edf = File.ReadAllBytes(Path.Combine(folder, "out", "MOD1.edf"));
            // The raw fields are little-endian: 1 at offset 0, 2 at offset 12 (matching the two
            // listed drawings), and both six-character names packed back to back from offset 24.
            Assert.Equal(1u, BitConverter.ToUInt32(edf, 0));
            Assert.Equal(2u, BitConverter.ToUInt32(edf, 12));
            Assert.Equal("DR0001DR0002", System.Text.Encoding.ASCII.GetString(edf, 24, 12));
        }

        // Typical file, block info, drawing schema and EDF file error paths: bad input answers its code or throws to the caller, and the next call still answers.
        [Fact]
        public void ErrorPathsGiveTheirCodes()
        {
            string folder = NewFolder();
            var typicals = new ChxBKETypicalFileAccessor();
            // An empty path throws instead of returning a code.
            Assert.Throws<ArgumentException>(() => typicals.WriteTypFile("", Typical("TYP1", "FIC100")));
            Assert.NotEqual(0u, typicals.ReadTypFile(Path.Combine(folder, "TYP9"), folder).Result);
            Assert.Throws<ArgumentNullException>(() => typicals.ReadTypFile(null, folder));
            TestEnv.Write(Path.Combine(folder, "TYP8", "Typ.rge"), "not a typical");
            // A Typ.rge that is not a typical answers 1.
            Assert.Equal(1u, typicals.ReadTypFile(Path.Combine(folder, "TYP8"), folder).Result);
            // Here the target is an existing file, not a folder, so the write answers 1.
            Assert.Equal(1u, typicals.WriteTypFile(Path.Combine(folder, "TYP8", "Typ.rge"), Typical("TYP1", "FIC100")));
            // A valid write still succeeds after the failures above.
            Assert.Equal(0u, typicals.WriteTypFile(Path.Combine(folder, "TYP1"), Typical("TYP1", "FIC100")));

            var blockInfo = new ChxBlockInfoAccessor();
            Assert.Null(blockInfo.CreateBlockInfoList("[Block]\nFIC100,PID,one,SRC1,PID"));
            // 99999999999 exceeds the int range, and like the non-numeric field it gives null
            // rather than an exception.
            Assert.Null(blockInfo.CreateBlockInfoList("[Block]\nFIC100,PID,99999999999,SRC1,PID"));
            Assert.Single(blockInfo.CreateBlockInfoList("[Block]\nFIC100,PID,1,SRC1,PID"));

            // One instance, as the host keeps it: a new Initialize drops the schema read before.
            var schema = new ChxCBKEDrawingSchemaAccessor();
            // Before any Initialize there is no schema, so the read answers 1.
            Assert.Equal(1u, schema.ReadInstData("FB", "1", "PVI").Result);
            string notSchema = NewFolder();
            TestEnv.Write(Path.Combine(notSchema, "DrawSrcSchema.xml"), "<Drawing/>");
            // XML without the expected root leaves no usable schema.
            schema.Initialize(notSchema);
            Assert.Equal(1u, schema.ReadInstData("FB", "1", "PVI").Result);
            schema.Initialize(Schema());
            Assert.NotEqual(0u, schema.ReadInstData("XX", "1", "PVI").Result);
            // A missing folder drops the schema read before, so the next read answers 1 again.
            schema.Initialize(Path.Combine(folder, "none"));
            Assert.Equal(1u, schema.ReadInstData("FB", "1", "PVI").Result);

            var drawings = new ChxBKEEdtCtlDrwAccessorProxy();
            Assert.False(drawings.MakeEdfFile(Path.Combine(folder, "MOD9.dsm"), folder, "MOD9", folder));
            // The error names the missing module file.
            Assert.Contains("MOD9.dsm", drawings.GetLastError());
        }

        /// <summary>
        /// Builds one function FIC100 with one data item SH that has two combo values; TypName and
        /// SerialNo 7 are checked on readback.
        /// </summary>
        private static ChxBKETypicalData Typical(string name, string tag)
        {
            var data = new ChxBKEFuncData { Id = "SH", Title = "Scale high", MaxLen = 8 };
            data.CmbDataArray.AddRange(new[] { "AUT", "MAN" });
            var info = new ChxBKEFuncInfo { TagName = tag, BlockKind = "PID", ChkNo = 1 };
            info.FuncDataAry.Add(data);
            var typical = new ChxBKETypicalData { TypName = name, SerialNo = 7 };
            typical.FuncInfoAry.Add(info);
            return typical;
        }

        private static string Schema()
        {
            string folder = NewFolder();
            TestEnv.Write(Path.Combine(folder, "DrawSrcSchema.xml"),
                "<DrawSrcSchema><Entry Id=\"FB\" SubId=\"1\"><DefaultInf>DEF</DefaultInf><InstAry><string>PID</string><string>PVI</string></InstAry>",
                "<ColDataPtrAry><ChxCBKEColData><CheckFncParm>HI</CheckFncParm><ComboItem><string>A</string><string>B</string></ComboItem>",
                "<DataID>SH</DataID><TitleIDAry><int>3</int></TitleIDAry></ChxCBKEColData></ColDataPtrAry>",
                "<LimitData><IDArray><string>SH</string><string>SL</string></IDArray>",
                "<LimitItemPtrAry><ChxCBKELimitItem><SetParam>SL&lt;SH</SetParam></ChxCBKELimitItem></LimitItemPtrAry></LimitData></Entry></DrawSrcSchema>");
            return folder;
        }

        private static string NewFolder()
        {
            // The "N" format gives 32 hex digits without dashes, so each call gets a new folder
            // under the system temp path.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "chronus-tests", Guid.NewGuid().ToString("N"))).FullName;
        }
    }
}
