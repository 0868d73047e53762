/*
 * Event arguments that carry either a contact or an existing TellMeWhenInfo; each constructor sets
 * one field and leaves the other null.
 */
using System;
using Siemens.OptiClient.Base.Contacts;

namespace Siemens.OptiClient.TellMeWhenService
{
	public class TellMeWhenEventArgs : EventArgs
	{
		private		TellMeWhenInfo				tellMeWhenToEdit;
		private		Siemens.OptiClient.Base.Contacts.Contact	contact;

		public TellMeWhenEventArgs(Siemens.OptiClient.Base.Contacts.Contact contact)
		{
			this.tellMeWhenToEdit = null;
			this.contact = contact;
		}

		/// <summary>
		/// A handler can tell which constructor was used by checking which property is non-null.
		/// </summary>
		public TellMeWhenEventArgs(TellMeWhenInfo tellMeWhenToEdit)
		{
			this.tellMeWhenToEdit = tellMeWhenToEdit;
			this.contact = null;
		}
			
		public TellMeWhenInfo TellMeWhenToEdit
		{
			get {return tellMeWhenToEdit;}
		}

		public Siemens.OptiClient.Base.Contacts.Contact Contact
		{
			get {return contact;}
		}
	}
}
