/*
 * Edits a contact's list of SIP addresses, checking them against the SIP pattern. Before the base
 * applies the list, ApplyChanges turns each entered address (sub-item 1) into a
 * Siemens.Runtime.Uri built with the "SIP" scheme and the default domain. It writes that Uri's
 * Address into sub-item 2.
 */
using System;
using System.Text;
using Siemens.Runtime;
using Siemens.OptiClient.Config;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;

namespace Siemens.OptiClient.PhoneProviderUtils.ConnectionService
{
	public class SIPCommAddrConnectionServicePropertiesDialog : Siemens.OptiClient.Base.CommAddrsEditControl
	{
		[Obsolete("Please use SIPCommAddrConnectionServicePropertiesDialog(string sDefaultDomain, string sFormat, Base.Contacts.Contact contact)")]
		public SIPCommAddrConnectionServicePropertiesDialog(string sDefaultDomain, string sFormat, int iContactId)
			: this(sDefaultDomain, sFormat, ContactManager.Contacts.GetItem(iContactId) ) {}
		/// <summary>
		/// Passed to each Uri in ApplyChanges; it stays empty unless a constructor sets it.
		/// </summary>
		private string m_sDefaultDomain = "";

		public SIPCommAddrConnectionServicePropertiesDialog(string sDefaultDomain, 
																		 string sFormat, 
																		 Siemens.OptiClient.Base.Contacts.Contact contact) :
			base(sFormat, contact, Lng.GetString("SipFunctionalProvider", "labelSip.Text", "SIP-Adresse"))
		{
			m_sDefaultDomain = sDefaultDomain;
			this.ValidValueRegExpr = RegExpr.Sip;
			this.MsgInvalidValue = Lng.GetString("SIPFunctionalProvider", "msgboxSipInvalid", "Bitte geben Sie eine gültige SIP-Adresse ein.");
		}

		public override bool ApplyChanges()
		{
			for (int i = 0; i < listviewAddr.Items.Count; i++)
			{
				string sAddress = listviewAddr.Items[i].SubItems[1].Text;
				// Each address is rebuilt on every apply, so sub-item 2 always follows the current
				// text of sub-item 1.
				Siemens.Runtime.Uri uri = new Siemens.Runtime.Uri(sAddress, "SIP", m_sDefaultDomain);
				sAddress = uri.Address;
				listviewAddr.Items[i].SubItems[2].Text = sAddress;
			}
			return base.ApplyChanges();
		}
	}
}
