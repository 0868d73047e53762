/*
 * Declares the abstract service through which alerts are created, deleted, updated and queried,
 * along with the available notification types, trigger types and trigger values. Subclasses
 * implement the operations and report changes by calling the protected On methods. Each On method
 * raises the matching event with the affected alerts in a TellMeWhenListEventArgs. A license flag,
 * false by default, sits beside these as a virtual property.
 */
using System;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.Plugins;

namespace Siemens.OptiClient.TellMeWhenService
{
	public abstract class TellMeWhenService : Siemens.OptiClient.Plugins.Services.Service {

		public event EventHandler<TellMeWhenListEventArgs> TellMeWhenAdded;
		public event EventHandler<TellMeWhenListEventArgs> TellMeWhenDeleted;
		public event EventHandler<TellMeWhenListEventArgs> TellMeWhenUpdated;
		public event EventHandler<TellMeWhenListEventArgs> TellMeWhenTriggered;
		
		public TellMeWhenService(Siemens.OptiClient.Plugins.Plugin plugin, string sId, string sText) : base(plugin, sId, sText) {}
		
		
		public abstract void CreateTellMeWhen(TellMeWhenInfo tellMeWhenInfo);
		public abstract void DeleteTellMeWhen(TellMeWhenInfo tellMeWhenInfo);
		public abstract void UpdateTellMeWhen(TellMeWhenInfo tellMeWhenInfo);
		public abstract TellMeWhenInfo[] GetAllTellMeWhen();
		public abstract TellMeWhenInfo GetTellMeWhenByContact(Contact cntct);
		public abstract TellMeWhenNotificationType[] GetNotificationTypes();
		public abstract TriggerType[] GetTriggerTypes();
		/// <summary>
		/// Trigger values are requested per trigger type, so a caller first picks a type from
		/// GetTriggerTypes.
		/// </summary>
		public abstract TriggerValue[] GetTriggerValues(TriggerType triggerType);

		/// <summary>
		/// Raising an event with no subscribers would throw NullReferenceException, hence the null
		/// check. An override that skips the base call leaves subscribers unnotified.
		/// </summary>
		protected virtual void OnTellMeWhenAdded(TellMeWhenListEventArgs e) {
			if (TellMeWhenAdded != null)
				TellMeWhenAdded(this, e);
		}

		protected virtual void OnTellMeWhenDeleted(TellMeWhenListEventArgs e) {
			if (TellMeWhenDeleted != null)
				TellMeWhenDeleted(this, e);
		}

		protected virtual void OnTellMeWhenUpdated(TellMeWhenListEventArgs e) {
			if (TellMeWhenUpdated != null)
				TellMeWhenUpdated(this, e);
		}

		protected virtual void OnTellMeWhenTriggered(TellMeWhenListEventArgs e) {
			if (TellMeWhenTriggered != null)
				TellMeWhenTriggered(this, e);
		}
		/// <summary>
		/// The property is virtual, so a subclass may compute the license state instead of using
		/// this field.
		/// </summary>
		private  bool m_bLicenseTellMeWhen=false;
		public virtual  bool LicenseTellMeWhen
		{
			get{ return m_bLicenseTellMeWhen;}
			set{ m_bLicenseTellMeWhen=value;}
		}

	}

}
