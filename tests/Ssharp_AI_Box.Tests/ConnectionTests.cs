using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Ssharp_AI_Box.Tests
{
    public class ConnectionTests : PanelTest
    {
        [Fact]
        public void StartShowsTheDefaults()
        {
            AssertPanelAtStart();
            Assert.Equal("192.168.100.100", S(2));
            Assert.Equal("9487", S(3));
        }

        [Fact]
        public void ConnectingWhereNothingListensFails()
        {
            // Binding port 0 and stopping again gives a port that was free a moment ago, so
            // nothing listens there when the panel connects.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            panel.Type(2, "127.0.0.1");
            panel.Type(3, port.ToString());
            panel.Press(1);

            Assert.Contains("Connection Failed", S(10));
            Assert.DoesNotContain(CommandButtons, B);

            // A port that is not a number must fail too, not only a refused link.
            panel.Type(3, "port");
            panel.Press(1);
            Assert.Contains("Connection Failed", S(10));
        }

        [Fact]
        public void ConnectReadsTheBoxAndEnablesTheButtons()
        {
            Connect();

            Assert.Contains(">Disconnect<", S(1));
            Assert.True(B(1));
            Assert.Contains(">3.0.0<", S(10400));
            Assert.Equal(new[] { "Stop", "HDMI", "", "ON", "" }, new uint[] { 10000, 10001, 10002, 10003, 10004 }.Select(S));
            Assert.Equal("OFF", S(10100));
            Assert.Equal("1920 * 1080", S(10102));
            Assert.Equal("30", S(10103));
            // the standby LED and, with no microphone selected, the sound Connect and Get stay off
            Assert.Equal(new uint[] { 10267, 10268, 10455 }, CommandButtons.Where(join => !B(join)));
        }

        [Fact]
        public void DisconnectPutsThePanelBackAsAtStart()
        {
            Connect(9);
            panel.Press(1);

            AssertPanelAtStart();
            panel.Press(10432);
            Assert.Contains(">Disconnected<", S(10));
        }

        [Fact]
        public void ConnectionCheckAndFirmwareVersion()
        {
            Connect();
            // Clearing the label first proves that 10433 read the version again, rather than it
            // being left over from connecting.
            panel.StringInput[10400].StringValue = "";
            panel.Press(10433);
            Assert.Contains(">3.0.0<", S(10400));
            panel.Press(10432);
            Assert.Contains(">Connected<", S(10));

            // the box drops the link on a Reboot typed on the console page
            panel.Type(4, "{\"Command\":\"Reboot\"}");
            panel.Press(3);
            panel.Press(10432);
            Assert.Contains(">Disconnected<", S(10));
        }

        [Fact]
        public void ConsolePageSendsAndShowsReplies()
        {
            Connect();
            panel.Type(4, "{\"Command\":\"GetVideoFps\"}");
            Assert.Contains("{\"Command\":\"GetVideoFps\",\"VideoFps\":30}", Printed(() => panel.Press(3)));
            panel.Type(4, "not json");
            Assert.Contains("\"Error\"", Printed(() => panel.Press(3)));

            panel.Press(4);
            Assert.Contains("\"Version\":\"3.0.0\"", S(5));
            panel.Press(8);
            // This is the client's return for a command sent without waiting for a reply; the read
            // that follows shows it set 1280*720.
            Assert.Equal("Success to Sent out Cmd", S(5));
            panel.Press(5);
            Assert.Contains("\"VideoResolution\":\"1280*720\"", S(5));
            panel.Press(7);
            panel.Press(5);
            Assert.Contains("\"VideoResolution\":\"1920*1080\"", S(5));
            panel.Press(6);
            Assert.Contains("{\"Command\":\"KeepAlive\"", S(5));
            panel.Press(2);
            Assert.Equal("", S(5));

            panel.Press(1);
            panel.Press(4);
            // With the link closed, the client sends nothing and returns this text instead of a
            // reply.
            Assert.Contains("AI-Box is Disconnected", S(5));
            Assert.Contains("Please Connect Websocket First", Printed(() => panel.Press(3)));
        }

        [Fact]
        public void PageSelectionLeavesOnePageOn()
        {
            panel.Press(112);
            Assert.Equal(new uint[] { 112 }, Joins(100, 120).Where(B));
        }
    }
}
