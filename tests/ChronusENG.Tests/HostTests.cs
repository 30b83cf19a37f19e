using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeeda;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.CAMSADPTWrapper;
using Xunit;

namespace ChronusENG.Tests
{
    public class HostTests
    {
        // Every service is opened; they answer over net.tcp, also after a drawing schema's ReadInstData before any
        // Initialize answered 1 (a wrapper failing on the proxy's worker thread would end the host); the host ends with its standard input.
        [Fact]
        public void HostServesEveryServiceUntilInputEnds()
        {
            // The fixture starts the host and waits for every address. Dispose kills the host if
            // it is still running.
            using (var fixture = new HostFixture())
            {
                // This is the number of ServiceBehavior types the fixture waits for. A change in
                // that count shows up here.
                Assert.Equal(33, fixture.Addresses.Count);

                var schema = fixture.Channel<IChxCBKEDrawingSchemaAccessor>("ChxCBKEDrawingSchemaAccessor");
                // Initialize has not been called, so 1 is expected. The calls after this one show
                // the host kept running.
                Assert.Equal(1u, schema.ReadInstData("FB", "1", "PVI").Result);
                ((ICommunicationObject)schema).Abort();

                var keyCode = fixture.Channel<IChxBKCKeyCode>("ChxBKCKeyCode");
                Assert.False(keyCode.CheckKeyCode("CENTUM VP"));
                ((ICommunicationObject)keyCode).Abort();

                var alarmGroups = fixture.Channel<IChxCAMSUserDefineInfoAccessor>("ChxCAMSUserDefineInfoAccessorProxy");
                Assert.Equal(87u, alarmGroups.GetAlarmGroupNames(string.Empty).Result);
                ((ICommunicationObject)alarmGroups).Abort();

                // Closing standard input is what ends the host. It is given 30 seconds.
                fixture.Host.StandardInput.Close();
                Assert.True(fixture.Host.WaitForExit(30000));
            }
        }

        // A proxy's error goes to client.log; a message over 1000 characters is written in pieces of 1000, each but the last marked "->".
        [Fact]
        public void LongProxyErrorIsLoggedInPieces()
        {
            // Thirty 32-character GUIDs joined by "/" take 989 characters. With the temp path and
            // "none.txt" the message goes past 1000.
            string missing = Path.Combine(Path.GetTempPath(), string.Join("/", Enumerable.Repeat(Guid.NewGuid().ToString("N"), 30)), "none.txt");

            new ChxBKEEdaRefComProxy().GetEngUnitList(missing, false, true);

            string[] lines = TestEnv.Log().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // client.log builds up across tests, so the last matching line is taken. Only the
            // first 100 characters of the path are matched, because the path runs on into the next
            // piece.
            int first = Array.FindLastIndex(lines, l => l.Contains("Failed to execute CENTUM legacy wrapper") && l.Contains(missing.Substring(0, 100)));
            // Counted from "Failed", the line is a 1000-character piece plus "->".
            Assert.Equal(1002, lines[first].Length - lines[first].IndexOf("Failed", StringComparison.Ordinal));
            Assert.EndsWith("->", lines[first]);
            Assert.EndsWith("none.txt; Error: 0x20000301]", lines[first + 1]);
        }
    }
}
