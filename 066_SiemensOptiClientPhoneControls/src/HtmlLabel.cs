using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Threading;


namespace Siemens.OptiClient.PhoneControls
{
	/// <summary>
	/// A control containing a WebBrowser that shows a text box.
	/// </summary>
	public class HtmlLabel : System.Windows.Forms.UserControl
    {
		/// <summary>
		/// The id of the actual text box.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible( true )]
		private	const string EDITOR_ID = "theTextbox";

		/// <summary>
		/// Our own backup of the Text property...
		/// </summary>
		private string	_initText;

        // containers
        internal System.Windows.Forms.WebBrowser theBrowser;

		/// <summary>
		/// Are we ready?
		/// </summary>
        private bool	_browserReady	= false;

        private System.ComponentModel.IContainer components = null;

        List<String> emojiList = Utils.getInstance().emojiList;
		
        /// <summary>
		/// Standard constructor.
		/// </summary>
		public HtmlLabel()
        {
			InitializeComponent();
			
            // The document loads asynchronously. Until DocumentCompleted fires, Text only stores
            // its value in _initText.
            theBrowser.DocumentText = Siemens.OptiClient.PhoneControls.Properties.Resources.HtmlLabel;

			// Lets page script reach public members such as theBrowser_OnClick through
			// window.external.
			theBrowser.ObjectForScripting = this;
            // Sort then Reverse puts every emoji ahead of any shorter emoji that is its prefix, so
            // the Replace loop in formatEmojis tries the longer one first. The list is shared
            // through Utils, so each new instance reorders the same list.
            emojiList.Sort();  // because of regex containment (grinning-face is always found first!!!)
            emojiList.Reverse();
        }

        #region Properties

        /// <summary>
        /// Overwrite Text Property
        /// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Bindable(true)]
		public override string Text
		{
			get
			{
				WaitUntilBrowserReady();

				// InnerText drops the link and span markup, so the getter returns plain text.
				string	sHtmlText	= theBrowser.Document.All[ EDITOR_ID ].InnerText;

				if( String.IsNullOrEmpty(sHtmlText) )
					return String.Empty;

				return sHtmlText;
			}
			set
			{
				// Only the latest value set before loading is kept. It is applied in
				// theBrowser_DocumentCompleted.
				if( _browserReady==false )
				{
					_initText	= value;
					return;
				}
                theBrowser.Document.All[EDITOR_ID].InnerHtml = Format2Html(value);
			}
		}

        /// <summary>
        /// Get the height of thecompletely loaded text
        /// </summary>
        public int textHeight
        {
            get
            {
                int iSuggestedHeight = 0;
                // Stays 0 until the document has elements and the text element exists.
                if( theBrowser.Document.All.Count>0 )
                    if(theBrowser.Document.All[EDITOR_ID]!=null)  iSuggestedHeight = theBrowser.Document.All[EDITOR_ID].ScrollRectangle.Height;
                return iSuggestedHeight;
            }
        }
   		
        #endregion

		#region Helper methods

		/// <summary>
		/// Replace URLs with HRef...
		/// </summary>
		/// <param name="m"></param>
		/// <returns></returns>
        private static string ReplaceURltoHRef(Match m)
        {
            string	sUrl=m.ToString();
            string	s = sUrl.Trim();
            Regex protocolCheck = new Regex(@"^(?<proto>\w+)://[^/]");
            Match found = protocolCheck.Match(s);
            if (!found.Success) s = "http://" + s;

            // onclick returning false keeps the browser from following the link.
            sUrl="<a href=\"" + s + "\" target=\"_blank\" onclick=\"return false;\">" + sUrl + "</a>";
            return sUrl;
        }

        private string Format2Html(string input)
		{
            Regex theURLRegex = new Regex(@"((www\.|(http|https|ftp|news|file)+\:\/\/)[&#95;.A-Za-z0-9-]+\.[_A-Za-z0-9\/&#95;:@=.+?,##%&~-]*[^.|\'|\# |!|\(|?|,| |>|<|;|\)])");
            // "&" must be escaped first, otherwise the "&lt;" made on the next line would turn
            // into "&amp;lt;".
            input = input.Replace("&", "&amp;");
            input = input.Replace("<", "&lt;");
            input = input.Replace(">", "&gt;");
            input = input.Replace("\"", "&quot;");
            input = input.Replace("'", "&#39;");
            String returntext = theURLRegex.Replace(input, new MatchEvaluator(ReplaceURltoHRef));
            // CRLF is replaced before a bare LF so "\r\n" gives a single "<br/>" with no stray
            // "\r" left over.
            returntext = returntext.Replace("\r\n", "<br/>");
            returntext = returntext.Replace("\n", "<br/>");
            // Emoji are wrapped after escaping so that their span markup is not escaped as well.
            returntext = formatEmojis(returntext);
			return returntext;

		}

        /// <summary>
        /// Is the text a single emoji
        /// </summary>
        /// <param name="emoji">Text to be checked</param>
        /// <returns>true or false</returns>
        private bool isSingleEmoji(String emoji)
        {
            if (String.IsNullOrEmpty(emoji))
                return false;
            else if (emoji.Length > 4)  // because of mules that contain more than one char
                return false;
            else
                return emojiList.Contains(emoji);
        }

        /// <summary>
        /// Replace emojis with styled emojis
        /// </summary>
        /// <param name="message">original text with emojis</param>
        /// <returns>styled text</returns>
        private String formatEmojis(String message)
        {
            if (!String.IsNullOrEmpty(message))
            {
                // This sees the already converted HTML, so an emoji followed by a line break no
                // longer counts as a single emoji.
                if (isSingleEmoji(message))
                {
                    message = "<span class=\"emojiLg\">"+message+"</span>";
                }
                else
                {
                    foreach (String emoji in emojiList)
                    {
                        message = message.Replace(emoji, "<span class=\"emoji\">"+emoji+"</span>"); 
                    }
                }
            }
            return message;
        }

		#endregion

		#region Browser events
		
		/// <summary>
		/// Called when the document in the browser control has completed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void theBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
                // done
				_browserReady	= true;

                // Update color
                SetbackgroundColorInBrowser();

				// Set initial text...
				if( String.IsNullOrEmpty( _initText )==false )
				{
                    // The text is applied after the colour is set. Clearing it stops a later
                    // DocumentCompleted from applying it again.
                    theBrowser.Document.All[EDITOR_ID].InnerHtml = Format2Html(_initText);
					_initText	= String.Empty;
				}
        }

		#endregion

		#region Helper methods


		/// <summary>
		/// Helper method which blocks until the browser is ready.
		/// </summary>
		private void WaitUntilBrowserReady()
		{	
			if( _browserReady==true )
				return;

			// Wait until browser is complete...	
			for( int i=0; i<60; i++ )
			{
				if( _browserReady==true )
					break;

              System.Threading.Thread.Sleep(100);
              System.Windows.Forms.Application.DoEvents();
			}
		}

        /// <summary>
        /// Update color in the browser part
        /// </summary>
        private void SetbackgroundColorInBrowser()
        {
            if (_browserReady)
            {
                    // Change backcolour...
                    theBrowser.Document.InvokeScript("SetbackgroundColor", new object[] { this.BackColor });
            }
        }

		/// <summary>
		/// Click method on label.
		/// Called by JavaScript from DHTML.
		/// </summary>
        public void theBrowser_OnClick()
        {
            // Raises this control's Click, so handlers attached to HtmlLabel also see clicks made
            // inside the browser.
            base.OnClick(EventArgs.Empty);
        }

		#endregion

		#region Designer


		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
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
            this.theBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // theBrowser
            // 
            this.theBrowser.AllowNavigation = false;
            this.theBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.theBrowser.Location = new System.Drawing.Point(0, 0);
            this.theBrowser.Margin = new System.Windows.Forms.Padding(0);
            this.theBrowser.MinimumSize = new System.Drawing.Size(10, 10);
            this.theBrowser.Name = "theBrowser";
            this.theBrowser.ScriptErrorsSuppressed = true;
            this.theBrowser.ScrollBarsEnabled = false;
            this.theBrowser.Size = new System.Drawing.Size(200, 20);
            this.theBrowser.TabIndex = 0;
            this.theBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.theBrowser_DocumentCompleted);
            // 
            // HtmlLabel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.theBrowser);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Font = new System.Drawing.Font("Segoe UI Emoji", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "HtmlLabel";
            this.Size = new System.Drawing.Size(200, 20);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
