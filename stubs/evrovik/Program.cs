// Stand-in for the HFA engine "evrovik" (see Engine.cs). Started by the HFA provider as
// "evrovik -p PORT", it serves the phone and TAPI sides on 127.0.0.1:PORT (6763 when not given).
// Run as "evrovik -p PORT -ring NUMBER [NAME]", "-hangup" or "-state" it plays the far end
// against the running engine and prints its answer; "-park" parks the phone's connected call.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Evrovik
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int iPort = 6763;
            Message command = null;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "-p":
                        iPort = int.Parse(args[++i]);
                        break;
                    case "-ring":
                        command = new Message("PbxRing", args[++i], i + 1 < args.Length && !args[i + 1].StartsWith("-") ? args[++i] : "");
                        break;
                    case "-hangup":
                        command = new Message("PbxHangup");
                        break;
                    case "-state":
                        command = new Message("PbxState");
                        break;
                    case "-park":
                        command = new Message("PbxPark");
                        break;
                }
            }

            if (command != null)
            {
                Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.Connect(IPAddress.Loopback, iPort);
                Channel channel = new Channel(socket);
                channel.Send(command, true);
                Message reply;
                while ((reply = channel.Receive()) != null && reply.Name != command.Name)
                {
                }
                Console.WriteLine(reply == null ? "no answer" : reply.Result);
                channel.Close();
                return reply == null ? 1 : 0;
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, iPort);
            try
            {
                listener.Start();
            }
            catch (SocketException ex)
            {
                // another engine serves this port already
                Console.Error.WriteLine("evrovik: port " + iPort + ": " + ex.Message);
                return 1;
            }
            Console.WriteLine("evrovik stand-in on 127.0.0.1:" + iPort);
            Engine engine = new Engine();
            while (true)
            {
                Socket socket = listener.AcceptSocket();
                Thread thread = new Thread(delegate () { engine.Serve(new Channel(socket)); });
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }
}
