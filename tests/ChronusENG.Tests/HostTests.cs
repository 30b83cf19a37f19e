using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.CAMSADPTWrapper;
using Xunit;

namespace ChronusENG.Tests
{
    public class HostTests
    {
        // J0 (and J17): every service is opened; two answer over net.tcp; the host ends with its standard input.
        [Fact]
        public void HostServesEveryServiceUntilInputEnds()
        {
            using (var fixture = new HostFixture())
            {
                Assert.Equal(33, fixture.Addresses.Count);

                var keyCode = fixture.Channel<IChxBKCKeyCode>("ChxBKCKeyCode");
                Assert.False(keyCode.CheckKeyCode("CENTUM VP"));
                ((ICommunicationObject)keyCode).Abort();

                var alarmGroups = fixture.Channel<IChxCAMSUserDefineInfoAccessor>("ChxCAMSUserDefineInfoAccessorProxy");
                Assert.Equal(87u, alarmGroups.GetAlarmGroupNames(string.Empty).Result);
                ((ICommunicationObject)alarmGroups).Abort();

                fixture.Host.StandardInput.Close();
                Assert.True(fixture.Host.WaitForExit(30000));
            }
        }
    }
}
