// Stand-in for the SIP stack (Elmerio.Sip, 072's managed wrapper over the native m5t library, which
// cannot be had here). It is its own registrar: a line registers its user with the engine that made
// it. A call to a user registered at the engine reaches that line as an incoming session; a call to
// any other address is answered by a far end that the engine plays from its own state: it rings
// after RingDelay, answers after AnswerDelay, confirms hold and retrieve, takes a clear, and on a
// REFER (blind transfer) calls the target itself, which it writes as a trace line to the console.
// All events come from the engine's own thread, one after the other, as from a SIP stack's thread.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Elmerio.Sip
{
	/// <summary>
	/// A SIP response: the status code and its reason phrase ("180 Ringing", "200 OK", "486 Busy
	/// Here"), to the method it answers ("INVITE", "HOLD" and "RETRIEVE" for the re-INVITEs,
	/// "REFER", "BYE").
	/// </summary>
	public class SipResponseEventArgs : EventArgs
	{
		public SipResponseEventArgs(string method, int code, string reason)
		{
			Method = method;
			Code = code;
			Reason = reason;
		}

		public string Method { get; private set; }
		public int Code { get; private set; }
		public string Reason { get; private set; }
	}

	/// <summary>
	/// The answer to a REGISTER: 200 once registered, 0 once unregistered.
	/// </summary>
	public class SipRegisterEventArgs : EventArgs
	{
		public SipRegisterEventArgs(int errorCode, string errorText)
		{
			ErrorCode = errorCode;
			ErrorText = errorText;
		}

		public int ErrorCode { get; private set; }
		public string ErrorText { get; private set; }
	}

	public class SipSessionEventArgs : EventArgs
	{
		public SipSessionEventArgs(SipSession session)
		{
			Session = session;
		}

		public SipSession Session { get; private set; }
	}

	/// <summary>
	/// The SIP stack of one user agent: its thread, its registrar and the far ends it plays.
	/// </summary>
	public class SipEngine : IDisposable
	{
		private readonly List<KeyValuePair<DateTime, Action>> _queue = new List<KeyValuePair<DateTime, Action>>();
		private readonly Dictionary<string, SipLine> _registrar = new Dictionary<string, SipLine>(StringComparer.OrdinalIgnoreCase);
		private readonly Thread _thread;
		private bool _disposed;

		public SipEngine(string host, int port)
		{
			Host = string.IsNullOrEmpty(host) ? "127.0.0.1" : host;
			Port = port > 0 ? port : 5060;
			RingDelay = 200;
			AnswerDelay = 1000;
			_thread = new Thread(Run) { IsBackground = true, Name = "SipEngine" };
			_thread.Start();
		}

		public string Host { get; private set; }
		public int Port { get; private set; }

		/// <summary>Milliseconds the far end takes to ring (180) after an INVITE.</summary>
		public int RingDelay { get; set; }

		/// <summary>Milliseconds the far end takes to answer (200) after an INVITE.</summary>
		public int AnswerDelay { get; set; }

		public SipLine CreateLine(string user, string domain)
		{
			return new SipLine(this, user, domain);
		}

		/// <summary>
		/// Runs the action on the engine's thread after the delay (milliseconds).
		/// </summary>
		public void Post(Action action, int delay = 0)
		{
			lock (_queue)
			{
				DateTime due = DateTime.UtcNow.AddMilliseconds(delay);
				int i = _queue.Count;
				while (i > 0 && _queue[i - 1].Key > due)
					i--;
				_queue.Insert(i, new KeyValuePair<DateTime, Action>(due, action));
				Monitor.Pulse(_queue);
			}
		}

		public void Dispose()
		{
			lock (_queue)
			{
				_disposed = true;
				_queue.Clear();
				Monitor.Pulse(_queue);
			}
			lock (_registrar)
				_registrar.Clear();
		}

		internal void Bind(SipLine line, bool bind)
		{
			lock (_registrar)
			{
				if (bind)
					_registrar[line.User] = line;
				else if (_registrar.ContainsKey(line.User) && _registrar[line.User] == line)
					_registrar.Remove(line.User);
			}
		}

		/// <summary>
		/// Routes an INVITE: to the line registered for the target user, else to a far end.
		/// </summary>
		internal void Route(SipSession caller, string target)
		{
			SipLine callee;
			lock (_registrar)
				_registrar.TryGetValue(UserOf(target), out callee);
			caller.Remote = target;

			if (callee != null)
			{
				SipSession session = new SipSession(this, callee, caller.Line.User, true);
				session.Peer = caller;
				caller.Peer = session;
				callee.OnIncoming(session);
				return;
			}

			// The far end rings and answers unless the call is cancelled first.
			Post(delegate { if (!caller.Ended) caller.OnResponse("INVITE", 180, "Ringing"); }, RingDelay);
			Post(delegate
			{
				if (!caller.Ended)
				{
					caller.Established = true;
					caller.OnResponse("INVITE", 200, "OK");
				}
			}, Math.Max(RingDelay, AnswerDelay));
		}

		internal static string UserOf(string target)
		{
			string user = target;
			int colon = user.IndexOf(':');
			if (colon >= 0 && !user.StartsWith("+"))
				user = user.Substring(colon + 1);
			int at = user.IndexOf('@');
			return at >= 0 ? user.Substring(0, at) : user;
		}

		private void Run()
		{
			while (true)
			{
				Action action = null;
				lock (_queue)
				{
					while (!_disposed && action == null)
					{
						if (_queue.Count == 0)
						{
							Monitor.Wait(_queue);
							continue;
						}
						TimeSpan wait = _queue[0].Key - DateTime.UtcNow;
						if (wait > TimeSpan.Zero)
						{
							Monitor.Wait(_queue, wait);
							continue;
						}
						action = _queue[0].Value;
						_queue.RemoveAt(0);
					}
					if (_disposed)
						return;
				}
				try
				{
					action();
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine("SipEngine: " + ex);
				}
			}
		}
	}

	/// <summary>
	/// One user (address of record) of the engine: registers and places and takes calls.
	/// </summary>
	public class SipLine
	{
		private readonly SipEngine _engine;

		internal SipLine(SipEngine engine, string user, string domain)
		{
			_engine = engine;
			User = user;
			Domain = domain;
		}

		public event EventHandler<SipRegisterEventArgs> RegisterStateChanged;
		public event EventHandler<SipSessionEventArgs> IncomingSession;

		public string User { get; private set; }
		public string Domain { get; private set; }
		public bool Registered { get; private set; }

		public void Register(int expires)
		{
			_engine.Post(delegate
			{
				_engine.Bind(this, true);
				Registered = true;
				if (RegisterStateChanged != null)
					RegisterStateChanged(this, new SipRegisterEventArgs(200, "OK"));
			});
		}

		public void Unregister()
		{
			_engine.Post(delegate
			{
				_engine.Bind(this, false);
				Registered = false;
				if (RegisterStateChanged != null)
					RegisterStateChanged(this, new SipRegisterEventArgs(0, "Unregistered"));
			});
		}

		/// <summary>
		/// A new outgoing dialog to the target (a number, user or SIP address); Invite starts it.
		/// </summary>
		public SipSession CreateSession(string target)
		{
			return new SipSession(_engine, this, target, false);
		}

		internal void OnIncoming(SipSession session)
		{
			if (IncomingSession != null)
				IncomingSession(this, new SipSessionEventArgs(session));
			else
				session.Reject(480, "Temporarily Unavailable");
		}
	}

	/// <summary>
	/// One dialog. The methods send requests and responses; the events report what the other side
	/// sends. With a far end, Peer is null and the engine answers for it.
	/// </summary>
	public class SipSession
	{
		private readonly SipEngine _engine;

		internal SipSession(SipEngine engine, SipLine line, string remote, bool incoming)
		{
			_engine = engine;
			Line = line;
			Remote = remote;
			Incoming = incoming;
		}

		public event EventHandler<SipResponseEventArgs> Response;
		public event EventHandler Terminated;
		public event EventHandler RemoteHoldChanged;

		public SipLine Line { get; private set; }
		public string Remote { get; internal set; }
		public bool Incoming { get; private set; }
		public bool Established { get; internal set; }
		public bool Ended { get; private set; }
		public bool RemoteHold { get; private set; }
		internal SipSession Peer { get; set; }

		/// <summary>Sends the INVITE of an outgoing dialog.</summary>
		public void Invite()
		{
			string target = Remote;
			_engine.Post(delegate { _engine.Route(this, target); });
		}

		/// <summary>180 Ringing to the caller.</summary>
		public void Ring()
		{
			Answer(180, "Ringing");
		}

		/// <summary>200 OK to the caller.</summary>
		public void Accept()
		{
			_engine.Post(delegate
			{
				if (Ended || Established)
					return;
				Established = true;
				Peer.Established = true;
				Peer.OnResponse("INVITE", 200, "OK");
			});
		}

		/// <summary>A final error response to the caller, e.g. 486 Busy Here or 603 Decline.</summary>
		public void Reject(int code, string reason)
		{
			Answer(code, reason);
		}

		/// <summary>302 Moved Temporarily: the caller's INVITE goes on to the target.</summary>
		public void Redirect(string target)
		{
			_engine.Post(delegate
			{
				if (Ended || Established)
					return;
				Ended = true;
				SipSession caller = Peer;
				caller.OnResponse("INVITE", 181, "Call Is Being Forwarded");
				_engine.Route(caller, target);
			});
		}

		public void Hold()
		{
			ReInvite("HOLD", true);
		}

		public void Retrieve()
		{
			ReInvite("RETRIEVE", false);
		}

		/// <summary>
		/// REFER of an established dialog (blind transfer): 202 Accepted, and the other side, the
		/// far end or the engine's user, calls the target as an INVITE of its own that the engine
		/// routes; the referring side then ends the dialog with Terminate.
		/// </summary>
		public void Refer(string target)
		{
			_engine.Post(delegate
			{
				if (Ended || !Established)
					return;
				string transferee = Peer != null ? Peer.Line.User : SipEngine.UserOf(Remote);
				Console.WriteLine("SipEngine: REFER from " + Line.User + " to " + transferee + ": transfer to " + target);
				OnResponse("REFER", 202, "Accepted");
				_engine.Route(new SipSession(_engine, new SipLine(_engine, transferee, Line.Domain), target, false), target);
			});
		}

		/// <summary>BYE, or CANCEL before the call is answered.</summary>
		public void Terminate()
		{
			_engine.Post(delegate
			{
				if (Ended)
					return;
				Ended = true;
				OnResponse("BYE", 200, "OK");
				if (Peer != null && !Peer.Ended)
				{
					Peer.Ended = true;
					if (Peer.Terminated != null)
						Peer.Terminated(Peer, EventArgs.Empty);
				}
			});
		}

		internal void OnResponse(string method, int code, string reason)
		{
			if (code >= 300 && method == "INVITE")
				Ended = true;
			if (Response != null)
				Response(this, new SipResponseEventArgs(method, code, reason));
		}

		private void Answer(int code, string reason)
		{
			_engine.Post(delegate
			{
				if (Ended || Established)
					return;
				if (code >= 300)
					Ended = true;
				Peer.OnResponse("INVITE", code, reason);
			});
		}

		private void ReInvite(string method, bool hold)
		{
			_engine.Post(delegate
			{
				if (Ended || !Established)
					return;
				if (Peer != null)
				{
					Peer.RemoteHold = hold;
					if (Peer.RemoteHoldChanged != null)
						Peer.RemoteHoldChanged(Peer, EventArgs.Empty);
				}
				OnResponse(method, 200, "OK");
			});
		}
	}
}
