/*
 * A settings page for a SIP connection object, split into registrar, proxy and gateway frames. The
 * constructor copies the object's values into the textboxes and checkbox. ApplyChanges writes the
 * edited values back to the same object and then calls the base implementation. The password is
 * Base64-encoded in the object and shown decoded for editing.
 */
using Siemens.OptiClient.Forms;

namespace Siemens.OptiClient.PhoneProviderUtils.Options.Sip
{
	public class ServerOptionControl : Siemens.OptiClient.Serialization.OptionControl
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The caller's connection object, edited in place. Edits reach it only when ApplyChanges
		/// runs.
		/// </summary>
		private Siemens.OptiClient.PhoneProviderUtils.Param.Sip.Connection m_param;
		private Textbox textboxRegistrarServer;
		private Frame frameProxy;
		private Frame frameRegistrar;
		private Textbox textboxRegistrarUserid;
		private Label labelRegistrarUserid;
		private Textbox textboxRegistrarPassword;
		private Label labelRegistrarPassword;
		private Label labelRegistrarServer;
		private Textbox textboxProxyServer;
		private Label labelProxyServer;
		private Frame frameGateway;
		private Textbox textboxGatewayServer;
		private Label labelGatewayServer;
		private Label labelProxyDomainOutbound;
		private Textbox textboxProxyDomainOutbound;
		private Label labelRealm;
		private Textbox textboxRegistrarRealm;
		private Checkbox checkboxProxyOutboundEnabled;
		private bool m_bRuntime = false;
		public ServerOptionControl(Siemens.OptiClient.PhoneProviderUtils.Param.Sip.Connection param,
			bool bRuntime,
			int iHelpContextId)
		{
			// Must run before the Text assignments below, because the textboxes are null until
			// InitializeComponent creates them.
			InitializeComponent();
			HelpContextId = iHelpContextId;
			m_param = param;
			m_bRuntime = bRuntime;
			textboxRegistrarServer.Text = m_param.RegistrarServer;
			textboxRegistrarUserid.Text = m_param.RegistrarUserid;
			// The stored password is decoded for display, and ApplyChanges encodes it again.
			textboxRegistrarPassword.Text = Siemens.Runtime.Convert.FromBase64(m_param.RegistrarPassword);
			textboxRegistrarRealm.Text = m_param.RegistrarRealm;
			textboxProxyServer.Text = m_param.ProxyServer;
			textboxProxyDomainOutbound.Text = m_param.ProxyOutboundDomain;
			checkboxProxyOutboundEnabled.Checked = m_param.ProxyOutboundEnabled;
			textboxGatewayServer.Text = m_param.GatewayServer;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing
				&& components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.frameProxy = new Siemens.OptiClient.Forms.Frame();
			this.checkboxProxyOutboundEnabled = new Siemens.OptiClient.Forms.Checkbox();
			this.textboxProxyDomainOutbound = new Siemens.OptiClient.Forms.Textbox();
			this.labelProxyDomainOutbound = new Siemens.OptiClient.Forms.Label();
			this.textboxProxyServer = new Siemens.OptiClient.Forms.Textbox();
			this.labelProxyServer = new Siemens.OptiClient.Forms.Label();
			this.frameRegistrar = new Siemens.OptiClient.Forms.Frame();
			this.textboxRegistrarRealm = new Siemens.OptiClient.Forms.Textbox();
			this.labelRealm = new Siemens.OptiClient.Forms.Label();
			this.textboxRegistrarUserid = new Siemens.OptiClient.Forms.Textbox();
			this.labelRegistrarUserid = new Siemens.OptiClient.Forms.Label();
			this.textboxRegistrarPassword = new Siemens.OptiClient.Forms.Textbox();
			this.labelRegistrarPassword = new Siemens.OptiClient.Forms.Label();
			this.textboxRegistrarServer = new Siemens.OptiClient.Forms.Textbox();
			this.labelRegistrarServer = new Siemens.OptiClient.Forms.Label();
			this.frameGateway = new Siemens.OptiClient.Forms.Frame();
			this.textboxGatewayServer = new Siemens.OptiClient.Forms.Textbox();
			this.labelGatewayServer = new Siemens.OptiClient.Forms.Label();
			this.frameProxy.SuspendLayout();
			this.frameRegistrar.SuspendLayout();
			this.frameGateway.SuspendLayout();
			this.SuspendLayout();
			// 
			// frameProxy
			// 
			this.frameProxy.Controls.Add(this.checkboxProxyOutboundEnabled);
			this.frameProxy.Controls.Add(this.textboxProxyDomainOutbound);
			this.frameProxy.Controls.Add(this.labelProxyDomainOutbound);
			this.frameProxy.Controls.Add(this.textboxProxyServer);
			this.frameProxy.Controls.Add(this.labelProxyServer);
			this.frameProxy.Location = new System.Drawing.Point(8, 160);
			this.frameProxy.Name = "frameProxy";
			this.frameProxy.Size = new System.Drawing.Size(352, 104);
			this.frameProxy.TabIndex = 1;
			this.frameProxy.TabStop = false;
			this.frameProxy.Text = "SIP-Proxy";
			// 
			// checkboxProxyOutboundEnabled
			// 
			this.checkboxProxyOutboundEnabled.CheckAlign = System.Drawing.ContentAlignment.BottomRight;
			this.checkboxProxyOutboundEnabled.Location = new System.Drawing.Point(8, 80);
			this.checkboxProxyOutboundEnabled.Name = "checkboxProxyOutboundEnabled";
			this.checkboxProxyOutboundEnabled.Size = new System.Drawing.Size(328, 16);
			this.checkboxProxyOutboundEnabled.TabIndex = 4;
			this.checkboxProxyOutboundEnabled.Text = "Outbound-Proxy benutzen";
			// 
			// textboxProxyDomainOutbound
			// 
			this.textboxProxyDomainOutbound.Location = new System.Drawing.Point(144, 48);
			this.textboxProxyDomainOutbound.MaxLength = 255;
			this.textboxProxyDomainOutbound.Name = "textboxProxyDomainOutbound";
			this.textboxProxyDomainOutbound.Size = new System.Drawing.Size(200, 20);
			this.textboxProxyDomainOutbound.TabIndex = 3;
			this.textboxProxyDomainOutbound.Text = "";
			// 
			// labelProxyDomainOutbound
			// 
			this.labelProxyDomainOutbound.Location = new System.Drawing.Point(8, 48);
			this.labelProxyDomainOutbound.Name = "labelProxyDomainOutbound";
			this.labelProxyDomainOutbound.Size = new System.Drawing.Size(128, 23);
			this.labelProxyDomainOutbound.TabIndex = 2;
			this.labelProxyDomainOutbound.Text = "Outbound-Domain:";
			// 
			// textboxProxyServer
			// 
			this.textboxProxyServer.Location = new System.Drawing.Point(144, 16);
			this.textboxProxyServer.MaxLength = 255;
			this.textboxProxyServer.Name = "textboxProxyServer";
			this.textboxProxyServer.Size = new System.Drawing.Size(200, 20);
			this.textboxProxyServer.TabIndex = 1;
			this.textboxProxyServer.Text = "";
			// 
			// labelProxyServer
			// 
			this.labelProxyServer.Location = new System.Drawing.Point(8, 16);
			this.labelProxyServer.Name = "labelProxyServer";
			this.labelProxyServer.Size = new System.Drawing.Size(128, 23);
			this.labelProxyServer.TabIndex = 0;
			this.labelProxyServer.Text = "Server:";
			// 
			// frameRegistrar
			// 
			this.frameRegistrar.Controls.Add(this.textboxRegistrarRealm);
			this.frameRegistrar.Controls.Add(this.labelRealm);
			this.frameRegistrar.Controls.Add(this.textboxRegistrarUserid);
			this.frameRegistrar.Controls.Add(this.labelRegistrarUserid);
			this.frameRegistrar.Controls.Add(this.textboxRegistrarPassword);
			this.frameRegistrar.Controls.Add(this.labelRegistrarPassword);
			this.frameRegistrar.Controls.Add(this.textboxRegistrarServer);
			this.frameRegistrar.Controls.Add(this.labelRegistrarServer);
			this.frameRegistrar.Location = new System.Drawing.Point(8, 8);
			this.frameRegistrar.Name = "frameRegistrar";
			this.frameRegistrar.Size = new System.Drawing.Size(352, 144);
			this.frameRegistrar.TabIndex = 0;
			this.frameRegistrar.TabStop = false;
			this.frameRegistrar.Text = "SIP-Registrar";
			// 
			// textboxRegistrarRealm
			// 
			this.textboxRegistrarRealm.Location = new System.Drawing.Point(144, 112);
			this.textboxRegistrarRealm.MaxLength = 255;
			this.textboxRegistrarRealm.Name = "textboxRegistrarRealm";
			this.textboxRegistrarRealm.Size = new System.Drawing.Size(200, 20);
			this.textboxRegistrarRealm.TabIndex = 7;
			this.textboxRegistrarRealm.Text = "";
			// 
			// labelRealm
			// 
			this.labelRealm.Location = new System.Drawing.Point(8, 112);
			this.labelRealm.Name = "labelRealm";
			this.labelRealm.Size = new System.Drawing.Size(128, 23);
			this.labelRealm.TabIndex = 6;
			this.labelRealm.Text = "Realm:";
			// 
			// textboxRegistrarUserid
			// 
			this.textboxRegistrarUserid.Location = new System.Drawing.Point(144, 48);
			this.textboxRegistrarUserid.MaxLength = 0;
			this.textboxRegistrarUserid.Name = "textboxRegistrarUserid";
			this.textboxRegistrarUserid.Size = new System.Drawing.Size(200, 20);
			this.textboxRegistrarUserid.TabIndex = 3;
			this.textboxRegistrarUserid.Text = "";
			// 
			// labelRegistrarUserid
			// 
			this.labelRegistrarUserid.Location = new System.Drawing.Point(8, 48);
			this.labelRegistrarUserid.Name = "labelRegistrarUserid";
			this.labelRegistrarUserid.Size = new System.Drawing.Size(128, 23);
			this.labelRegistrarUserid.TabIndex = 2;
			this.labelRegistrarUserid.Text = "Kennung:";
			// 
			// textboxRegistrarPassword
			// 
			this.textboxRegistrarPassword.Location = new System.Drawing.Point(144, 80);
			this.textboxRegistrarPassword.Name = "textboxRegistrarPassword";
			this.textboxRegistrarPassword.PasswordChar = '*';
			this.textboxRegistrarPassword.Size = new System.Drawing.Size(200, 20);
			this.textboxRegistrarPassword.TabIndex = 5;
			this.textboxRegistrarPassword.Text = "";
			// 
			// labelRegistrarPassword
			// 
			this.labelRegistrarPassword.Location = new System.Drawing.Point(8, 80);
			this.labelRegistrarPassword.Name = "labelRegistrarPassword";
			this.labelRegistrarPassword.Size = new System.Drawing.Size(128, 23);
			this.labelRegistrarPassword.TabIndex = 4;
			this.labelRegistrarPassword.Text = "Kennwort:";
			// 
			// textboxRegistrarServer
			// 
			this.textboxRegistrarServer.Location = new System.Drawing.Point(144, 16);
			this.textboxRegistrarServer.MaxLength = 255;
			this.textboxRegistrarServer.Name = "textboxRegistrarServer";
			this.textboxRegistrarServer.Size = new System.Drawing.Size(200, 20);
			this.textboxRegistrarServer.TabIndex = 1;
			this.textboxRegistrarServer.Text = "";
			// 
			// labelRegistrarServer
			// 
			this.labelRegistrarServer.Location = new System.Drawing.Point(8, 16);
			this.labelRegistrarServer.Name = "labelRegistrarServer";
			this.labelRegistrarServer.Size = new System.Drawing.Size(128, 23);
			this.labelRegistrarServer.TabIndex = 0;
			this.labelRegistrarServer.Text = "Server:";
			// 
			// frameGateway
			// 
			this.frameGateway.Controls.Add(this.textboxGatewayServer);
			this.frameGateway.Controls.Add(this.labelGatewayServer);
			this.frameGateway.Location = new System.Drawing.Point(8, 272);
			this.frameGateway.Name = "frameGateway";
			this.frameGateway.Size = new System.Drawing.Size(352, 48);
			this.frameGateway.TabIndex = 2;
			this.frameGateway.TabStop = false;
			this.frameGateway.Text = "SIP-Gateway";
			// 
			// textboxGatewayServer
			// 
			this.textboxGatewayServer.Location = new System.Drawing.Point(144, 16);
			this.textboxGatewayServer.MaxLength = 255;
			this.textboxGatewayServer.Name = "textboxGatewayServer";
			this.textboxGatewayServer.Size = new System.Drawing.Size(200, 20);
			this.textboxGatewayServer.TabIndex = 1;
			this.textboxGatewayServer.Text = "";
			// 
			// labelGatewayServer
			// 
			this.labelGatewayServer.Location = new System.Drawing.Point(8, 16);
			this.labelGatewayServer.Name = "labelGatewayServer";
			this.labelGatewayServer.Size = new System.Drawing.Size(128, 23);
			this.labelGatewayServer.TabIndex = 0;
			this.labelGatewayServer.Text = "Server:";
			// 
			// ServerOptionControl
			// 
			this.Controls.Add(this.frameGateway);
			this.Controls.Add(this.frameRegistrar);
			this.Controls.Add(this.frameProxy);
			this.Name = "ServerOptionControl";
			this.Text = "Server";
			this.frameProxy.ResumeLayout(false);
			this.frameRegistrar.ResumeLayout(false);
			this.frameGateway.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Writes back every field the constructor loaded, overwriting the object's values with the
		/// current control contents.
		/// </summary>
		public override void ApplyChanges()
		{
			m_param.RegistrarServer = textboxRegistrarServer.Text;
			m_param.RegistrarUserid = textboxRegistrarUserid.Text;
			m_param.RegistrarPassword = Siemens.Runtime.Convert.ToBase64(textboxRegistrarPassword.Text);
			m_param.RegistrarRealm = textboxRegistrarRealm.Text;
			m_param.ProxyServer = textboxProxyServer.Text;
			m_param.ProxyOutboundDomain = textboxProxyDomainOutbound.Text;
			m_param.ProxyOutboundEnabled = checkboxProxyOutboundEnabled.Checked;
			m_param.GatewayServer = textboxGatewayServer.Text;
			// Called only after all fields are written, so the base implementation runs on the
			// updated object.
			base.ApplyChanges();
		}
	}
}
