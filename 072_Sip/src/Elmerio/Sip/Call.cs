using System;

namespace Elmerio.Sip
{
	internal class InvokeData
	{
		public int state;
		public System.Delegate CallbackDelegate;
		public Object[] Parameters;
		public Object returnValue;
	}
	
	/// <summary>
	/// Base for "fmtp-attribues". The fmtp-attribute contains additional paramter information
	/// like bitrates and codec profiles. It is used to decribe the codec. This class needs 
	/// to be implemented by media codecs, since each codec must implement it's own 
	/// attribute decoding rules.
	/// </summary>
	public class SipMediaFmtpAttribute
	{
		protected SipMediaFmtpAttribute()
		{
			
		}
	}

	/// <summary>
	/// Base for "rtpmap" table. This class is used when generating requests and responses 
	/// with rtpmap to remote end.
	/// </summary>
	public class SipMediaPayloadType
	{
		#region Members
                internal SipMediaEncoding _encoding;
		internal string _encodingName;
		internal int _encodingParameters;
		internal int _payloadNumber;
		internal SipMediaFmtpAttribute _fmtpAttribute;
                #endregion

                #region Construction

		/// <summary>
		/// Constructor for dynamic codecs.
		/// </summary>
		/// <param name="encodingName">Name of enoding. ex: PCMU</param>
		/// <param name="encodingParameters">Encoding parameters. Usually numer of audio channels.</param>
		/// <param name="payloadNumber">PayloadNumber to bind encoding to.</param>
		/// <param name="fmtpAttribute">Optional FMTP attribute</param>
		public SipMediaPayloadType(SipMediaEncoding encoding,string encodingName, int encodingParameters, int payloadNumber, SipMediaFmtpAttribute fmtpAttribute)
		{
			_encoding = encoding;
			_encodingName	  = encodingName;
			_encodingParameters  = encodingParameters;
			_payloadNumber = payloadNumber;
			_fmtpAttribute   = fmtpAttribute;
		}

		/// <summary>
		/// Constructor for static codecs.
		/// </summary>
		/// <param name="fmtpAttribute">Optional FMTP attribute.</param>
		public SipMediaPayloadType(SipMediaEncoding encoding,SipMediaFmtpAttribute fmtpAttribute)
		{
			_encoding = encoding; 
			_encodingName	  = null;
			// -1 marks the payload number and parameters as unset for static codecs, whose name
			// stays null.
			_encodingParameters  = -1;
			_payloadNumber = -1;
			_fmtpAttribute = fmtpAttribute;
		}

		/// <summary>
		/// Constructor for static codecs taking no FMTP attribute.
		/// </summary>
		public SipMediaPayloadType(SipMediaEncoding encoding)
		{
			_encoding = encoding;
			_encodingName	  = null;
			_encodingParameters  = -1;
			_payloadNumber = -1;
			_fmtpAttribute = null;
		}

                #endregion

                #region Properties

		/// <summary>
		/// FMTP attribute if codec supports it.
		/// </summary>
		public SipMediaFmtpAttribute FmtpAttribute
		{
			get { return _fmtpAttribute; }
		}

		/// <summary>
		/// Used in rtpmap to get the payload for the specified codec.
		/// </summary>
		public int PayloadNumber
		{
			get{return _payloadNumber;}
		}

		/// <summary>
		/// Returns the encoding ID this class represents.
		/// </summary>
		public SipMediaEncoding Encoding
		{
			get{return _encoding;}
		}

		/// <summary>
		/// Returns the encoding name if dynamic and null if static.
		/// </summary>
		public string EncodingName
		{
			get{return _encodingName;}
		}

		/// <summary>
		/// Returns the encoding parameters. used with dynamic codecs.
		/// </summary>
		public int EncodingParameters
		{
			get{return _encodingParameters;}
		}

		#endregion
	}	
	
	/// <summary>
	/// This class holds SIP URI.
	/// </summary>
	/// <remarks>
	/// This class is serializable. It means that can be passed to another AppDomain.
	/// </remarks>
	[Serializable()]
	public partial class SipURI
	{		
                #region Members

		private SipProtocol _protocol;
		private string	_user;
		private string	_host;
		private int 	_port;
		private string	_uri;
                #endregion

                #region Construction

		/// <remarks>
		/// This is copy constructor.
		/// </remarks>
		public SipURI(SipURI sipuri)
		{
			// Copies each field from the source; a null source throws.
			_host = sipuri._host;
			_port = sipuri._port;
			_protocol = sipuri._protocol;
			_user = sipuri._user;
			_uri = sipuri._uri;
		}

		/// <summary>
		/// Constructor for sip-uri.
		/// </summary>
		/// <param name="uri">
		/// Sip-uri.
		/// </param>
		/// <exception cref="SipException">Thrown when some error in URI.</exception>
		public SipURI(string	uri)
		{
			// Surrounding whitespace is removed before parsing, and the trimmed text is what gets
			// stored. A null argument throws.
			uri = uri.Trim();
			_protocol = SipProtocol.Sip;
			parse(uri);
			_uri = uri;
		}

		public SipURI()
		{
			_protocol = SipProtocol.Sip;
			// The user and host start empty, so this URI fails Validate and IsValid until both are
			// set.
			_user = "";	
			_host = "" ;
			_port = 5060; // Default port
			_uri  = "";
		}

                #endregion

                #region Methods

		/// <summary>
		/// Returns normalized sip-uri string. Casts SIP protocol part to lower case.
		/// </summary>
		public override string ToString()
		{
			return URI;
		}

		/// <summary>
		/// Validates if the URI is ok.
		/// </summary>
		/// <exception cref="SipException">Thrown if URI is invalid and contains describing message.</exception>
		public void Validate()
		{
			// Validate and IsValid apply the same three rules and must be kept in step.
			if (String.IsNullOrEmpty(_user))
				throw new SipException("Invalid URI: No username specified");
			if (String.IsNullOrEmpty(_host))
				throw new SipException("Invalid URI: No host specified");
			if (_port < 0 || _port > 65535)
				throw new SipException("Invalid port in URI");
		}

		/// <summary>
		/// Returns true if URI is ok and false if it is not. 
		/// </summary>
		public bool IsValid()
		{
			if (String.IsNullOrEmpty(_user))
				return false;
			if (String.IsNullOrEmpty(_host))
				return false;
			if (_port < 0 || _port > 65535)
				return false;
			return true;
		}

                #endregion

                #region Properties

		/// <summary>
		/// Gets/sets the sip-uri.
		/// </summary>
		public string URI
		{
			// Only parse runs here, so _uri keeps the text from construction; the getter never
			// reads _uri.
			set{parse(value);}
			get
			{		
				string s = null;
					
				s = _user;

				// The enum name is lower-cased, so SipProtocol.Sip is written as "sip".
				s = _protocol.ToString().ToLower() + ":" + s;

				// An empty host drops the "@", leaving "sip:user:5060". A null host throws here.
				s += _host.Length > 0 ? "@" + _host : "";

				s += _port > 0 ? ":" + _port.ToString() : ":5060";

				return s;
			}
		}
		
		/// <summary>
		/// Returns the username part of sip-uri.
		/// </summary>
		public string User
		{
			get{return _user;}
			set {
                            if (String.IsNullOrEmpty(value) == true)
                                throw new SipException("User part of sip-uri cannot be empty.");
                            _user = value;
			}

                }
			
		/// <summary>
		/// Returns host part of sip-uri. For example 10.0.21.10
		/// </summary>
		public string Host
		{
			get{return _host;}
			set{_host = value;}
		}

		/// <summary>
		/// Returns the port part of sip-uri.
		/// </summary>
		public int Port
		{
			get{return _port;}
			// No range check here; a port outside 0 to 65535 is only caught by Validate or
			// IsValid.
			set{_port=value;}
		}

		/// <summary>
		/// Gets the protocol part of sip-uri. For example, sip , sips
		/// </summary>
		public SipProtocol Protocol
		{
			get{return _protocol;}
			set{_protocol=value;}                        
		}
		#endregion


		#region Overrides
		
		/// <summary>
		/// Equality is on the normalized text, so a URI with port 0 equals the same URI with port
		/// 5060. Any object whose ToString yields the same text also compares equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj != null && ToString().Equals(obj.ToString());
		}
		
		/// <summary>
		/// Hashes the same text Equals compares, so equal URIs always hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}

		
                #endregion
                
    }
}
