using System;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Siemens.Net.Ipc;
using Siemens.Net.Ipc.NamedPipeServer;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.OptiClient.RemoteControl.Example
{
	/// <summary>
	/// A remote-control caller: connects to the client's pipe, sends one request (a request class
	/// without arguments, named on the command line) and prints the reply.
	/// Usage: Siemens.OptiClient.RemoteControl.Example.exe [RequestClass] [pipe]
	/// </summary>
	class Program : IMessageListener, IConnectionStateListener
	{
		private ManualResetEvent connected = new ManualResetEvent(false);
		private ManualResetEvent replied = new ManualResetEvent(false);
		private string reply;

		public void handleMessage(string msg)
		{
			reply = msg;
			replied.Set();
		}

		public void onConnectionStateChanged(ConnectionState state)
		{
			if (state == ConnectionState.CONNECTED)
				connected.Set();
		}

		static int Main(string[] args)
		{
			string requestName = args.Length > 0 ? args[0] : "ShowExtendedViewWindowRequest";
			string pipeName = args.Length > 1 ? args[1] : "ODCRequestChannel";
			Type requestType = typeof(Request).Assembly.GetType(typeof(Request).Namespace + "." + requestName, true);
			Request request = (Request)Activator.CreateInstance(requestType);
			request.correlationId = 1;
			IpcMsg msg = new IpcMsg();
			msg.Item = request;
			StringWriter writer = new StringWriter();
			new XmlSerializer(typeof(IpcMsg)).Serialize(writer, msg);

			Program program = new Program();
			PipeManagerBiDirectionClient client = new PipeManagerBiDirectionClient(pipeName, pipeName + "Reply" + System.Diagnostics.Process.GetCurrentProcess().Id, program, program);
			client.Initialize();
			try
			{
				if (!program.connected.WaitOne(15000))
				{
					Console.Error.WriteLine("No connection to pipe " + pipeName);
					return 1;
				}
				Console.WriteLine("Request: " + writer);
				client.Write(writer.ToString());
				if (!program.replied.WaitOne(15000))
				{
					Console.Error.WriteLine("No reply");
					return 1;
				}
				Console.WriteLine("Reply: " + program.reply);
				return 0;
			}
			finally
			{
				client.Stop();
			}
		}
	}
}
