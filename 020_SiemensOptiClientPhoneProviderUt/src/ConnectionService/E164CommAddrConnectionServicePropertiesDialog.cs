/*
 * Edits a contact's list of phone numbers. Adding or changing an entry opens a
 * CommAddrConnectionServiceDetails dialog for it. ApplyChanges reads the entered number from
 * sub-item 1 of each row and writes its international form to sub-item 2, then lets the base apply
 * the list. The conversion first tries the address translator service, if one is set and
 * connected. If that fails or cannot be used, it falls back to E164Convert with the dialup
 * parameters. Without dialup parameters the rows are not converted.
 */
using System.Windows.Forms;
using System.Text;
using Siemens.Runtime;
using Siemens.OptiClient.Config;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Forms;

namespace Siemens.OptiClient.PhoneProviderUtils.ConnectionService
{
	public class E164CommAddrConnectionServicePropertiesDialog : Siemens.OptiClient.Base.CommAddrsEditControl
	{
		Siemens.OptiClient.PhoneProviderUtils.Param.Dialup m_paramDialup;
        /// <summary>
        /// Stays null when the constructor without a translator is used, so ApplyChanges then
        /// always uses E164Convert.
        /// </summary>
        private AddressTranslatorService m_serviceAddressTranslator;

		public E164CommAddrConnectionServicePropertiesDialog(Siemens.OptiClient.PhoneProviderUtils.Param.Dialup paramDialup, 
			                        string sFormat,
									Siemens.OptiClient.Base.Contacts.Contact contact,
                                    bool bRestrictedToE164) :
			base(sFormat, contact, Lng.GetString("PhoneProviderUtils", "labelE164.Text", "Rufnummer"))
		{
			m_paramDialup = paramDialup;
			// The pattern the details dialog accepts depends on bRestrictedToE164.
			this.ValidValueRegExpr = RegExpr.GetCanonical(bRestrictedToE164);
			this.MsgInvalidValue = Lng.GetString("PhoneProviderUtils", "msgboxE164Invalid", "Bitte geben Sie eine gültige Rufnummer ein.");
		}

        public E164CommAddrConnectionServicePropertiesDialog(Siemens.OptiClient.PhoneProviderUtils.Param.Dialup paramDialup,
                                    AddressTranslatorService serviceAddressTranslator,
                                    string sFormat,
                                    Siemens.OptiClient.Base.Contacts.Contact contact, 
                                    bool bRestrictedToE164) :
            base(sFormat, contact, Lng.GetString("PhoneProviderUtils", "labelE164.Text", "Rufnummer"))
        {
            m_paramDialup = paramDialup;
            m_serviceAddressTranslator = serviceAddressTranslator;
            this.ValidValueRegExpr = RegExpr.GetCanonical(bRestrictedToE164);
            this.MsgInvalidValue = Lng.GetString("PhoneProviderUtils", "msgboxE164Invalid", "Bitte geben Sie eine gültige Rufnummer ein.");
        }

		public override bool ApplyChanges()
		{
            // With no dialup parameters, sub-item 2 of each row keeps whatever it already held.
            if (m_paramDialup != null)
            {
                for (int i = 0; i < listviewAddr.Items.Count; i++)
                {
                    string sNumber = listviewAddr.Items[i].SubItems[1].Text;
                    if (m_serviceAddressTranslator != null && m_serviceAddressTranslator.IsConnected)
                    {
                        // The translator result is used only when Successful; a failed translation
                        // falls through to the E164Convert path below.
                        UriResultArgs urlResult = m_serviceAddressTranslator.ConvertToInternational(sNumber, AddressTranslatorService.InputModes.Manual);
                        if (urlResult.Successful)
                        {
                            sNumber = urlResult.Uri.Address;
                        }
                        else
                        {
                            sNumber = E164Convert.ToInternational(sNumber, m_paramDialup);
                        }
                    }
                    else
					{
                        sNumber = E164Convert.ToInternational(sNumber, m_paramDialup);
					}
                    listviewAddr.Items[i].SubItems[2].Text = sNumber;
                }
                return base.ApplyChanges();
            }
            else
            {
                return base.ApplyChanges();
            }
		}

		protected override ListViewItem ChangeSelectedItem()
		{
			// Only the first selected row is edited; this assumes at least one row is selected.
			// The same item is returned whatever the dialog result.
			ListViewItem listviewitem = listviewAddr.SelectedItems[0];
			Dialog dlg = new CommAddrConnectionServiceDetails(listviewitem, this.ValidValueRegExpr, this.MsgInvalidValue, this.Caption, this.Format);

			dlg.ShowDialog();

			return listviewitem;
		}

		protected override ListViewItem CreateListViewItem()
		{
			// The item gets two empty sub-items so that indices 1 and 2, read and written by
			// ApplyChanges, exist. It is returned only on OK; null means the add was cancelled.
			ListViewItem listviewitem = new ListViewItem();

			// Tag is empty, no label, empty address
			listviewitem.SubItems.Add("");
			listviewitem.SubItems.Add("");

			Dialog dlg = new CommAddrConnectionServiceDetails(listviewitem, this.ValidValueRegExpr, this.MsgInvalidValue, this.Caption, this.Format);
			dlg.ShowDialog();
			if (dlg.DialogResult == DialogResult.OK)
			{
				return listviewitem;
			}
			else
			{
				return null;
			}

		}
	}
}
