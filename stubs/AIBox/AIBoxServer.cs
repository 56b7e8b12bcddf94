// Plain stand-in for the AI video box, a device that can't be had here: a WebSocket server on
// 127.0.0.1 that hands every text message to AIBox and sends back its reply.
// Start it with: dotnet run --project stubs/AIBox -- [port]   (default 9487)
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace AIBoxStandIn
{
    public class AIBoxServer
    {
        const string HandshakeGuid = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";   // fixed by RFC 6455

        readonly AIBox box = new AIBox();
        readonly TcpListener listener;

        /// <summary>
        /// Listens on 127.0.0.1 at port (0 takes a free one) and serves every client that connects.
        /// </summary>
        public AIBoxServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Console.WriteLine("AI box stand-in listening on ws://127.0.0.1:" + Port + "/");
            Task.Run(AcceptLoop);
        }

        public int Port { get; private set; }

        static void Main(string[] args)
        {
            new AIBoxServer(args.Length > 0 ? int.Parse(args[0]) : 9487);
            Thread.Sleep(Timeout.Infinite);
        }

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client = await listener.AcceptTcpClientAsync();
                _ = Task.Run(() => Serve(client));
            }
        }

        /// <summary>
        /// Answers the HTTP upgrade request on a new connection and returns the WebSocket, or
        /// null when the request is not a WebSocket one.
        /// </summary>
        public static async Task<WebSocket> Accept(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            StringBuilder request = new StringBuilder();
            byte[] buffer = new byte[1024];
            while (!request.ToString().Contains("\r\n\r\n"))
            {
                int read = await stream.ReadAsync(buffer, 0, buffer.Length);
                if (read == 0) return null;
                request.Append(Encoding.ASCII.GetString(buffer, 0, read));
            }

            string key = null;
            foreach (string line in request.ToString().Split("\r\n"))
            {
                if (line.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase)) key = line.Substring(18).Trim();
            }
            if (key == null) return null;

            string accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + HandshakeGuid)));
            byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            await stream.WriteAsync(response, 0, response.Length);
            return WebSocket.CreateFromStream(stream, true, null, TimeSpan.FromSeconds(30));
        }

        async Task Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    WebSocket socket = await Accept(client);
                    byte[] buffer = new byte[64 * 1024];
                    while (socket != null && socket.State == WebSocketState.Open)
                    {
                        WebSocketReceiveResult received = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                        if (received.MessageType == WebSocketMessageType.Close)
                        {
                            await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                            break;
                        }

                        string message = Encoding.UTF8.GetString(buffer, 0, received.Count);
                        Console.WriteLine("received: " + message);
                        string reply;
                        bool dropLink;
                        lock (box)
                        {
                            reply = box.Handle(message, out dropLink);
                        }
                        if (reply != null)
                        {
                            await socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(reply)), WebSocketMessageType.Text, true, CancellationToken.None);
                        }
                        if (dropLink)
                        {
                            await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, "box going down", CancellationToken.None);
                        }
                    }
                }
                catch (Exception e) when (e is WebSocketException || e is System.IO.IOException)
                {
                    Console.WriteLine("link lost: " + e.Message);
                }
            }
        }
    }
}
