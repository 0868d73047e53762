/*
 * Drives the remote control service end to end over named pipes. Each test starts the service on a
 * fresh pipe name and connects a client that writes requests as serialized IpcMsg XML and collects
 * whatever comes back. Replies are matched to requests by correlation id, and failures come back
 * as error replies. The second test changes the static processor registry, and xUnit runs the
 * tests of one collection one after another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Siemens.Net.Ipc;
using Siemens.Net.Ipc.NamedPipeServer;
using Siemens.OptiClient.RemoteControlAdapter;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlObjects;
using Xunit;

namespace Siemens.OptiClient.RemoteControlAdapter.Tests
{
	[Collection("RemoteControlService")]
	public class RemoteControlServiceTests
	{
		/// <summary>
		/// Answers AnswerCallRequest with its own reply, throws on BlockSubscriberRequest and sets
		/// no reply for AcceptSubscriberRequest.
		/// </summary>
		class TestProcessor : AbstractRequestProcessor
		{
			protected override string getServiceIdentifier() { return ""; }

			public override void ProcessRequest(Request request)
			{
				if (request is BlockSubscriberRequest)
					throw new InvalidOperationException("broken");
				if (request is AnswerCallRequest)
				{
					AnswerCallReply reply = new AnswerCallReply();
					// Takes the id from the base class field requestToProcess, which the test
					// expects to hold this same request, so the reply carries id 11.
					reply.correlationId = requestToProcess.correlationId;
					// Setting responseMessage.Item hands the reply back. When it is left unset, as
					// for AcceptSubscriberRequest, the caller gets a request-failed error reply.
					responseMessage.Item = reply;
				}
			}
		}

		/// <summary>
		/// The caller's side of the pipe: collects the replies and the events.
		/// </summary>
		internal class Caller : IMessageListener, IConnectionStateListener
		{
			public List<Reply> Replies = new List<Reply>();
			public List<Event> Events = new List<Event>();
			public bool Connected;

			/// <summary>
			/// The pipe calls this listener, possibly off the test thread, so the lists are changed
			/// under a lock on this object.
			/// </summary>
			public void handleMessage(string msg)
			{
				// Every message is an IpcMsg envelope, and any item that is not an Event is cast
				// to Reply.
				object item = ((IpcMsg)new XmlSerializer(typeof(IpcMsg)).Deserialize(new StringReader(msg))).Item;
				lock (this)
				{
					if (item is Event)
						Events.Add((Event)item);
					else
						Replies.Add((Reply)item);
				}
			}

			/// <summary>
			/// Set once and never cleared.
			/// </summary>
			public void onConnectionStateChanged(ConnectionState state)
			{
				if (state == ConnectionState.CONNECTED)
					Connected = true;
			}

			public Reply ReplyTo(int correlationId)
			{
				lock (this) return Replies.Find(r => r.correlationId == correlationId);
			}
		}

		/// <summary>
		/// Polls every 50 ms for up to 15 seconds, then asserts once more, so a timeout fails the
		/// test instead of returning quietly.
		/// </summary>
		internal static void WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(15);
			while (!condition() && DateTime.Now < end)
				Thread.Sleep(50);
			Assert.True(condition());
		}

		internal static string ToXml(Request request)
		{
			IpcMsg msg = new IpcMsg();
			msg.Item = request;
			StringWriter writer = new StringWriter();
			new XmlSerializer(typeof(IpcMsg)).Serialize(writer, msg);
			return writer.ToString();
		}

		/// <summary>
		/// The client gets the pipe name plus a second name with "Reply" appended, while the
		/// service gets only the first. The client is stopped before the service.
		/// </summary>
		internal static void Send(string pipeName, Action<PipeManagerBiDirectionClient, Caller> talk)
		{
			RemoteControlService service = new RemoteControlService(null, pipeName);
			service.Start();
			Caller caller = new Caller();
			PipeManagerBiDirectionClient client = new PipeManagerBiDirectionClient(pipeName, pipeName + "Reply", caller, caller);
			client.Initialize();
			try
			{
				// Nothing is written until the client reports CONNECTED.
				WaitFor(() => caller.Connected);
				talk(client, caller);
			}
			finally
			{
				client.Stop();
				service.Stop();
			}
		}

		[Fact]
		public void ARequestOverThePipeGetsTheReplyOfTheProcessorRegisteredForItsType()
		{
			// A new pipe name per test keeps it apart from pipes of other tests.
			Send("RcsTest" + Guid.NewGuid().ToString("N"), (client, caller) =>
			{
				// The test registers no processor for this type, yet a reply comes back holding
				// the current process id, because the service runs in the test's process.
				ShowExtendedViewWindowRequest request = new ShowExtendedViewWindowRequest();
				request.correlationId = 7;
				client.Write(ToXml(request));
				WaitFor(() => caller.ReplyTo(7) != null);

				ShowExtendedViewWindowReply reply = Assert.IsType<ShowExtendedViewWindowReply>(caller.ReplyTo(7));
				Assert.Equal(System.Diagnostics.Process.GetCurrentProcess().Id, reply.windowProcessId);
			});
		}

		[Fact]
		public void EveryRequestGetsOneReplyAndFailuresAnErrorReply()
		{
			TestProcessor processor = new TestProcessor();
			// One processor is registered for three types, while AddGroupRequest stays
			// unregistered.
			RequestProcessorFactory.registerProcessor(typeof(AnswerCallRequest), processor);
			RequestProcessorFactory.registerProcessor(typeof(BlockSubscriberRequest), processor);
			RequestProcessorFactory.registerProcessor(typeof(AcceptSubscriberRequest), processor);

			Send("RcsTest" + Guid.NewGuid().ToString("N"), (client, caller) =>
			{
				Request[] requests = { new AnswerCallRequest(), new BlockSubscriberRequest(), new AcceptSubscriberRequest(), new AddGroupRequest() };
				for (int i = 0; i < requests.Length; i++)
				{
					requests[i].correlationId = 11 + i;
					client.Write(ToXml(requests[i]));
				}
				// Not an IpcMsg, so it is answered with an error reply. Four requests plus this
				// message make the five replies awaited below.
				client.Write("<no ipc message/>");
				WaitFor(() => caller.Replies.Count == 5);

				Assert.IsType<AnswerCallReply>(caller.ReplyTo(11));
				// A processor that throws, and a request type nobody registered: service not found.
				foreach (int id in new int[] { 12, 14 })
				{
					ErrorReply error = Assert.IsType<ErrorReply>(caller.ReplyTo(id));
					Assert.Equal("Siemens.UCSolutions.Sdk.Osc.Common.Exception.SDKServiceNotFoundException", error.exceptionOccured.type);
				}
				// No reply set by the processor, and no request to be read: request failed.
				Assert.Equal("Siemens.UCSolutions.Sdk.Osc.Common.Exception.SDKRequestFailedException", Assert.IsType<ErrorReply>(caller.ReplyTo(-1)).exceptionOccured.type);
				// The request with id 13, whose processor set no reply, is answered with id -1,
				// and so is the unreadable message, which makes two.
				Assert.Equal(2, caller.Replies.FindAll(r => r.correlationId == -1).Count);
			});
		}
	}
}
