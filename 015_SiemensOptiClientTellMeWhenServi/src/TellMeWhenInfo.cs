/*
 * Holds one alert definition: the observing and observed user IDs, the trigger type and value that
 * fire it, the delivery type, an expiry time and e-mail text. Values arrive through the full
 * constructor or the settable properties. Clear resets most fields, and Clone returns a shallow
 * copy whose reference-type members are shared with the original.
 */
using System;
using Siemens.OptiClient.Base.Contacts;

namespace Siemens.OptiClient.TellMeWhenService
{
	public class TellMeWhenInfo : ICloneable
	{
		/// <summary>
		/// Expiry value of an alert that stays until it happens; the constructor turns it into
		/// DateTime.MaxValue, any other value is taken as ticks.
		/// </summary>
		public const long EXPIRY_UNTIL_IT_HAPPENS = -99999;

		private string tellMeWhenID;
		
		private string	observingUserID;

		private string  observedUserID;

		private Contact observedUserContactInfo;

		private	TriggerType observedTriggerType;

		private	TriggerValue observedTriggerValue;

		private	DateTime notificationExpiryDateTime;

		private	TellMeWhenNotificationType notificationType;

		/// <summary>
		/// Defaults to a single space rather than null; Clear overwrites it with null.
		/// </summary>
		private string emailSubject = " ";

		private string emailBody = " ";

		private TimeSpan setTMWTimeSpan;
		
		public TellMeWhenInfo()
		{
		}

		/// <summary>
		/// emailSubject and emailBody keep their single-space defaults.
		/// </summary>
		public TellMeWhenInfo(string tellMeWhenIDvalue,string observingUserValue, string observedUserValue,TriggerType observedTriggerTypeValue, TriggerValue observedTriggerValueValue, long expiryTimeValue, TellMeWhenNotificationType notificatioTypeValue, Contact obserUserContactInfoVal, TimeSpan setTMWTimeSpanVal)
		{
			tellMeWhenID = tellMeWhenIDvalue;
			this.observingUserID = observingUserValue;
			this.observedUserID = observedUserValue;
			this.observedTriggerType = observedTriggerTypeValue;
			this.observedTriggerValue = observedTriggerValueValue;
			// A value of 0 gives DateTime.MinValue. A negative value other than the sentinel makes
			// the DateTime constructor throw ArgumentOutOfRangeException.
			this.notificationExpiryDateTime = expiryTimeValue == EXPIRY_UNTIL_IT_HAPPENS ? DateTime.MaxValue : new DateTime(expiryTimeValue);
			this.notificationType = notificatioTypeValue;
			this.observedUserContactInfo = obserUserContactInfoVal;
			this.setTMWTimeSpan = setTMWTimeSpanVal;
		}

		public string TellMeWhenID
		{
			get {return tellMeWhenID;}
			set {tellMeWhenID = value;}
		}

		public string ObservingUserID
		{
			get {return observingUserID;}
			set {observingUserID = value;}
		}

		/// <summary>
		/// Reads and writes observedUserID, even though the property name differs from the field
		/// name.
		/// </summary>
		public string ContactUserID
		{
			get {return observedUserID;}
			set {observedUserID = value;}
		}

		public TriggerType TriggerType
		{
			get {return observedTriggerType;}
			set {observedTriggerType = value;}
		}

		public TriggerValue TriggerValue
		{
			get {return observedTriggerValue;}
			set {observedTriggerValue = value;}
		}

		public DateTime NotificationExpiryDateTime
		{
			get {return notificationExpiryDateTime;}
			set {notificationExpiryDateTime = value;}
		}

		public TellMeWhenNotificationType NotificationType
		{
			get {return notificationType;}
			set {notificationType = value;}
		}
		
		public Siemens.OptiClient.Base.Contacts.Contact ContactInfo
		{
			get { return observedUserContactInfo; }
			set { observedUserContactInfo = value; }
		}

		/// <summary>
		/// Wraps setTMWTimeSpan, which is stored separately from notificationExpiryDateTime; no
		/// code here derives one from the other.
		/// </summary>
		public TimeSpan SetTMWExpiry
		{
			get {return setTMWTimeSpan;}
			set {setTMWTimeSpan = value;}
		}

		public string EmailSubject
		{
			get {	return emailSubject;}
			set {	emailSubject = value;}
		}

		public string EmailBody
		{
			get {	return emailBody; }
			set {	emailBody = value;}		
		}

		/// <summary>
		/// True when the expiry lies more than two days after the current local time. The
		/// sentinel's DateTime.MaxValue therefore always yields true, while an expiry one day ahead
		/// yields false.
		/// </summary>
		public bool IsItForEver
		{
			get
			{
				DateTime TMWExpiryTime;
				TMWExpiryTime = notificationExpiryDateTime;
				if(TMWExpiryTime > System.DateTime.Now.AddDays(2.0))
					return true;
				else
					return false;
				
			}
		}
		
		/// <summary>
		/// notificationExpiryDateTime keeps its value. The e-mail fields become null, not the
		/// single-space default a new instance starts with.
		/// </summary>
		public void Clear()
		{
			notificationType =  null;
			observedUserID =  null;
			observedTriggerType =  null;
			observedTriggerValue =  null;
			observingUserID =  null;
			tellMeWhenID =  null;
			ContactInfo = null;
			SetTMWExpiry = new TimeSpan();
			emailBody = null;
			emailSubject = null;
		}

		/// <summary>
		/// MemberwiseClone copies fields shallowly, so the clone shares the same Contact,
		/// TriggerType, TriggerValue and notification type objects with the original.
		/// </summary>
		public object Clone()
		{
			return (TellMeWhenInfo) this.MemberwiseClone();
		}
	}
}
