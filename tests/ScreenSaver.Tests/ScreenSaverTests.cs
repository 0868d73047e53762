/*
 * These tests act as the client side of the screen saver's TCP protocol on a loopback listener.
 * ConnectSaver starts the saver form on its own STA thread and accepts its connection. It expects
 * an OCSS:CONNACK frame, sends any setup frames followed by CONNOK, and then polls m_bConnected.
 * Frames are ASCII text between a 0x0B start byte and a 0x0A end byte, and ReadFrame skips
 * heartbeat frames. A separate test checks that ConfDataset reads back an item it has just set.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace ScreenSaver.Tests
{
	public class ScreenSaverTests
	{
		[Fact]
		public void ScreenSaverShakesHandsAndDialsTheEmergencyNumberOnEnter()
		{
			// The screen saver connects to the client's screen-saver manager on this machine.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 4001);
			listener.Start();
			try
			{
				Thread ui;
				TcpClient peer;
				// This frame is sent before CONNOK and gives the saver the number 112. Enter later
				// sends that number back in the OCSS:CALLBYPASSNUMBER:112 frame.
				Siemens.OptiClient.ScreenSaver.ScreenSaver saver = ConnectSaver(listener, out ui, out peer, "OCPI;EMERGENCYNUMBER;112");
				using (peer)
				{
					NetworkStream stream = peer.GetStream();

					// Enter asks whether to dial the number; the answer is Yes.
					saver.BeginInvoke((MethodInvoker)delegate
					{
						// The timer is created on the saver's UI thread, so its Tick still fires
						// while the modal question runs its own message loop. Every 200 ms it
						// looks for a modal form and, once it finds one, answers it with Yes.
						System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
						answer.Interval = 200;
						answer.Tick += delegate
						{
							foreach (Form form in System.Windows.Forms.Application.OpenForms)
							{
								if (form.Modal)
								{
									answer.Stop();
									form.DialogResult = DialogResult.Yes;
									break;
								}
							}
						};
						answer.Start();
						// OnKeyDown is protected, so it is called through reflection. This
						// simulates Return without needing focus or real input.
						typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(saver, new object[] { new KeyEventArgs(Keys.Return) });
					});
					Assert.Equal("OCSS:CALLBYPASSNUMBER:112", ReadFrame(stream));
					// After dialing, the saver ends the connection with CONNFIN, and its UI thread
					// then finishes, which the Join checks.
					Assert.Equal("OCSS:CONNFIN", ReadFrame(stream));
				}
				Assert.True(ui.Join(20000));
			}
			finally
			{
				listener.Stop();
			}
		}

		[Fact]
		public void ScreenSaverStopsReceivingWhenTheClientClosesTheConnection()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 4001);
			listener.Start();
			try
			{
				Thread ui;
				TcpClient peer;
				Siemens.OptiClient.ScreenSaver.ScreenSaver saver = ConnectSaver(listener, out ui, out peer);
				peer.Close();
				// The receive thread is held in a private field that is read through reflection.
				// It has to end within 5 seconds after the peer closes the socket.
				Thread receive = (Thread)typeof(Siemens.OptiClient.ScreenSaver.ScreenSaver).GetField("thSocketReceive", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(saver);
				Assert.True(receive.Join(5000));
				// Close has to run on the saver's UI thread. Once the form closes, Application.Run
				// returns and the ui thread can end.
				saver.Invoke((MethodInvoker)saver.Close);
				Assert.True(ui.Join(20000));
			}
			finally
			{
				listener.Stop();
			}
		}

		[Fact]
		public void ConfDatasetReadItemHandsBackTheValueSetOnANewNode()
		{
			Siemens.OptiClient.ConfDataset ds = new Siemens.OptiClient.ConfDataset("Test");
			// SetItem creates the Startup/Server node. ReadItem then returns the value through its
			// ref argument and returns true.
			Assert.True(ds.SetItem("Startup/Server", "pbx"));
			string sValue = "";
			Assert.True(ds.ReadItem("Startup/Server", ref sValue));
			Assert.Equal("pbx", sValue);
		}

		/// <summary>
		/// Runs the screen saver on its own UI thread, accepts its connection, sends the messages
		/// and then CONNOK, and waits until the saver counts itself connected.
		/// </summary>
		private static Siemens.OptiClient.ScreenSaver.ScreenSaver ConnectSaver(TcpListener listener, out Thread ui, out TcpClient peer, params string[] messages)
		{
			Siemens.OptiClient.ScreenSaver.ScreenSaver saver = null;
			// The saver is created on the new thread, so the polling loop below has to allow for
			// it still being null.
			ui = new Thread(() =>
			{
				saver = new Siemens.OptiClient.ScreenSaver.ScreenSaver();
				System.Windows.Forms.Application.Run(saver);
			});
			ui.IsBackground = true;
			// Windows Forms requires a single-threaded apartment, and the apartment state must be
			// set before Start.
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			Task<TcpClient> accept = listener.AcceptTcpClientAsync();
			Assert.True(accept.Wait(20000));
			peer = accept.Result;
			// The receive timeout keeps ReadFrame from blocking forever if the saver stops
			// sending.
			peer.ReceiveTimeout = 20000;
			NetworkStream stream = peer.GetStream();
			Assert.Equal("OCSS:CONNACK", ReadFrame(stream));
			foreach (string sMessage in messages)
				Send(stream, sMessage);
			Send(stream, "OCPI;CONNOK");
			// The loop waits at most 400 × 50 ms = 20 seconds.
			for (int i = 0; i < 400 && (saver == null || !saver.m_bConnected); i++)
				Thread.Sleep(50);
			Assert.True(saver.m_bConnected);
			return saver;
		}

		private static void Send(NetworkStream stream, string sMessage)
		{
			// Each outgoing frame is the 0x0B byte, the ASCII text and then the 0x0A byte.
			// ReadFrame expects the same layout.
			byte[] data = Encoding.ASCII.GetBytes("\x0B" + sMessage + "\x0A");
			stream.Write(data, 0, data.Length);
		}

		/// <summary>
		/// Reads the next frame other than a heartbeat.
		/// </summary>
		private static string ReadFrame(NetworkStream stream)
		{
			StringBuilder sb = new StringBuilder();
			while (true)
			{
				int b = stream.ReadByte();
				// ReadByte returns -1 at the end of the stream, so a closed connection fails the
				// test instead of looping forever.
				Assert.NotEqual(-1, b);
				// A start byte clears the buffer, so any bytes before it are dropped. At the end
				// byte, a heartbeat is thrown away and reading goes on.
				if (b == 0x0B)
					sb.Length = 0;
				else if (b != 0x0A)
					sb.Append((char)b);
				else if (sb.ToString() != "OCSS:HEARTBEAT")
					return sb.ToString();
			}
		}
	}
}
