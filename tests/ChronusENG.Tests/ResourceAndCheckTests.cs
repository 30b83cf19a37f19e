/*
 * Tests UGS project resource access and the entry value checks through their proxy classes.
 * Resource tests write a project.txt into a fresh folder with UgsProject and pass the folder path:
 * ChxProjectAccessor.Open gives a key string, which ReadLines, ChxLineAccessor and
 * ChxConstantTypeAccessor then take, until Close makes the key give null.
 * ChxCustomControllerInfoAccessor takes the folder directly. Failures give null or an empty
 * string, and the missing path or key is written to the log.
 */
using System.IO;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.UGS.ENG.ResourceAccess;
using Xunit;

namespace ChronusENG.Tests
{
    /// <summary>
    /// UGS project resources and entry value checks, through the proxy classes.
    /// </summary>
    public class ResourceAndCheckTests
    {
        /// <summary>
        /// Makes a UGS project folder holding project.txt with the lines; gives the folder.
        /// </summary>
        private static string UgsProject(params string[] lines)
        {
            // Returns the folder path, unlike the station helper in the FCS tests, since these
            // accessors open by folder.
            TestEnv.NewProject(out string folder);
            TestEnv.Write(Path.Combine(folder, "project.txt"), lines);
            return folder;
        }

        [Fact]
        public void J23_ProjectLinesAndControllers()
        {
            string folder = UgsProject(
                "[Line]", "1,10,192.168.1.1,192.168.1.2,COM1,COM2", "2,20,192.168.2.1,,COM3,",
                "[Controller]", "1,CTL1,3,Boiler", "2,CTL2,4,Pump", "1,CTL3,5,Valve");
            var project = new ChxProjectAccessor();
            // A non-empty key means the open succeeded; a missing folder gives an empty string
            // instead.
            string key = project.Open(folder, true);
            Assert.NotEmpty(key);

            var lines = project.ReadLines(key);
            Assert.Equal(2, lines.Count);
            Assert.Equal(1, lines[0].ID);
            Assert.Equal(10, lines[0].LineType);
            Assert.Equal("192.168.1.2", lines[0].Line2TCPAddress);
            Assert.Equal("COM3", lines[1].Line1SerialDevice);

            // Only controllers with line ID 1 come back, in file order: CTL1, then CTL3, skipping
            // CTL2.
            var controllers = new ChxLineAccessor().ReadControllers(lines[0], key);
            Assert.Equal(new[] { "CTL1", "CTL3" }, controllers.ConvertAll(c => c.Name));
            Assert.Equal(5, controllers[1].ControllerType);
            Assert.Equal("Valve", controllers[1].Description);

            project.Close(key);
            // After Close, the same key gives null instead of the old lines.
            Assert.Null(project.ReadLines(key));
            Assert.Equal(string.Empty, project.Open(Path.Combine(folder, "missing"), true));
        }

        [Fact]
        public void J24_ControllerTypeConstants()
        {
            string folder = UgsProject("[ControllerType]", "1,FCS", "7,PLC");
            var project = new ChxProjectAccessor();
            string key = project.Open(folder, true);
            var constants = new ChxConstantTypeAccessor();

            // The result is looked up by type number: types[7] is "PLC", which is not the second
            // index.
            var types = constants.ReadControllerTypeConstants(key);
            Assert.Equal(2, types.Count);
            Assert.Equal("PLC", types[7]);

            project.Close(key);
            // A closed key gives null, and the key is written to the log.
            Assert.Null(constants.ReadControllerTypeConstants(key));
            Assert.Contains(key, TestEnv.Log());
        }

        [Fact]
        public void J25_CustomControllerInfos()
        {
            // Lines are "display name,type", so display names may contain spaces.
            string folder = UgsProject("[CustomController]", "My FCS,1", "My PLC,7");
            var accessor = new ChxCustomControllerInfoAccessor();

            var infos = accessor.GetAllCustomControllerInfos(folder);
            Assert.Equal(2, infos.Count);
            Assert.Equal("My PLC", infos[1].ControllerDisplayName);
            Assert.Equal(7, infos[1].ControllerType);

            string missing = Path.Combine(folder, "missing");
            // A missing folder gives null, not an empty list, and its path goes to the log.
            Assert.Null(accessor.GetAllCustomControllerInfos(missing));
            Assert.Contains(missing, TestEnv.Log());
        }

        [Fact]
        public void J26_EntryValueChecks()
        {
            // Each check is called as a pair, one accepted and one rejected entry; the first
            // argument, where it is set, holds the limit or list the check uses, such as "MX1,MX2"
            // for the matrix check or 1E30 for the float bound.
            var c = new ChxCheckFunctionAccessor();
            Assert.Equal(0u, c.ChxCheckTagName("", "FIC-100_A"));
            Assert.NotEqual(0u, c.ChxCheckTagName("", "FIC 100"));
            Assert.Equal(0u, c.ChxCheckHelpNo("", "123"));
            Assert.NotEqual(0u, c.ChxCheckHelpNo("", "12345"));
            Assert.Equal(0u, c.ChxCheckTempUnit("", "degC"));
            Assert.NotEqual(0u, c.ChxCheckTempUnit("", "kPa"));
            Assert.Equal(0u, c.ChxCheckPressUnit("", "kPa"));
            Assert.NotEqual(0u, c.ChxCheckPressUnit("", "degC"));
            Assert.Equal(0u, c.ChxCheckDataItem("", "PV"));
            Assert.NotEqual(0u, c.ChxCheckDataItem("", "1PV"));
            Assert.Equal(0u, c.ChxCheckAnsewrBack("3", "3"));
            Assert.NotEqual(0u, c.ChxCheckAnsewrBack("3", "4"));
            Assert.Equal(0u, c.ChxCheckDigit("", "0123"));
            Assert.NotEqual(0u, c.ChxCheckDigit("", "12a"));
            Assert.Equal(0u, c.ChxCheckExtFloatForMinusINF("-1E30", "-5.5"));
            Assert.NotEqual(0u, c.ChxCheckExtFloatForMinusINF("-1E30", "-2E30"));
            Assert.Equal(0u, c.ChxCheckExtFloatForINF("1E30", "5.5"));
            Assert.NotEqual(0u, c.ChxCheckExtFloatForINF("1E30", "2E30"));
            Assert.Equal(0u, c.ChxCheckBlockID("", "PID01"));
            Assert.NotEqual(0u, c.ChxCheckBlockID("", "pid"));
            Assert.Equal(0u, c.ChxCheckLabel("8", "START"));
            Assert.NotEqual(0u, c.ChxCheckLabel("8", "TOO-LONG-LABEL"));
            Assert.Equal(0u, c.ChxCheckAlias("", "Feed.Pump"));
            Assert.NotEqual(0u, c.ChxCheckAlias("", "Feed Pump"));
            Assert.Equal(0u, c.ChxCheckChannelNumber("16", "16"));
            Assert.NotEqual(0u, c.ChxCheckChannelNumber("16", "0"));
            Assert.Equal(0u, c.ChxCheckPIOTagName("", "%Z011101"));
            Assert.NotEqual(0u, c.ChxCheckPIOTagName("", "%Z0111"));
            Assert.Equal(0u, c.ChxCheckMatrix("MX1,MX2", "MX2"));
            Assert.NotEqual(0u, c.ChxCheckMatrix("MX1,MX2", "MX3"));
            Assert.Equal(0u, c.ChxCheckStatusChange("", "1"));
            Assert.NotEqual(0u, c.ChxCheckStatusChange("", "2"));
        }

        [Fact]
        public void J27_IsHankaku()
        {
            var c = new ChxCheckFunctionAccessor();
            // Strings holding half-width katakana are accepted, even with kanji before them;
            // full-width kana, hiragana, plain ASCII letters and the empty string are not.
            Assert.True(c.ChxCheckIsHankaku("ｱｲｳ"));
            Assert.True(c.ChxCheckIsHankaku("漢字ｶﾅ"));
            Assert.False(c.ChxCheckIsHankaku("アイウ"));
            Assert.False(c.ChxCheckIsHankaku("いろは"));
            Assert.False(c.ChxCheckIsHankaku("ABC"));
            Assert.False(c.ChxCheckIsHankaku(string.Empty));
        }
    }
}
