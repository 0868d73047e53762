/*
 * Provides an options page for the Exchange connection settings. The constructor copies a
 * Param.Exchange object into the inputs, and a registry value decides whether the page can be
 * configured at all. Enabling runs through enableAllControls and then
 * updateControlsbyAuthentication, so the chosen authentication method narrows what the integration
 * check box allowed. ApplyChanges writes trimmed values into the global configuration and saves
 * it. The test button first applies any edits that settingsChanged reports, then asks the view
 * manager service for a status; a static connection event, subscribed in the constructor and
 * removed in Dispose, shows a message box each time it is raised.
 */
using System;
using System.Windows.Forms;

using Siemens.Platform;

using Siemens.OptiClient;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Config;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.Base;

using Siemens.OptiClient.Plugins;
using Label = Siemens.OptiClient.Forms.Label;
using Button = Siemens.OptiClient.Forms.Button;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Siemens.OptiClient.Options
{
	/// <summary>
	/// Option control for the Exchange connection settings.
	/// </summary>
	public class ExchangeConnectionOptionControl : OptionControl
	{
		/// <summary>
		/// Static, so this localized string is looked up once for the type rather than once per
		/// instance.
		/// </summary>
		static readonly string l_sFrameAutoOpen = Siemens.Runtime.Lng.GetString("ExchangeConnectionOptionControl", "frameAutoOpen.Text", "Automatically open");
		private Frame frameSettings;
		private Label labelAuthenticationMethod;
		private Combobox comboboxAuthentication;
		private Frame frameAutoStart;
		private Label labelEmail;
		private Textbox textboxEmail;
		private Label labelPassword;
		private Textbox textboxPassword;
		private Textbox textboxExchangeServer;
		private Label labelDescription;
		private Frame frameOauth;
		private Textbox textboxOAuthAuthAuthority;
		private Textbox textboxOAuthServerName;
		private Textbox textboxOAuthRedirURI;
		private Textbox textboxDomain;
		private Label labelDomain;
		private Checkbox checkboxAutoDiscover;
		private Button buttonTestConnection;
		private Label labelExchangeServer;
		private Label labelOauthRedirectURI;
		private Label labelOauthServerName;
		private Label labelOauthAuthority;
		private Button btnOAuthDefaultSettings;
		private Textbox textboxOAuthClientAppId;
		private Label labelOauthClientID;
		private Checkbox checkboxEnableExchIntegration;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the object passed to the constructor; settingsChanged compares the inputs against
		/// it, and the connection test reads its Email.
		/// </summary>
		private Param.Exchange m_ParamExchange =null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="paramExchange">Exchange parameters shown and edited by this control</param>
		public ExchangeConnectionOptionControl(Param.Exchange paramExchange)
		{			
			//
			// Required for Windows Forms Designer support
			//
			InitializeComponent();
			this.m_ParamExchange = paramExchange;
			// A missing registry value reads as 0, so only an explicit 1 makes the page
			// configurable; any other value disables it and also clears the flag on the caller's
			// object.
			if (Siemens.OptiClient.Runtime.Registry.ReadInt32(@"ExchangeIntegration",0) == 1)
            {
				EnabledMode = EnabledModes.Configurable;	
			}
			else
            {
				EnabledMode = EnabledModes.Disabled;	
				paramExchange.ExchangeIntegrationEnabled = false;
			}

			Text = "Outlook Connection Settings";
			SettingsPosition.ParentId = "RootGeneral";
			// Name is set inside InitializeComponent, so that call must come first or this lookup
			// would run on an empty section name.
			SettingsPosition.Id = Siemens.Runtime.Lng.GetString((string)Name, "Text", "Exchange Settings");
			SettingsPosition.Priority = 15;
			this.checkboxAutoDiscover.Checked = paramExchange.UseAutoDiscover;
			this.textboxEmail.Text = paramExchange.Email;
			this.textboxExchangeServer.Text = paramExchange.ExchangeServer;
			this.textboxPassword.Text = paramExchange.UserPassword;
			this.textboxDomain.Text = paramExchange.Domain;
			this.textboxOAuthClientAppId.Text = paramExchange.OAuthClientAppId;
			this.textboxOAuthRedirURI.Text = paramExchange.OAuthRedirURI;
			this.textboxOAuthServerName.Text = paramExchange.OAuthServerName;
			this.textboxOAuthAuthAuthority.Text = paramExchange.OAuthAuthAuthority;
			this.labelDescription.Text = Siemens.Runtime.Lng.GetString((string)Name,"comboboxAuthentication.Items.Description.Text",
                                                               "This allow you to: \r\n    -Find your Outlook private contacts \r\n    -Get the out-of-office status of the Microsoft Exchange users");
			// The order of these three items is the contract for every switch on SelectedIndex: 0
			// is user name and password, 1 is default credentials and 2 is OAuth.
			this.comboboxAuthentication.Items.Add(Siemens.Runtime.Lng.GetString((string)Name,"comboboxAuthentication.Items.UserNamePassword.Text","Username and password"));
			this.comboboxAuthentication.Items.Add(Siemens.Runtime.Lng.GetString((string)Name,"comboboxAuthentication.Items.WindowsAuthentication.Text","Default Credentials"));
			this.comboboxAuthentication.Items.Add(Siemens.Runtime.Lng.GetString((string)Name,"comboboxAuthentication.Items.Office365.Text","OAuth Authentication"));
			// Stored methods are 1-based and the combo box is 0-based; for example, stored 3
			// selects index 2 (OAuth), while a stored 0 stays at index 0.
			this.comboboxAuthentication.SelectedIndex = paramExchange.AuthenticationMethod > 0 ? paramExchange.AuthenticationMethod - 1 : paramExchange.AuthenticationMethod;
			checkboxEnableExchIntegration.Checked = paramExchange.ExchangeIntegrationEnabled;
			// The order matters: enableAllControls sets every input from the check box, then the
			// authentication switch overrides the text boxes it covers.
			enableAllControls(checkboxEnableExchIntegration.Checked);
			updateControlsbyAuthentication(this.comboboxAuthentication.SelectedIndex);
			// The handler is attached to a static event, so Dispose detaches it again; else the
			// event source keeps this control referenced and each instance shows its own message
			// box when the connection status changes.
			ExchangeConnection.ConnectionChanged += ExchangeConnection_ConnectionStatus;
		}

		/// <summary>
		/// Raised by a static event, so it runs for every live instance that is still subscribed.
		/// </summary>
		void ExchangeConnection_ConnectionStatus(object sender, EventArgs e)
		{
			this.UpdateConnectionInfo();
		}
		/// <summary>
		/// Used to display message indicating status of the Exchange Server Connection
		/// </summary>
		private void UpdateConnectionInfo()
        {
			// The status is read from the static ExchangeConnection at the time of the event, not
			// passed in with it.
			if(!ExchangeConnection.ConnectionStatus)
				MessageBox.Show("The connection with the Exchange Server was not possible.\nCheck your settings!","Exchange connection failure.", 
				                MessageBoxButtons.OK, MessageBoxIcon.Error);
			else
				MessageBox.Show("The connection with the current Exchange Server is established!\nFrom now on you can use all the features available for the Exchange Integration", 
					"Exchange connection working.", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed references, including the static event subscription, are released only on an
			// explicit dispose, not from a finalizer.
			if( disposing )
			{
				ExchangeConnection.ConnectionChanged -= ExchangeConnection_ConnectionStatus;
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.frameSettings = new Siemens.OptiClient.Forms.Frame();
            this.labelExchangeServer = new Siemens.OptiClient.Forms.Label();
            this.textboxExchangeServer = new Siemens.OptiClient.Forms.Textbox();
            this.textboxDomain = new Siemens.OptiClient.Forms.Textbox();
            this.labelDomain = new Siemens.OptiClient.Forms.Label();
            this.labelPassword = new Siemens.OptiClient.Forms.Label();
            this.textboxPassword = new Siemens.OptiClient.Forms.Textbox();
            this.labelEmail = new Siemens.OptiClient.Forms.Label();
            this.textboxEmail = new Siemens.OptiClient.Forms.Textbox();
            this.labelAuthenticationMethod = new Siemens.OptiClient.Forms.Label();
            this.comboboxAuthentication = new Siemens.OptiClient.Forms.Combobox();
            this.frameAutoStart = new Siemens.OptiClient.Forms.Frame();
            this.checkboxEnableExchIntegration = new Siemens.OptiClient.Forms.Checkbox();
            this.labelDescription = new Siemens.OptiClient.Forms.Label();
            this.frameOauth = new Siemens.OptiClient.Forms.Frame();
            this.btnOAuthDefaultSettings = new Siemens.OptiClient.Forms.Button();
            this.textboxOAuthAuthAuthority = new Siemens.OptiClient.Forms.Textbox();
            this.textboxOAuthServerName = new Siemens.OptiClient.Forms.Textbox();
            this.textboxOAuthRedirURI = new Siemens.OptiClient.Forms.Textbox();
            this.textboxOAuthClientAppId = new Siemens.OptiClient.Forms.Textbox();
            this.checkboxAutoDiscover = new Siemens.OptiClient.Forms.Checkbox();
            this.buttonTestConnection = new Siemens.OptiClient.Forms.Button();
            this.labelOauthRedirectURI = new Siemens.OptiClient.Forms.Label();
            this.labelOauthServerName = new Siemens.OptiClient.Forms.Label();
            this.labelOauthAuthority = new Siemens.OptiClient.Forms.Label();
            this.labelOauthClientID = new Siemens.OptiClient.Forms.Label();
            this.frameSettings.SuspendLayout();
            this.frameAutoStart.SuspendLayout();
            this.frameOauth.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelWarning
            // 
            this.labelWarning.Location = new System.Drawing.Point(10, 423);
            this.labelWarning.TabIndex = 11;
            // 
            // labelAttention
            // 
            this.labelAttention.Location = new System.Drawing.Point(13, 391);
            this.labelAttention.TabIndex = 10;
            // 
            // frameSettings
            // 
            this.frameSettings.Controls.Add(this.labelExchangeServer);
            this.frameSettings.Controls.Add(this.textboxExchangeServer);
            this.frameSettings.Controls.Add(this.textboxDomain);
            this.frameSettings.Controls.Add(this.labelDomain);
            this.frameSettings.Controls.Add(this.labelPassword);
            this.frameSettings.Controls.Add(this.textboxPassword);
            this.frameSettings.Controls.Add(this.labelEmail);
            this.frameSettings.Controls.Add(this.textboxEmail);
            this.frameSettings.Location = new System.Drawing.Point(3, 142);
            this.frameSettings.Name = "frameSettings";
            this.frameSettings.Size = new System.Drawing.Size(448, 122);
            this.frameSettings.TabIndex = 4;
            this.frameSettings.TabStop = false;
            this.frameSettings.Text = "Settings";
            // 
            // labelExchangeServer
            // 
            this.labelExchangeServer.Location = new System.Drawing.Point(10, 92);
            this.labelExchangeServer.Name = "labelExchangeServer";
            this.labelExchangeServer.Size = new System.Drawing.Size(166, 20);
            this.labelExchangeServer.TabIndex = 6;
            this.labelExchangeServer.Text = "Exchange Server address:";
            // 
            // textboxExchangeServer
            // 
            this.textboxExchangeServer.Location = new System.Drawing.Point(182, 95);
            this.textboxExchangeServer.MaxLength = 128;
            this.textboxExchangeServer.Name = "textboxExchangeServer";
            this.textboxExchangeServer.Size = new System.Drawing.Size(249, 20);
            this.textboxExchangeServer.TabIndex = 7;
            // 
            // textboxDomain
            // 
            this.textboxDomain.Location = new System.Drawing.Point(182, 69);
            this.textboxDomain.Name = "textboxDomain";
            this.textboxDomain.Size = new System.Drawing.Size(249, 20);
            this.textboxDomain.TabIndex = 5;
            // 
            // labelDomain
            // 
            this.labelDomain.Location = new System.Drawing.Point(10, 72);
            this.labelDomain.Name = "labelDomain";
            this.labelDomain.Size = new System.Drawing.Size(166, 13);
            this.labelDomain.TabIndex = 4;
            this.labelDomain.Text = "Domain:";
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(10, 43);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(166, 20);
            this.labelPassword.TabIndex = 2;
            this.labelPassword.Text = "Outlook Password:";
            // 
            // textboxPassword
            // 
            this.textboxPassword.Location = new System.Drawing.Point(182, 43);
            this.textboxPassword.MaxLength = 128;
            this.textboxPassword.Name = "textboxPassword";
            this.textboxPassword.Size = new System.Drawing.Size(249, 20);
            this.textboxPassword.TabIndex = 3;
            this.textboxPassword.UseSystemPasswordChar = true;
            // 
            // labelEmail
            // 
            this.labelEmail.Location = new System.Drawing.Point(10, 17);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(166, 20);
            this.labelEmail.TabIndex = 0;
            this.labelEmail.Text = "Outlook E-mail:";
            // 
            // textboxEmail
            // 
            this.textboxEmail.Location = new System.Drawing.Point(182, 17);
            this.textboxEmail.MaxLength = 128;
            this.textboxEmail.Name = "textboxEmail";
            this.textboxEmail.Size = new System.Drawing.Size(249, 20);
            this.textboxEmail.TabIndex = 1;
            // 
            // labelAuthenticationMethod
            // 
            this.labelAuthenticationMethod.Location = new System.Drawing.Point(5, 94);
            this.labelAuthenticationMethod.Name = "labelAuthenticationMethod";
            this.labelAuthenticationMethod.Size = new System.Drawing.Size(146, 22);
            this.labelAuthenticationMethod.TabIndex = 1;
            this.labelAuthenticationMethod.Text = "Authentication method:";
            // 
            // comboboxAuthentication
            // 
            this.comboboxAuthentication.Location = new System.Drawing.Point(192, 98);
            this.comboboxAuthentication.Name = "comboboxAuthentication";
            this.comboboxAuthentication.Size = new System.Drawing.Size(259, 21);
            this.comboboxAuthentication.TabIndex = 2;
            this.comboboxAuthentication.SelectedIndexChanged += new System.EventHandler(this.comboboxAuthentication_SelectedIndexChanged);
            // 
            // frameAutoStart
            // 
            this.frameAutoStart.Controls.Add(this.checkboxEnableExchIntegration);
            this.frameAutoStart.Controls.Add(this.labelDescription);
            this.frameAutoStart.Location = new System.Drawing.Point(3, 6);
            this.frameAutoStart.Name = "frameAutoStart";
            this.frameAutoStart.Size = new System.Drawing.Size(448, 87);
            this.frameAutoStart.TabIndex = 0;
            this.frameAutoStart.TabStop = false;
            this.frameAutoStart.Text = "Connect to your Microsoft Exchange account";
            // 
            // checkboxEnableExchIntegration
            // 
            this.checkboxEnableExchIntegration.AutoSize = true;
            this.checkboxEnableExchIntegration.Location = new System.Drawing.Point(189, 63);
            this.checkboxEnableExchIntegration.Name = "checkboxEnableExchIntegration";
            this.checkboxEnableExchIntegration.Size = new System.Drawing.Size(175, 18);
            this.checkboxEnableExchIntegration.TabIndex = 1;
            this.checkboxEnableExchIntegration.Text = "Activate Exchange Integration";
            this.checkboxEnableExchIntegration.UseVisualStyleBackColor = true;
            this.checkboxEnableExchIntegration.CheckedChanged += new System.EventHandler(this.checkboxEnableExchIntegration_CheckedChanged);
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(13, 18);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(428, 39);
            this.labelDescription.TabIndex = 0;
            this.labelDescription.Text = "labelDescription";
            // 
            // frameOauth
            // 
            this.frameOauth.Controls.Add(this.btnOAuthDefaultSettings);
            this.frameOauth.Controls.Add(this.textboxOAuthAuthAuthority);
            this.frameOauth.Controls.Add(this.textboxOAuthServerName);
            this.frameOauth.Controls.Add(this.textboxOAuthRedirURI);
            this.frameOauth.Controls.Add(this.textboxOAuthClientAppId);
            this.frameOauth.Location = new System.Drawing.Point(3, 269);
            this.frameOauth.Name = "frameOauth";
            this.frameOauth.Size = new System.Drawing.Size(448, 148);
            this.frameOauth.TabIndex = 5;
            this.frameOauth.TabStop = false;
            this.frameOauth.Text = "OAuth";
            // 
            // btnOAuthDefaultSettings
            // 
            this.btnOAuthDefaultSettings.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.DropDownArrow;
            this.btnOAuthDefaultSettings.DragSize = new System.Drawing.Size(4, 4);
            this.btnOAuthDefaultSettings.DropDownArrowColor = System.Drawing.Color.Black;
            this.btnOAuthDefaultSettings.Location = new System.Drawing.Point(182, 121);
            this.btnOAuthDefaultSettings.Name = "btnOAuthDefaultSettings";
            this.btnOAuthDefaultSettings.Size = new System.Drawing.Size(249, 24);
            this.btnOAuthDefaultSettings.TabIndex = 4;
            this.btnOAuthDefaultSettings.Text = "OAuth default settings";
            this.btnOAuthDefaultSettings.Click += new System.EventHandler(this.btnOAuthDefaultSettings_Click);
            // 
            // textboxOAuthAuthAuthority
            // 
            this.textboxOAuthAuthAuthority.Location = new System.Drawing.Point(182, 91);
            this.textboxOAuthAuthAuthority.MaxLength = 128;
            this.textboxOAuthAuthAuthority.Name = "textboxOAuthAuthAuthority";
            this.textboxOAuthAuthAuthority.Size = new System.Drawing.Size(249, 20);
            this.textboxOAuthAuthAuthority.TabIndex = 3;
            // 
            // textboxOAuthServerName
            // 
            this.textboxOAuthServerName.Location = new System.Drawing.Point(182, 66);
            this.textboxOAuthServerName.MaxLength = 128;
            this.textboxOAuthServerName.Name = "textboxOAuthServerName";
            this.textboxOAuthServerName.Size = new System.Drawing.Size(249, 20);
            this.textboxOAuthServerName.TabIndex = 2;
            // 
            // textboxOAuthRedirURI
            // 
            this.textboxOAuthRedirURI.Location = new System.Drawing.Point(182, 41);
            this.textboxOAuthRedirURI.MaxLength = 128;
            this.textboxOAuthRedirURI.Name = "textboxOAuthRedirURI";
            this.textboxOAuthRedirURI.Size = new System.Drawing.Size(249, 20);
            this.textboxOAuthRedirURI.TabIndex = 1;
            // 
            // textboxOAuthClientAppId
            // 
            this.textboxOAuthClientAppId.Location = new System.Drawing.Point(182, 17);
            this.textboxOAuthClientAppId.MaxLength = 128;
            this.textboxOAuthClientAppId.Name = "textboxOAuthClientAppId";
            this.textboxOAuthClientAppId.Size = new System.Drawing.Size(249, 20);
            this.textboxOAuthClientAppId.TabIndex = 0;
            // 
            // checkboxAutoDiscover
            // 
            this.checkboxAutoDiscover.AutoSize = true;
            this.checkboxAutoDiscover.Location = new System.Drawing.Point(192, 125);
            this.checkboxAutoDiscover.Name = "checkboxAutoDiscover";
            this.checkboxAutoDiscover.Size = new System.Drawing.Size(118, 18);
            this.checkboxAutoDiscover.TabIndex = 3;
            this.checkboxAutoDiscover.Text = "Use AutoDiscover";
            this.checkboxAutoDiscover.UseVisualStyleBackColor = true;
            // 
            // buttonTestConnection
            // 
            this.buttonTestConnection.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.DropDownArrow;
            this.buttonTestConnection.DragSize = new System.Drawing.Size(4, 4);
            this.buttonTestConnection.DropDownArrowColor = System.Drawing.Color.Black;
            this.buttonTestConnection.Location = new System.Drawing.Point(331, 419);
            this.buttonTestConnection.Name = "buttonTestConnection";
            this.buttonTestConnection.Size = new System.Drawing.Size(120, 24);
            this.buttonTestConnection.TabIndex = 12;
            this.buttonTestConnection.Text = "Test Connection";
            this.buttonTestConnection.Click += new System.EventHandler(this.buttonTestConnection_Click);
            // 
            // labelOauthRedirectURI
            // 
            this.labelOauthRedirectURI.AutoSize = true;
            this.labelOauthRedirectURI.Location = new System.Drawing.Point(10, 314);
            this.labelOauthRedirectURI.Name = "labelOauthRedirectURI";
            this.labelOauthRedirectURI.Size = new System.Drawing.Size(72, 13);
            this.labelOauthRedirectURI.TabIndex = 7;
            this.labelOauthRedirectURI.Text = "Redirect URI:";
            // 
            // labelOauthServerName
            // 
            this.labelOauthServerName.AutoSize = true;
            this.labelOauthServerName.Location = new System.Drawing.Point(10, 338);
            this.labelOauthServerName.Name = "labelOauthServerName";
            this.labelOauthServerName.Size = new System.Drawing.Size(72, 13);
            this.labelOauthServerName.TabIndex = 8;
            this.labelOauthServerName.Text = "Server Name:";
            // 
            // labelOauthAuthority
            // 
            this.labelOauthAuthority.AutoSize = true;
            this.labelOauthAuthority.Location = new System.Drawing.Point(10, 362);
            this.labelOauthAuthority.Name = "labelOauthAuthority";
            this.labelOauthAuthority.Size = new System.Drawing.Size(76, 13);
            this.labelOauthAuthority.TabIndex = 9;
            this.labelOauthAuthority.Text = "Auth Authority:";
            // 
            // labelOauthClientID
            // 
            this.labelOauthClientID.AutoSize = true;
            this.labelOauthClientID.Location = new System.Drawing.Point(11, 290);
            this.labelOauthClientID.Name = "labelOauthClientID";
            this.labelOauthClientID.Size = new System.Drawing.Size(72, 13);
            this.labelOauthClientID.TabIndex = 6;
            this.labelOauthClientID.Text = "Client App ID:";
            // 
            // ExchangeConnectionOptionControl
            // 
            this.Controls.Add(this.labelOauthServerName);
            this.Controls.Add(this.labelOauthRedirectURI);
            this.Controls.Add(this.labelOauthClientID);
            this.Controls.Add(this.buttonTestConnection);
            this.Controls.Add(this.checkboxAutoDiscover);
            this.Controls.Add(this.labelAuthenticationMethod);
            this.Controls.Add(this.comboboxAuthentication);
            this.Controls.Add(this.labelOauthAuthority);
            this.Controls.Add(this.frameOauth);
            this.Controls.Add(this.frameSettings);
            this.Controls.Add(this.frameAutoStart);
            this.HelpContextId = 3120;
            this.Name = "ExchangeConnectionOptionControl";
            this.Size = new System.Drawing.Size(457, 448);
            this.Controls.SetChildIndex(this.frameAutoStart, 0);
            this.Controls.SetChildIndex(this.frameSettings, 0);
            this.Controls.SetChildIndex(this.frameOauth, 0);
            this.Controls.SetChildIndex(this.labelOauthAuthority, 0);
            this.Controls.SetChildIndex(this.comboboxAuthentication, 0);
            this.Controls.SetChildIndex(this.labelAuthenticationMethod, 0);
            this.Controls.SetChildIndex(this.checkboxAutoDiscover, 0);
            this.Controls.SetChildIndex(this.buttonTestConnection, 0);
            this.Controls.SetChildIndex(this.labelOauthClientID, 0);
            this.Controls.SetChildIndex(this.labelOauthRedirectURI, 0);
            this.Controls.SetChildIndex(this.labelOauthServerName, 0);
            this.Controls.SetChildIndex(this.labelWarning, 0);
            this.Controls.SetChildIndex(this.labelAttention, 0);
            this.frameSettings.ResumeLayout(false);
            this.frameSettings.PerformLayout();
            this.frameAutoStart.ResumeLayout(false);
            this.frameAutoStart.PerformLayout();
            this.frameOauth.ResumeLayout(false);
            this.frameOauth.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion Component Designer generated code

		/// <summary>
		/// Apply changes
		/// </summary>
		public override void ApplyChanges()
		{	OptiClient.Params.ExchangeConfig.ExchangeIntegrationEnabled = checkboxEnableExchIntegration.Checked;
			// Values go to the global ExchangeConfig rather than to m_ParamExchange. Every text
			// value is trimmed, including the password, so leading or trailing spaces are never
			// saved.
			OptiClient.Params.ExchangeConfig.UserPassword = textboxPassword.Text.Trim();
			// Converts back to the 1-based storage form; for example, index 2 (OAuth) is saved as
			// 3, and no selection (-1) would be saved as 0.
			OptiClient.Params.ExchangeConfig.AuthenticationMethod = comboboxAuthentication.SelectedIndex + 1;
			OptiClient.Params.ExchangeConfig.Email = textboxEmail.Text.Trim();
			OptiClient.Params.ExchangeConfig.ExchangeServer = textboxExchangeServer.Text.Trim();
			OptiClient.Params.ExchangeConfig.OAuthClientAppId = textboxOAuthClientAppId.Text.Trim();
			OptiClient.Params.ExchangeConfig.OAuthRedirURI = textboxOAuthRedirURI.Text.Trim();
			OptiClient.Params.ExchangeConfig.OAuthServerName = textboxOAuthServerName.Text.Trim();
			OptiClient.Params.ExchangeConfig.OAuthAuthAuthority = textboxOAuthAuthAuthority.Text.Trim();
			OptiClient.Params.ExchangeConfig.Domain = textboxDomain.Text.Trim();
			OptiClient.Params.ExchangeConfig.UseAutoDiscover = checkboxAutoDiscover.Checked;	

			//saving configuration
			OptiClient.SaveConfiguration();

			// The base call runs only after the configuration has been saved.
			base.ApplyChanges ();
		}

		private void comboboxAuthentication_SelectedIndexChanged(object sender, EventArgs e)
		{	updateControlsbyAuthentication(comboboxAuthentication.SelectedIndex);
			// updateControlsbyAuthentication never touches the server box, so it is enabled here
			// for every method.
			textboxExchangeServer.Enabled = true;
		}

		private void updateControlsbyAuthentication(int authMethod)
		{	
			// Case 1 (default credentials) disables all credential and OAuth boxes. Case 2 (OAuth)
			// keeps e-mail and password but disables domain. Any other index, such as -1, leaves
			// the current states as they are.
			switch (authMethod)
			{
				case 0:
					textboxEmail.Enabled = true;
					textboxPassword.Enabled = true;
					textboxDomain.Enabled = true;
					this.textboxOAuthClientAppId.Enabled = false;
					this.textboxOAuthRedirURI.Enabled = false;
					this.textboxOAuthServerName.Enabled = false;
					this.textboxOAuthAuthAuthority.Enabled = false;
					break;
				case 1:
					textboxEmail.Enabled = false;
					textboxPassword.Enabled = false;
					textboxDomain.Enabled = false;
					this.textboxOAuthClientAppId.Enabled = false;
					this.textboxOAuthRedirURI.Enabled = false;
					this.textboxOAuthServerName.Enabled = false;
					this.textboxOAuthAuthAuthority.Enabled = false;
					break;
				case 2:
					textboxEmail.Enabled = true;
					textboxPassword.Enabled = true;
					textboxDomain.Enabled = false;
					this.textboxOAuthClientAppId.Enabled = true; 
					this.textboxOAuthRedirURI.Enabled = true;
					this.textboxOAuthServerName.Enabled = true;
					this.textboxOAuthAuthAuthority.Enabled = true;
					break;
				default:
					break;
			}
		}

		private void buttonTestConnection_Click(object sender, EventArgs e)
		{	bool isConnected = false;
			// A null service is treated as not running in runtime mode, and no test is attempted.
			IViewManager s = Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof (IViewManager)) as IViewManager;
			if (s != null)
			{	if (settingsChanged())
					ApplyChanges();
				// The status is requested for the e-mail in m_ParamExchange, not for the text box
				// contents.
				isConnected = s.GetExchangeConnectionStatus(m_ParamExchange.Email);
			}
			else if (s == null)
			{
				// This branch covers every case where the view manager service is missing.
				MessageBox.Show("The connection with the Exchange Server was not possible.\nTo perform connection test, you need to be in the RunTime mode!",
					"Exchange connection failure.", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else if (isConnected == false)
			{
				MessageBox.Show("The connection with the Exchange Server was not possible.\nCheck your settings!",
					"Exchange connection failure.", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Overwrites all four OAuth boxes with fixed defaults. The client ID text is only a prompt
		/// that the user must replace with a registered ID.
		/// </summary>
		private void btnOAuthDefaultSettings_Click(object sender, EventArgs e)
		{	textboxOAuthClientAppId.Text = "<Include your registered Client App ID here>";
			textboxOAuthRedirURI.Text = "urn:ietf:wg:oauth:2.0:oob";
			textboxOAuthServerName.Text = "https://outlook.office365.com";
			textboxOAuthAuthAuthority.Text = "https://login.windows.net/common";
		}

		/// <summary>
		/// Re-applies the full enable state and then the authentication narrowing; e-mail and
		/// password end up enabled whether the box is checked or not.
		/// </summary>
		private void checkboxEnableExchIntegration_CheckedChanged(object sender, EventArgs e)
		{	enableAllControls(checkboxEnableExchIntegration.Checked);
			updateControlsbyAuthentication(comboboxAuthentication.SelectedIndex);
			textboxEmail.Enabled = true;
			textboxPassword.Enabled = true;
		}

		/// <summary>
		/// Edits m_ParamExchange in place, because the reference assigned next replaces the newly
		/// created object. Text values are copied only from boxes whose Modified flag is set, and
		/// AutoDiscover is copied only while checked, so unchecking it never writes false here.
		/// </summary>
		private void UpdateExchangeObject()
        {	Param.Exchange exch = new Param.Exchange();
			exch = this.m_ParamExchange;
			if(this.checkboxAutoDiscover.Checked) exch.UseAutoDiscover = this.checkboxAutoDiscover.Checked;
			if(this.textboxEmail.Modified) exch.Email = this.textboxEmail.Text;
			if(this.textboxPassword.Modified) exch.UserPassword = this.textboxPassword.Text;
			if(this.textboxDomain.Modified) exch.Domain = this.textboxDomain.Text;				
			if(this.textboxExchangeServer.Modified) exch.ExchangeServer = this.textboxExchangeServer.Text;				
			// Maps index 0, 1, 2 to methods 1, 2, 3; any other index falls back to 1.
			switch (this.comboboxAuthentication.SelectedIndex)
			{
				case 0:
					exch.AuthenticationMethod = 1;
					break;
				case 1:
					exch.AuthenticationMethod = 2;
					break;
				case 2:
					exch.AuthenticationMethod = 3;
					break;
				default:
					exch.AuthenticationMethod = 1;
					break;
			}
			if(this.textboxOAuthClientAppId.Modified) exch.OAuthClientAppId = this.textboxOAuthClientAppId.Text;
            if(this.textboxOAuthRedirURI.Modified) exch.OAuthRedirURI = this.textboxOAuthRedirURI.Text;
			if(this.textboxOAuthServerName.Modified) exch.OAuthServerName = this.textboxOAuthServerName.Text;
			if(this.textboxOAuthAuthAuthority.Modified) exch.OAuthAuthAuthority = this.textboxOAuthAuthAuthority.Text;
		}

		/// <summary>
		/// Returns true if AutoDiscover differs, the method differs, or any text box is flagged
		/// Modified. For example, a stored method of 0 with index 0 gives 1 != 0, so the result is
		/// true even if nothing was edited.
		/// </summary>
		private bool settingsChanged()
        {	if(this.checkboxAutoDiscover.Checked != this.m_ParamExchange.UseAutoDiscover || this.comboboxAuthentication.SelectedIndex + 1 != this.m_ParamExchange.AuthenticationMethod
				|| textboxEmail.Modified || textboxPassword.Modified || textboxDomain.Modified || textboxExchangeServer.Modified || textboxOAuthClientAppId.Modified || 
				textboxOAuthRedirURI.Modified || textboxOAuthServerName.Modified || textboxOAuthAuthAuthority.Modified)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Also sets the integration check box itself, so the check box and the inputs are driven
		/// from the same value.
		/// </summary>
		private void enableAllControls(bool enable)
		{	this.checkboxEnableExchIntegration.Checked = enable;
			this.comboboxAuthentication.Enabled = enable;
			this.checkboxAutoDiscover.Enabled = enable;
			this.textboxEmail.Enabled = enable;
			this.textboxPassword.Enabled = enable;
			this.textboxExchangeServer.Enabled = enable;
			this.textboxDomain.Enabled = enable;
			this.textboxOAuthClientAppId.Enabled = enable;
			this.textboxOAuthRedirURI.Enabled = enable;
			this.textboxOAuthServerName.Enabled = enable;
			this.textboxOAuthAuthAuthority.Enabled = enable;
			this.buttonTestConnection.Enabled = enable;
			this.btnOAuthDefaultSettings.Enabled = enable;
		}

		/// <summary>
		/// Touches only AutoDiscover, e-mail and password, and leaves the authentication, server,
		/// domain and OAuth inputs as they are.
		/// </summary>
		private void enableMinimalControls(bool enable)
		{	this.checkboxAutoDiscover.Enabled = enable;
			this.textboxEmail.Enabled = enable;
			this.textboxPassword.Enabled = enable;			
		}

	}
}
