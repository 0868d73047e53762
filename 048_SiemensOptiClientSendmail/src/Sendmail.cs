/*
 * Registers an e-mail plugin whose provider owns one connection service, and that service hands
 * mailto addresses to the operating system's mail handler. The provider builds the service at
 * construction and returns it from GetServices. The service supplies an address edit control
 * checked by a regular expression, a menu action with an icon, and InitConnection entry points.
 * Both the action handler and InitConnection end in SendMail, which rejects any URI whose format
 * is not "mailto".
 */
using System;
using Siemens.Runtime;
using System.Collections.Generic;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using System.Drawing;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Diagnostics;
using Uri = Siemens.Runtime.Uri;

namespace Siemens.OptiClient.Sendmail
{
    /// <summary>
    /// Edit control for "MAILTO" addresses; the base class applies ValidValueRegExpr and shows
    /// MsgInvalidValue on a mismatch.
    /// </summary>
    public class SendmailConnectionServicePropertiesDialog : CommAddrsEditControl
	{
        public SendmailConnectionServicePropertiesDialog(string sPropertyType, Contact contact)
            : base(sPropertyType, contact, Lng.GetString("SendmailProvider", "CommAddrMsg.Name", "E-Mail"))
        {
            ValidValueRegExpr=@"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
            MsgInvalidValue=Lng.GetString("SendmailProvider", "CommAddrMsg.Text", "Bitte geben Sie eine gültige E-Mail-Adresse ein.");
        }
	}

    [AttributeUsage(AttributeTargets.Class)]
    public class SendmailDescription : PluginDescriptionAttribute
    {
        public SendmailDescription()
            : base()
        {
            // Any failure is swallowed so building the attribute cannot throw; a missing "Image"
            // resource simply leaves Image unset.
            try
            {
                Name = Lng.GetString("SendmailProvider", "Text", "Sendmail-Provider");
                Description = Lng.GetString("SendmailProvider", "Description", "Ermöglicht das Versenden von E-Mails");
                PluginHelpContextId = 36000;
                OptionsHelpContextId = 36100;

                System.Resources.ResourceManager resource = new System.Resources.ResourceManager(typeof(SendmailDescription));
                Bitmap bmp = (Bitmap)resource.GetObject("Image");
                // Magenta pixels in the resource bitmap become transparent before the icon is
                // shown.
                bmp.MakeTransparent(Color.Magenta);
                Image = bmp;
            }
            catch { }
        }
    }

    public class SendmailProviderParameters : Parameter
    {

        public SendmailProviderParameters()
            : base()
        { }

    }


	/// <summary>
	/// Summary description for SendmailProvider.
	/// </summary>
    [Parameter(typeof(SendmailProviderParameters))]
    [SendmailDescription]
	public class SendmailProvider : Provider
	{
        /// <summary>
        /// Kept from the constructor argument, which is also passed to the base Provider.
        /// </summary>
        private SendmailProviderParameters m_param = null;
        private SendmailConnectionService m_serviceSendmail = null;
        public SendmailProvider(SendmailProviderParameters param)
            : base(param)
        {
            m_param = param;
            // The one service instance is created here and handed out by every GetServices call.
            m_serviceSendmail = new SendmailConnectionService(this);
            // Marked connected at once, since mail needs no session; only Stopp clears it.
            IsConnected = true;
        }

        public override void Start()
        {
            base.Start();
        }

        public override void Stopp()
        {
            IsConnected = false;
            base.Stopp();
        }

        public override IEnumerable<Service> GetServices()
        {
            yield return m_serviceSendmail;
        }
	}

	public class SendmailConnectionService : ConnectionService
	{
		public SendmailConnectionService(SendmailProvider provider) : base(provider, true, MediaTypes.Mail, "Connection.Mail", Lng.GetString("SendmailConnectionService", "Text", "E-Mail")) 
		{
		}

        public override IEnumerable<CommAddrsControl> CreateCommAddrsControls(Contact contact)
        {
            yield return new SendmailConnectionServicePropertiesDialog("MAILTO", contact);
        }

        public override ConnectionServiceAction[] ConnectionServiceActions(Contact contact)
        {
            // Builds the action set for the contact's "MAILTO" addresses.
            CommAddrConnectionServiceProperties serviceLayerActionOutlook = new CommAddrConnectionServiceProperties("MAILTO", contact);
            Bitmap flag = null;
            try
            {
                // If the icon cannot be loaded, flag stays null and the actions are created
                // without an icon.
                flag = new Bitmap(typeof(SendmailConnectionService), "SpeedDial_TypeEmail.png");
                flag.MakeTransparent(System.Drawing.Color.Magenta);
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("Unable to get the Action icon from DLL resource.", "SMAIL");
                Trace.WriteLine(ex.Message, "SMAIL");
            }
            // Each created action raises Action_Invoked, which reads the chosen address back from
            // the sender.
            return serviceLayerActionOutlook.CreateConnectionServiceActions("MAILTO", Lng.GetString("SendmailProvider", "menuitemSend", "Senden"), Lng.GetString("SendmailProvider", "labelMail", "E-Mail"), flag, new EventHandler(Action_Invoked));
        }

        public override void Action_Invoked(object sender, EventArgs e)
        {
            ConnectionServiceAction csa = sender as ConnectionServiceAction;
            if (csa == null)
            {
                return;
            }
            CommAddr ca = csa.CommAddr;
            if (ca == null)
            {
                return;
            }
            // The CommAddr is cast to Uri and rebuilt from its address and format with an empty
            // third part, so a non-mailto format is rejected in SendMail.
            SendMail(new Uri(((Uri)ca).Address, ((Uri)ca).Format, ""));
        }
		private bool SendMail(Uri uriDestination)
		{
            // The format check rejects anything other than "mailto", so callers must supply it;
            // the string InitConnection overload does so.
            if (uriDestination.Format != "mailto")
            {
                return false;
            }
			try
			{
				// Process.Start on a mailto URI lets the shell open the user's default mail
				// program rather than sending mail from this plugin. Mono's shell does not hand a
				// URI on, so on Linux the desktop's handler xdg-open gets it.
				if (Environment.OSVersion.Platform == PlatformID.Unix)
					System.Diagnostics.Process.Start("xdg-open", "\"" + uriDestination.FullUri + "\"");
				else
					System.Diagnostics.Process.Start(uriDestination.FullUri);
				Trace.WriteLine("Sending email to " + uriDestination.Address, "SMAIL");
				return true;
			}
			catch(Exception ex)
			{
				// Launch errors are reported through Failure.DoException instead of propagating,
				// and the caller gets false.
				Failure.DoException(ex);
			}
			return false;
		}

		private void serviceLayerActionEmail_Popup(object sender, System.EventArgs e)
		{}

        public override bool CanInitConnection(MediaTypes eMediaType, string sDestination)
        {
            // Wraps the string with an empty format; the answer depends only on the media type, so
            // the address itself is not checked.
            return CanInitConnection(eMediaType, new Uri(sDestination, "", "")).Successful;
        }

        public override ResultArgs CanInitConnection(MediaTypes eMediaType, Uri uriDestination)
        {
            // Only mail is accepted; any other media type yields an unsuccessful result.
            if (eMediaType != MediaTypes.Mail)
            {
                return new ResultArgs(false);
            }

            return new ResultArgs(true);
        }

        public override bool InitConnection(MediaTypes eMediaType, string sDestination)
        {
            return InitConnection(eMediaType, new Uri(sDestination, "mailto", "")).Successful;
        }

        public override ResultArgs InitConnection(MediaTypes eMediaType, Uri uriDestination)
        {
            if (eMediaType != MediaTypes.Mail)
            {
                return new ResultArgs(false);
            }

            // Success reflects whether the mail program could be launched, not whether any mail
            // was sent.
            return new ResultArgs(SendMail(uriDestination));
        }
	}
}
