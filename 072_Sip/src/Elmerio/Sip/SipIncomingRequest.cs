using System;
using Elmerio.EventHandling;

using m5t;

namespace Elmerio.Sip
{
	// Wrapper for incomming request.
	public partial class SipIncomingRequest
	{
		private bool					_proceeding;

		private object					_syncRoot;

		unsafe private ISipServerEventControl*	_serverEventControl;

		private bool					_disposed;
		private string					_method;
		unsafe private CHeaderList*		_headers;
		private byte[]					_content;

		private SipThreadInvocation		_threadInvocation;
		//DEBUG
		private void Trace (string format, params object[] args) {
			TraceHelper.Trace(this, format, args);
		}
		// Public methods.
		unsafe public void ResponseProvisional (uint code) {
			// Lock this instance.
			System.Threading.Monitor.Enter(_syncRoot);
			try {
				// Check if disposed.
				if (_disposed) throw new Exception("request is disposed");
				// Check for proceeding state.
				if (_proceeding==false) throw new Exception("the request is not proceeding");
				// Check response code.
				if (code>=200) throw new Exception("provisional responses must be less 200");    
            
				// Without a server event control nothing is sent, and the request stays
				// proceeding.
				if (_serverEventControl!=null) {
					Trace("responding request with code '{0}'", code);
					// The send runs through the stack's own thread while this lock is held; code
					// is a uint, as the delegate takes.
					_threadInvocation.Invoke(
						new SipIncomingRequest_InternalSendResponseDelegate(InternalSendResponse),
						new object[] {code, null, null});
				}            
				// A provisional response keeps the request proceeding.
				_proceeding= true;
			}
			finally {
				// Unlock this instance.
				System.Threading.Monitor.Exit(_syncRoot);
			}
		}  
		/// <summary>
		/// The enum value is passed through as the numeric response code.
		/// </summary>
		public void ResponseProvisional (SipSessionProceedingState code) {
			ResponseProvisional((uint)code);
		}      		
		public void ResponseSuccess () {
			ResponseFinal(200);
		}
		unsafe public void ResponseFinal (uint code, byte[] content, string contentType) {
			// Lock this instance.
			System.Threading.Monitor.Enter(_syncRoot);
			try {
				// Check if disposed.
				if (_disposed) throw new Exception("request is disposed");
				// Check for proceeding state.
				if (_proceeding==false) throw new Exception("the request is not proceeding");
				// Check response code.
				if (code<200) throw new Exception("provisional responses must be >= 200");
            
				if (_serverEventControl!=null) {
					Trace("responding request with code '{0}' ...", code);
					_threadInvocation.Invoke(
						new SipIncomingRequest_InternalSendResponseDelegate(InternalSendResponse),
						new object[] {code, content, contentType});
				}
				// Set new state.
				_proceeding= false;
			}
			finally {
				// Unlock this instance.
				System.Threading.Monitor.Exit(_syncRoot);
			}
		}
		public void ResponseFinal (uint code) {
			// Sends the final code with no body and no content type.
			ResponseFinal(code, null, null);
		}      

		// Predefined accessors.
		public bool IsProceeding {
			// Read under the lock so the answer agrees with concurrent responders; throws once
			// disposed.
			get {
				bool result;
				// Lock this instance.
				System.Threading.Monitor.Enter(_syncRoot);
				try {
					// Check if disposed.
					if (_disposed) throw new Exception("request is disposed");
					result= _proceeding;
				}
				finally {
					// Unlock this instance.
					System.Threading.Monitor.Exit(_syncRoot);
				}
				return result;
			}
		}
		public byte[] Content {
			get { return _content; }
		}
		public string Method {
			get { return _method; }
		}
	}
}
