/*
 * Builds one request object by reflection from the command line, serializes it into an IpcMsg as
 * XML, sends it over a two-way pipe client and waits for the answer. Program is both the message
 * listener and the connection-state listener: onConnectionStateChanged sets connected, and
 * handleMessage prints events and stores any other message as the reply, setting replied. Main
 * waits up to 15 seconds for each signal in turn, returns 1 on a timeout and 0 on a reply, and
 * stops the client on every path.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml.Serialization;
using Siemens.Net.Ipc;
using Siemens.Net.Ipc.NamedPipeServer;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.OptiClient.RemoteControl.Example
{
	/// <summary>
	/// A remote-control caller: connects to the client's pipe, sends one request (a request class
	/// named on the command line, with the fields given as name=value; a dotted name sets a field of
	/// a field, name[i] an element of an array) and prints the events it gets until the reply.
	/// Usage: Siemens.OptiClient.RemoteControl.Example.exe [RequestClass] [pipe] [field=value ...]
	/// </summary>
	class Program : IMessageListener, IConnectionStateListener
	{
		/// <summary>
		/// Set from the listener callbacks and awaited by Main; a ManualResetEvent stays set, so a
		/// signal that comes before the wait is not lost.
		/// </summary>
		private ManualResetEvent connected = new ManualResetEvent(false);
		private ManualResetEvent replied = new ManualResetEvent(false);
		private string reply;

		public void handleMessage(string msg)
		{
			// Each message is deserialized only to check its item type: an event is printed and
			// the wait goes on, anything else counts as the reply.
			if (((IpcMsg)new XmlSerializer(typeof(IpcMsg)).Deserialize(new StringReader(msg))).Item is Event)
			{
				Console.WriteLine("Event: " + msg);
				return;
			}
			reply = msg;
			replied.Set();
		}

		/// <summary>
		/// Sets the field at the path, creating the objects and array elements on the way.
		/// </summary>
		static void SetField(object target, string path, string value)
		{
			// Example: "a.b[2].c" splits into a, b[2] and c; a is created if null and entered, b's
			// array is grown to length 3 if shorter, element 2 is created if null and entered, and
			// c is set from the text.
			string[] names = path.Split('.');
			for (int i = 0; i < names.Length; i++)
			{
				string name = names[i];
				int index = -1;
				if (name.EndsWith("]"))
				{
					// For "items[3]" the index becomes 3 and the name "items"; a name without a
					// closing bracket keeps index -1.
					index = int.Parse(name.Substring(name.IndexOf('[') + 1).TrimEnd(']'));
					name = name.Substring(0, name.IndexOf('['));
				}
				PropertyInfo property = target.GetType().GetProperty(name);
				Type type = property.PropertyType;
				if (index >= 0)
				{
					Array array = (Array)property.GetValue(target, null);
					// A missing or too short array is replaced by one of length index + 1 that
					// holds the old elements.
					if (array == null || array.Length <= index)
					{
						Array larger = Array.CreateInstance(type.GetElementType(), index + 1);
						if (array != null)
							array.CopyTo(larger, 0);
						array = larger;
						property.SetValue(target, array, null);
					}
					if (array.GetValue(index) == null)
						array.SetValue(Activator.CreateInstance(type.GetElementType()), index);
					target = array.GetValue(index);
				}
				else if (i < names.Length - 1)
				{
					if (property.GetValue(target, null) == null)
						property.SetValue(target, Activator.CreateInstance(type), null);
					target = property.GetValue(target, null);
				}
				else
				{
					// A Nullable property is set through its underlying type; enums parse by name,
					// ignoring case, and other types go through Convert.ChangeType, e.g. "5" for
					// an int.
					type = Nullable.GetUnderlyingType(type) ?? type;
					property.SetValue(target, type.IsEnum ? Enum.Parse(type, value, true) : Convert.ChangeType(value, type), null);
				}
			}
		}

		public void onConnectionStateChanged(ConnectionState state)
		{
			if (state == ConnectionState.CONNECTED)
				connected.Set();
		}

		static int Main(string[] args)
		{
			string requestName = args.Length > 0 ? args[0] : "ShowExtendedViewWindowRequest";
			// args[1] is the pipe name unless it holds '=', in which case it is a field and the
			// default pipe is used.
			string pipeName = args.Length > 1 && !args[1].Contains("=") ? args[1] : "ODCRequestChannel";
			// Passing true makes GetType throw when no class of that name exists in Request's
			// namespace.
			Type requestType = typeof(Request).Assembly.GetType(typeof(Request).Namespace + "." + requestName, true);
			Request request = (Request)Activator.CreateInstance(requestType);
			request.correlationId = 1;
			// Only name=value arguments are taken, split at the first '=', so a pipe name at
			// args[1] is skipped and a value may itself hold '='.
			for (int i = 1; i < args.Length; i++)
			{
				if (args[i].Contains("="))
					SetField(request, args[i].Substring(0, args[i].IndexOf('=')), args[i].Substring(args[i].IndexOf('=') + 1));
			}
			IpcMsg msg = new IpcMsg();
			msg.Item = request;
			StringWriter writer = new StringWriter();
			new XmlSerializer(typeof(IpcMsg)).Serialize(writer, msg);

			Program program = new Program();
			// The reply pipe name carries the process id, e.g. ODCRequestChannelReply1234, so each
			// running instance gets its own.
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
