/*
 * These tests cover the named-pipe messaging. Peer implements all four listener interfaces,
 * records every call under a lock and answers each server request with "reply to " plus the
 * request. WaitFor polls a condition every 50 ms until a deadline and then asserts it. The tests
 * check that a two-way client and server pair still works after idling longer than the stale-pipe
 * limit, that the shared heartbeat timer ticks for the newest client manager, and that the
 * server's sweep drops a pipe stuck partway through a message while keeping an idle one.
 */
using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Reflection;
using System.Threading;
using Siemens.Net.Ipc;
using Siemens.Net.Ipc.NamedPipeServer;
using Siemens.Net.Ipc.NamedPipes;
using Xunit;

namespace Siemens.Net.Ipc.Tests
{
	public class PipeManagerTests
	{
		/// <summary>
		/// Records what the managers hand on and answers every request on the reply channel.
		/// </summary>
		class Peer : IRequestHandler, IServerConnectionObserver, IMessageListener, IConnectionStateListener
		{
			public List<string> Messages = new List<string>();
			public List<string> ClientIds = new List<string>();
			public List<ConnectionState> States = new List<ConnectionState>();
			public int Connected, Disconnected;

			public void HandleRequest(IChannelWriter channel, string request) { }

			public void HandleRequest(IChannelWriter channel, string request, string clientIdentifier)
			{
				// Pipe threads call the handlers while the test thread reads the lists, so each
				// update takes the lock.
				lock (this) { Messages.Add(request); ClientIds.Add(clientIdentifier); }
				channel.Write("reply to " + request);
			}

			public void OnClientConnected(IChannelWriter channel) { lock (this) Connected++; }
			public void OnClientDisconnected(IChannelWriter channel) { lock (this) Disconnected++; }
			public void handleMessage(string msg) { lock (this) Messages.Add(msg); }
			public void onConnectionStateChanged(ConnectionState state) { lock (this) States.Add(state); }
		}

		static void WaitFor(Func<bool> condition, int seconds)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!condition() && DateTime.Now < end)
				Thread.Sleep(50);
			// The condition is checked once more after the deadline, so a timeout fails with an
			// assertion.
			Assert.True(condition());
		}

		[Fact]
		public void ClientConnectsAndGetsRepliesOverTheBackChannelAlsoAfterIdling()
		{
			string name = "IpcTest" + Guid.NewGuid().ToString("N");
			Peer server = new Peer();
			Peer client = new Peer();
			PipeManagerBiDirection serverManager = new PipeManagerBiDirection(name, server, server);
			serverManager.Initialize();
			// The client writes to the server's pipe and listens on name + "Reply". The server
			// receives that reply name as the client identifier, which the assertion after the
			// first reply checks.
			PipeManagerBiDirectionClient clientManager = new PipeManagerBiDirectionClient(name, name + "Reply", client, client);
			clientManager.Initialize();
			try
			{
				WaitFor(() => client.States.Contains(ConnectionState.CONNECTED), 15);
				Assert.Equal(1, server.Connected);

				clientManager.Write("first");
				WaitFor(() => client.Messages.Contains("reply to first"), 5);
				Assert.Equal(name + "Reply", server.ClientIds[0]);

				// Idle longer than the stale-pipe limit: the sweeps must keep the connection.
				Thread.Sleep(6500);
				clientManager.Write("second");
				WaitFor(() => client.Messages.Contains("reply to second"), 5);
				Assert.Equal(0, server.Disconnected);
				Assert.DoesNotContain(ConnectionState.DISCONNECTED, client.States);
			}
			finally
			{
				clientManager.Stop();
				serverManager.Stop();
			}
		}

		[Fact]
		public void HeartBeatTimerTicksForTheLatestClientManager()
		{
			// The first manager is created and then dropped. The timer is a static field shared by
			// all instances, and only the newest instance is expected to see the tick.
			new PipeManagerBiDirectionClient("IpcTestOld", "IpcTestOldReply", null, null);
			PipeManagerBiDirectionClient latest = new PipeManagerBiDirectionClient("IpcTestNew", "IpcTestNewReply", null, null);
			// The heart beat comes after minutes; the shared timer is made to tick at once.
			((System.Timers.Timer)typeof(PipeManagerBiDirectionClient).GetField("timer", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Interval = 50;
			FieldInfo firstTime = typeof(PipeManagerBiDirectionClient).GetField("heartBeatFirstTime", BindingFlags.NonPublic | BindingFlags.Instance);
			// Once the tick has been handled for the latest manager, its heartBeatFirstTime flag
			// turns false.
			WaitFor(() => !(bool)firstTime.GetValue(latest), 5);
		}

		[Fact]
		public void SweepRemovesAPipeStuckInAMessageForOverFiveSeconds()
		{
			string name = "IpcTest" + Guid.NewGuid().ToString("N");
			Peer server = new Peer();
			PipeManager manager = new PipeManager(name, server, server);
			manager.Initialize();
			// The server listens on the given name plus a backslash and the user name, so every
			// client has to use this full name.
			string pipeName = name + "\\" + Environment.UserName;
			NamedPipeClientStream stuck = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut);
			try
			{
				ClientPipeConnection idle = new ClientPipeConnection(pipeName, null);
				idle.Connect();
				idle.Write("hello");
				WaitFor(() => server.Messages.Contains("hello"), 5);

				// A message announced with 100 bytes of which only 10 arrive.
				stuck.Connect(2000);
				// A 4-byte length prefix announces 100 bytes, but only 10 follow, which leaves the
				// server stuck partway through reading the message.
				stuck.Write(BitConverter.GetBytes(100), 0, 4);
				stuck.Write(new byte[10], 0, 10);
				stuck.Flush();
				// Two connections are counted here, the idle one and the stuck one.
				WaitFor(() => server.Connected == 2, 5);

				// 5.5 seconds is longer than the five-second limit on a pipe stuck in a message.
				Thread.Sleep(5500);
				// The next connection lets the accept loop sweep.
				new ClientPipeConnection(pipeName, null).Connect();
				WaitFor(() => server.Disconnected == 1, 5);
				// A read that returns 0 bytes shows that the server closed the stuck pipe.
				Assert.Equal(0, stuck.Read(new byte[1], 0, 1));

				// The idle connection has to survive the same sweep.
				idle.Write("still there");
				WaitFor(() => server.Messages.Contains("still there"), 5);
			}
			finally
			{
				stuck.Dispose();
				manager.Stop();
			}
		}
	}
}
