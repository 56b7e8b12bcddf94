using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace WebSocket
{
    /// <summary>
    /// WebSocket client for the AI-Box. Calls block until they are done. A background loop keeps
    /// reading the link, so a drop is seen at once and replies are queued as they arrive.
    /// </summary>
    public class MyWebSocket
    {
        static readonly TimeSpan ConnectTimeout = TimeSpan.FromMinutes(2);
        static readonly TimeSpan CloseTimeout = TimeSpan.FromSeconds(5);
        // How long a reply is waited for; a command typed on the console may get none.
        static readonly TimeSpan ReplyTimeout = TimeSpan.FromSeconds(3);
        static readonly Regex CommandName = new Regex("\"Command\"\\s*:\\s*\"([^\"]*)\"");

        ClientWebSocket socket;
        BlockingCollection<string> replies;

        /// <summary>
        /// Opens ws://host:port/ from a url of the form ws://host. Returns "Websocket connected"
        /// on success, otherwise why it failed.
        /// </summary>
        public string Connect(string url, uint port)
        {
            ClientWebSocket client = new ClientWebSocket();
            try
            {
                using (CancellationTokenSource timeout = new CancellationTokenSource(ConnectTimeout))
                {
                    client.ConnectAsync(new Uri(url + ":" + port + "/"), timeout.Token).GetAwaiter().GetResult();
                }
            }
            catch (Exception e)
            {
                client.Dispose();
                return "Websocket connection failed : " + (e is OperationCanceledException ? "timed out" : e.Message);
            }

            socket = client;
            replies = new BlockingCollection<string>();
            BlockingCollection<string> queue = replies;
            Task.Run(() => ReceiveLoop(client, queue));
            return "Websocket connected";
        }

        public void DisconnectWebSocket()
        {
            ClientWebSocket client = socket;
            if (client == null) return;
            socket = null;
            try
            {
                using (CancellationTokenSource timeout = new CancellationTokenSource(CloseTimeout))
                {
                    client.CloseAsync(WebSocketCloseStatus.NormalClosure, "", timeout.Token).GetAwaiter().GetResult();
                }
            }
            catch (Exception)
            {
                // the link is already gone or the box did not answer the close: drop it
            }
            client.Dispose();
        }

        public bool WSConnectStatus()
        {
            ClientWebSocket client = socket;
            return client != null && client.State == WebSocketState.Open;
        }

        /// <summary>
        /// Sends cmd. With toReceive, returns the box's reply to it, or "" when none comes within
        /// ReplyTimeout. A reply whose Command names another command, such as a late reply to an
        /// earlier one, is skipped; a cmd without a Command name takes the first reply.
        /// </summary>
        public string SingleSendAndReceive(string cmd, bool toReceive)
        {
            ClientWebSocket client = socket;
            BlockingCollection<string> queue = replies;
            if (!WSConnectStatus()) return "AI-Box is Disconnected";

            string reply;
            while (queue.TryTake(out reply)) { }   // replies that came too late for their own command

            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(cmd);
                client.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter().GetResult();
            }
            catch (Exception)
            {
                return "Error : check cable & Reconnect";
            }
            if (!toReceive) return "Success to Sent out Cmd";

            Match sent = CommandName.Match(cmd);
            DateTime deadline = DateTime.UtcNow + ReplyTimeout;
            TimeSpan left;
            while ((left = deadline - DateTime.UtcNow) > TimeSpan.Zero && queue.TryTake(out reply, left))
            {
                if (!sent.Success || CommandName.Match(reply).Groups[1].Value == sent.Groups[1].Value) return reply;
            }
            return "";
        }

        static async Task ReceiveLoop(ClientWebSocket client, BlockingCollection<string> queue)
        {
            byte[] buffer = new byte[4096];
            MemoryStream message = new MemoryStream();
            try
            {
                while (client.State == WebSocketState.Open)
                {
                    WebSocketReceiveResult received = await client.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (received.MessageType == WebSocketMessageType.Close)
                    {
                        if (client.State == WebSocketState.CloseReceived)
                        {
                            await client.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        }
                        break;
                    }
                    message.Write(buffer, 0, received.Count);
                    if (received.EndOfMessage)
                    {
                        queue.Add(Encoding.UTF8.GetString(message.ToArray()));
                        message.SetLength(0);
                    }
                }
            }
            catch (Exception)
            {
                // the link dropped or was disposed: State is no longer Open
            }
            queue.CompleteAdding();
        }
    }
}
