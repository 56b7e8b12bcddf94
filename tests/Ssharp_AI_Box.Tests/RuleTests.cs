/*
 * Tests two behaviours of the program directly: findValueInJSON returns a key's value as text, or
 * an empty string when the key is absent, and the websocket client does not hand an earlier
 * command's reply to a later command. The second test uses a hand-built box on a loopback listener
 * that reads both commands before answering either.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using AIBoxStandIn;
using WebSocket;
using Xunit;

namespace Ssharp_AI_Box.Tests
{
    public class RuleTests
    {
        [Fact]
        public void FindValueInJSONTakesTheLastKeyAndGivesNothingForAMissingOne()
        {
            ControlSystem system = new ControlSystem();
            string reply = "{\"Command\":\"GetVideoOutputSetting\",\"IsStartStreaming\":true,\"SwitchingMode\":1}";

            Assert.Equal("true", system.findValueInJSON(reply, "IsStartStreaming"));
            Assert.Equal("1", system.findValueInJSON(reply, "SwitchingMode"));
            Assert.Equal("", system.findValueInJSON(reply, "IsCrop"));
        }

        [Fact]
        public void LateReplyIsNotTakenForTheNextCommand()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint when
            // connecting.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Task box = Task.Run(async () =>
            {
                System.Net.WebSockets.WebSocket socket = await AIBoxServer.Accept(await listener.AcceptTcpClientAsync());
                byte[] buffer = new byte[1024];
                await socket.ReceiveAsync(buffer, default);   // GetCurrentVersion, answered too late
                await socket.ReceiveAsync(buffer, default);   // GetVideoFps
                foreach (string reply in new[] { "{\"Command\":\"GetCurrentVersion\",\"Version\":\"late\"}", "{\"Command\":\"GetVideoFps\",\"VideoFps\":60}" })
                {
                    await socket.SendAsync(Encoding.UTF8.GetBytes(reply), System.Net.WebSockets.WebSocketMessageType.Text, true, default);
                }
            });
            MyWebSocket client = new MyWebSocket();
            Assert.Equal("Websocket connected", client.Connect("ws://127.0.0.1", (uint)((IPEndPoint)listener.LocalEndpoint).Port));

            // The box stays silent until the second command arrives, so this call gets no reply
            // and returns an empty string.
            Assert.Equal("", client.SingleSendAndReceive("{\"Command\":\"GetCurrentVersion\"}", true));
            // The late GetCurrentVersion reply arrives first and must be passed over.
            Assert.Equal("{\"Command\":\"GetVideoFps\",\"VideoFps\":60}", client.SingleSendAndReceive("{\"Command\":\"GetVideoFps\"}", true));
        }
    }
}
