/*
 * Collects a name, phone number and email for an external conference member, either prefilled from
 * strings or pulled out of a Contact, and checks them when OK is clicked. The Add and Change
 * subclasses differ only in the old number they pass down, which decides whether an unchanged
 * number counts as a duplicate. buttonOK_Click may rewrite the number into international form
 * before the duplicate check, so the comparison uses the converted text. Closing with
 * DialogResult.OK happens only after every check passes.
 */
namespace Siemens.OptiClient.WorkgroupUtils
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Text;
	using System.Text.RegularExpressions;

	using Siemens.OptiClient;
	using Siemens.OptiClient.Base;
	using Siemens.OptiClient.Base.Contacts;
	using Siemens.OptiClient.Forms;
    using Siemens.OptiClient.Plugins;
	using Siemens.OptiClient.Common;
    using Siemens.OptiClient.ConferenceService;
	using Siemens.Runtime;
	using String = System.String;

	internal abstract class ExternalContactDialog : Dialog
	{
		/// <summary>
		/// Static, so these texts are looked up once, when the class is first used, not per dialog.
		/// </summary>
		private static string l_sPhoneNumberAlreadyExist = Lng.GetString("AddExternalContactDialog", "msgboxFailedAddExternalMember.Text", "The phonenumber already exist in this conference.");
		private static string l_sNameRequired = Lng.GetString("AddExternalContactDialog", "msgboxErrorNeedName.Text", "You must enter a name for external contacts.");
		private static string l_sNumberRequired = Lng.GetString("AddExternalContactDialog", "msgboxErrorNeedNumber.Text", "You must enter a number for external contacts.");
		private static string l_sNumberInternationalRequired = Lng.GetString("AddExternalContactDialog", "msgboxErrorInternationalNumber.Text", "You must enter a number for external contacts in the international format starting with +.");
		private static string l_sInvalidPhone = Lng.GetString("AddExternalContactDialog", "msgboxErrorInvalidPhone.Text", "The phone number is invalid.");
		private static string l_sInvalidEmail = Lng.GetString("AddExternalContactDialog", "msgboxErrorInvalidEmail.Text", "The email address is invalid.");
		  
		private static string l_sInvalidEmailDomainPartToLong = Lng.GetString("AddExternalContactDialog", "msgboxErrorInvalidEmailDomainPartTooLong.Text", "The domain part of the email address is too long.");
		private static string l_sInvalidEmailLocalPartToLong = Lng.GetString("AddExternalContactDialog", "msgboxErrorInvalidEmailLocalPartTooLong.Text", "The local part of the email address is too long.");
		
		/// <summary>
		/// InitializeComponent limits textboxNumber to digits plus the characters +#*()-/ and
		/// space, and buttonOK_Click may replace its text with the international form.
		/// </summary>
		internal global::Siemens.OptiClient.Forms.Textbox textboxName;
		internal global::Siemens.OptiClient.Forms.Textbox textboxNumber;
		internal global::Siemens.OptiClient.Forms.Textbox textboxEmail;

		private const string c_sMembersTableColumnIdMember	= "ContactObject";

		/// <summary>
		/// Usage tags a CommAddr can carry; the Contact constructor prefers a Business phone and an
		/// Email-tagged address over untagged ones.
		/// </summary>
		private const string m_sPhoneBusiness = "Business";
		private const string m_sPhoneBusiness2 = "Business2";
		private const string m_sPhoneHome = "Home";
		private const string m_sPhoneMobile = "Mobile";
		private const string m_sEmail1 = "Email";
		private const string m_sEmail2 = "Email2";
		private const string m_sSip = "Sip";
		private const string m_sFax = "Fax";

		private global::Siemens.OptiClient.Forms.Label labelNumber;
		private global::Siemens.OptiClient.Forms.Label labelEmail;
		private global::Siemens.OptiClient.Forms.Button buttonCancel;
		private global::Siemens.OptiClient.Forms.Button buttonOk;
		private global::Siemens.OptiClient.Forms.Label labelName;

        /// <summary>
        /// Its Items are scanned by buttonOK_Click for a member that already has the entered
        /// number.
        /// </summary>
        private ExternalMembersManager m_managerExternalMembers;

        /// <summary>
        /// The number the edited member had before; entering it again is not reported as a
        /// duplicate. It is "" for Add, sTel for Change, and left unset by the Contact constructor,
        /// so there any match with a member's Tel is reported.
        /// </summary>
        private string m_sTelOld;

      
		/// <summary>
		/// Every other constructor chains here, so the text boxes exist before they are filled.
		/// </summary>
		internal ExternalContactDialog()
		{
			this.InitializeComponent();
		}

        internal ExternalContactDialog(string sText, string sTel, string sEmail, ExternalMembersManager managerExternalMembers, string sTelOld)
            : this()
		{
			this.textboxName.Text = sText;
			this.textboxNumber.Text = sTel;
			this.textboxEmail.Text = sEmail;
            
            this.m_managerExternalMembers = managerExternalMembers;
            this.m_sTelOld = sTelOld;
		}

		/// <summary>
		/// Fills the fields from a Contact: the name directly, the number and email from its
		/// CommAddrs.
		/// </summary>
		public ExternalContactDialog(Contact contact, ExternalMembersManager managerExternalMembers):this()
		{
			this.textboxName.Text = contact.Name;

            this.m_managerExternalMembers = managerExternalMembers;

			// Find phone and mail number in the contact.
			bool bIsFoundPhone = false;
			bool bIsFoundEmail = false;
			// Order matters: later entries overwrite earlier ones unless a Business phone or Email
			// address has already been locked in.
			foreach (CommAddr commAddr in contact.CommAddrs)
			{
				// A sip entry always overwrites the number, even after a Business phone was found,
				// and is shown with a "sip:" prefix.
				if (commAddr.Format == "sip")
				{
					this.textboxNumber.Text = "sip:" + commAddr.UserValue;				
				}
				// Each untagged tel entry overwrites the previous one; a Business tel is kept and
				// stops later tel entries. Example: Home, Business, Mobile gives the Business
				// number.
				if (commAddr.Format == "tel" && !bIsFoundPhone)
				{
					if (!String.IsNullOrEmpty(commAddr.Usage) && commAddr.Usage == m_sPhoneBusiness)
					{
						this.textboxNumber.Text = commAddr.UserValue;
						bIsFoundPhone = true;
					}
					else
						this.textboxNumber.Text = commAddr.UserValue;					
				}
				// Same rule as phones: the first address tagged Email wins, otherwise the last
				// mailto entry.
				if (commAddr.Format == "mailto" && !bIsFoundEmail)
				{
					if (!String.IsNullOrEmpty(commAddr.Usage) && commAddr.Usage == m_sEmail1)
					{
						this.textboxEmail.Text = commAddr.UserValue;
						bIsFoundEmail = true;						
					}
					else
					    this.textboxEmail.Text = commAddr.UserValue;					
				}
			}
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.labelName = new global::Siemens.OptiClient.Forms.Label();
            this.textboxName = new global::Siemens.OptiClient.Forms.Textbox();
            this.textboxNumber = new global::Siemens.OptiClient.Forms.Textbox();
            this.textboxEmail = new global::Siemens.OptiClient.Forms.Textbox();
            this.labelNumber = new global::Siemens.OptiClient.Forms.Label();
            this.labelEmail = new global::Siemens.OptiClient.Forms.Label();
            this.buttonCancel = new global::Siemens.OptiClient.Forms.Button();
            this.buttonOk = new global::Siemens.OptiClient.Forms.Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Location = new global::System.Drawing.Point(8, 8);
            this.labelName.Name = "labelName";
            this.labelName.Size = new global::System.Drawing.Size(120, 20);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            // 
            // textboxName
            // 
            this.textboxName.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left)
                        | global::System.Windows.Forms.AnchorStyles.Right)));
            this.textboxName.Location = new global::System.Drawing.Point(150, 8);
            this.textboxName.MaxLength = 255;
            this.textboxName.Name = "textboxName";
            this.textboxName.Size = new global::System.Drawing.Size(240, 20);
            this.textboxName.TabIndex = 1;
            // 
            // textboxNumber
            // 
            this.textboxNumber.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left)
                        | global::System.Windows.Forms.AnchorStyles.Right)));
            this.textboxNumber.CharacterRestriction = global::Siemens.Windows.Forms.CharacterRestrictions.Digits;
            this.textboxNumber.CharacterRestrictionAlsoAllowed = "+#*()-/ ";
            this.textboxNumber.Location = new global::System.Drawing.Point(150, 36);
            this.textboxNumber.MaxLength = 100;
            this.textboxNumber.Name = "textboxNumber";
            this.textboxNumber.Size = new global::System.Drawing.Size(240, 20);
            this.textboxNumber.TabIndex = 3;
            // 
            // textboxEmail
            // 
            this.textboxEmail.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left)
                        | global::System.Windows.Forms.AnchorStyles.Right)));
            this.textboxEmail.Location = new global::System.Drawing.Point(150, 64);
            this.textboxEmail.MaxLength = 100;
            this.textboxEmail.Name = "textboxEmail";
            this.textboxEmail.Size = new global::System.Drawing.Size(240, 20);
            this.textboxEmail.TabIndex = 5;
            // 
            // labelNumber
            // 
            this.labelNumber.Location = new global::System.Drawing.Point(8, 36);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.Size = new global::System.Drawing.Size(120, 20);
            this.labelNumber.TabIndex = 2;
            this.labelNumber.Text = "Number:";
            // 
            // labelEmail
            // 
            this.labelEmail.Location = new global::System.Drawing.Point(8, 64);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new global::System.Drawing.Size(120, 20);
            this.labelEmail.TabIndex = 4;
            this.labelEmail.Text = "Email:";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.BackgroundType = global::Siemens.OptiClient.Forms.ButtonBackgroundTypes.System;
            this.buttonCancel.DragSize = new global::System.Drawing.Size(4, 4);
            this.buttonCancel.DropDownArrowColor = global::System.Drawing.Color.White;
            this.buttonCancel.Location = new global::System.Drawing.Point(310, 92);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new global::System.Drawing.Size(80, 24);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new global::System.EventHandler(this.OnCancelClick);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.BackgroundType = global::Siemens.OptiClient.Forms.ButtonBackgroundTypes.System;
            this.buttonOk.DragSize = new global::System.Drawing.Size(4, 4);
            this.buttonOk.DropDownArrowColor = global::System.Drawing.Color.White;
            this.buttonOk.Location = new global::System.Drawing.Point(220, 92);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new global::System.Drawing.Size(80, 24);
            this.buttonOk.TabIndex = 6;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new global::System.EventHandler(this.buttonOK_Click);
            // 
            // ExternalContactDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelEmail);
            this.Controls.Add(this.labelNumber);
            this.Controls.Add(this.textboxEmail);
            this.Controls.Add(this.textboxNumber);
            this.Controls.Add(this.textboxName);
            this.Controls.Add(this.labelName);
            this.Name = "ExternalContactDialog";
            this.Size = new global::System.Drawing.Size(395, 125);
            this.Text = "External Member";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		#region Button event handling
		/// <summary>
		/// Checks run in order and the first failure shows a message and returns with the dialog
		/// still open.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
            // Is name empty?
			if (String.IsNullOrEmpty(textboxName.Text))
			{
				Siemens.OptiClient.Forms.MessageBox.Show(this,
					l_sNameRequired,
					MessageBoxButtons.OK, MessageBoxIcon.Hand,
					MessageBoxDefaultButton.Button1);
				return;
			}

            // An empty number skips both conversion and the duplicate check, so a member may have
            // no number.
            if (!String.IsNullOrEmpty(textboxNumber.Text))
            {
                // Convert phone number to international format if required
                if (!textboxNumber.Text.StartsWith("+"))
                {
                    // Without the translator service a number not starting with "+" cannot be
                    // accepted.
                    AddressTranslatorService oOutTranslatorService = PluginManager.GetService(typeof(AddressTranslatorService)) as AddressTranslatorService;
                    if (oOutTranslatorService != null)
                    {
                        UriResultArgs oResult = oOutTranslatorService.ConvertToInternational(textboxNumber.Text, AddressTranslatorService.InputModes.AllNumbers);
                        // On success the text box is overwritten, so the user sees the converted
                        // number even if a later check fails.
                        if (oResult.Successful && oResult.Uri != null && !String.IsNullOrEmpty(oResult.Uri.Address))
                            textboxNumber.Text = oResult.Uri.Address;
                        else
                        {                            
                            // The hint shown is SolutionText when present, else ProblemText.
                            Siemens.OptiClient.Forms.MessageBox.Show(this,
                                l_sInvalidPhone + " (" + (!String.IsNullOrEmpty(oResult.SolutionText) ? oResult.SolutionText : oResult.ProblemText) + ")",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand,
                                MessageBoxDefaultButton.Button1);
                            return;
                        }
                    }
                    else
                    {
                        // No internation translator service available, so exit
                        Siemens.OptiClient.Forms.MessageBox.Show(this,
                            l_sNumberInternationalRequired,
                            MessageBoxButtons.OK, MessageBoxIcon.Hand,
                            MessageBoxDefaultButton.Button1);
                        return;
                    }
                }

                // Phone number already exist.
                foreach (ExternalMember member in this.m_managerExternalMembers.Items)
                {
                    // With m_sTelOld equal to the entered number, no member counts as a duplicate,
                    // which lets Change keep a number unchanged.
                    if (textboxNumber.Text != m_sTelOld && textboxNumber.Text == member.Tel)
                    {
                        Siemens.OptiClient.Forms.MessageBox.Show(this, l_sPhoneNumberAlreadyExist, 
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                }
            }


			// Check if email is valid.	
			if (!String.IsNullOrEmpty(textboxEmail.Text))
			{
				string pattern = @"^([A-Za-z0-9]([\.\-A-Za-z0-9_]*[A-Za-z0-9])?)@([A-Za-z0-9]([\.\-A-Za-z0-9_]*[A-Za-z0-9])?\.[A-Za-z0-9]([\.\-A-Za-z0-9_]*[A-Za-z0-9])?)$";
				Regex regexpattern = new Regex(pattern);
				
				if (!regexpattern.IsMatch (textboxEmail.Text) )
				{
					Siemens.OptiClient.Forms.MessageBox.Show(this,
						l_sInvalidEmail,
						MessageBoxButtons.OK, MessageBoxIcon.Hand,
						MessageBoxDefaultButton.Button1);
					return;
				}
            }

			// Reached only when every check passed.
			Close(DialogResult.OK);
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			Close(DialogResult.Cancel);
		}
		#endregion

		/// <summary>
		/// Keeps only characters Char.IsNumber accepts. Example: "+49 (89) 123" gives "4989123".
		/// </summary>
		private string FilterPhoneNumber( string sPhoneNumber)
		{
			char[] charBuffer = sPhoneNumber.ToCharArray();
			StringBuilder sbNumber = new StringBuilder();
			foreach(char item in charBuffer)
			{
				if(Char.IsNumber(item))
					sbNumber.Append(item);
			}
			return sbNumber.ToString();
		}
	}
	

	/// <summary>
	/// Passes "" as the old number, so any existing member with the same number is reported.
	/// </summary>
	internal class AddExternalContactDialog : ExternalContactDialog
	{
		internal AddExternalContactDialog( string sText , string sTel , string sEmail    , ExternalMembersManager managerExternalMembers) : 
			base( sText, sTel, sEmail, managerExternalMembers, "" )
		{
			this.Text = "Add external member";
		}
	}

	/// <summary>
	/// Passes the current number as the old one, so saving without changing it is not reported as a
	/// duplicate.
	/// </summary>
	internal class ChangeExternalContactDialog : ExternalContactDialog
	{
		internal ChangeExternalContactDialog( string sText , string sTel , string sEmail ,
            ExternalMembersManager managerExternalMembers) :
            base( sText, sTel, sEmail, managerExternalMembers, sTel)
		{
			this.Text = "Change external member";
		}
	}

}
