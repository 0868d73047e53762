/*
 * MakeOutgoingCall is a "Make Call" form that is meant to be used through one shared instance from
 * getInstance. SetClipboardText stores the text to dial and refreshes the labels with it and with
 * the preferred outgoing device from UserDeviceService. Clicking the device label, or picking a
 * device in the MakeCallSubMenu opened by the arrow button, raises ClickEvent with a
 * SearchEventArgs and then closes the form. A user close of the shared instance is turned into a
 * hide, so it can be shown again. LastDialNumbers keeps one static list of dialed numbers, and
 * CanInitConnection, IsNumber and getOnlyNumbers2Dial inspect or filter dial strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.UserDeviceService;
using Siemens.Runtime;
using Siemens.OptiClient.Audio;
using System.Diagnostics;
using Siemens.Windows.Forms;
using Siemens.Collections;
using String = System.String;


namespace Siemens.OptiClient.PhoneControls
{
    public class LastDialNumbers
    {
        private static Siemens.OptiClient.Serialization.List<DialedNumberParam> _instance;

        /// <summary>
        /// Created on first get. Setting it to null makes the next get start a new empty list.
        /// </summary>
        public static Siemens.OptiClient.Serialization.List<DialedNumberParam> Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Siemens.OptiClient.Serialization.List<DialedNumberParam>();
                }
                return _instance;
            }
            set
            {
                _instance = value;
            }

        }
    }

    public class MakeOutgoingCall : ExtendedForm
    {
        private MakeCallSubMenu _makeCallSubMenu;
        private static readonly string lng_topic = "MakeOutgoingCall";
        private static readonly string l_sCallToText = Lng.GetString(lng_topic, "CallTo.Text", "Call to");
        private static readonly string l_sCallFromText = Lng.GetString(lng_topic, "CallFrom.Text", "Call from");
        private string _sClipboardText = "";

        private Siemens.OptiClient.UserDeviceService.UserDeviceService _userDeviceService = null;
        public event SearchEventHandler ClickEvent;

        /// <summary>
        /// Shared instance returned by getInstance. SetClipboardText and
        /// MakeOutgoingCall_FormClosing both refer to it.
        /// </summary>
        private static MakeOutgoingCall _MakeOutgoingCall = null;

        public static MakeOutgoingCall getInstance()
        {
            if (_MakeOutgoingCall == null)
            {
                _MakeOutgoingCall = new MakeOutgoingCall();
            }
            return _MakeOutgoingCall;
        }

        public MakeOutgoingCall()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Refreshes the labels of the shared instance, not of this object, so getInstance must
        /// have run before this is called.
        /// </summary>
        public void SetClipboardText(string sClipboardText)
        {
            Trace.WriteLine("MakeOutgoingCall, SetClipboardText");
            _sClipboardText = sClipboardText;

            _MakeOutgoingCall.MakeOutgoingCall_Load();
        }

        private void MakeOutgoingCall_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the shared instance, and only on a user close while not disposed, is hidden
            // instead of closed. Any other instance closes normally.
            if (_MakeOutgoingCall == this && e.CloseReason == CloseReason.UserClosing && !_MakeOutgoingCall.IsDisposed)
            {
                e.Cancel = true;
                _MakeOutgoingCall.Hide();
            }
        }

        /// <summary>
        /// Fetched from PluginManager on first use. If the service is not found the field stays
        /// null and the lookup runs again on the next access, so callers check for null.
        /// </summary>
        private Siemens.OptiClient.UserDeviceService.UserDeviceService UserDeviceService
        {
            get
            {
                if (_userDeviceService == null)
                {
                    _userDeviceService = (Siemens.OptiClient.UserDeviceService.UserDeviceService)PluginManager.GetService(typeof(Siemens.OptiClient.UserDeviceService.UserDeviceService));
                }
                return _userDeviceService;
            }
        }


        private void buttonSelectOutgoingDevice_Click(object sender, EventArgs e)
        {
            DeviceInfo[] deviceInfoArray = null;

            if (this.UserDeviceService != null)
            {
                deviceInfoArray = this.UserDeviceService.GetAllDevices();
            }
            if (deviceInfoArray != null)
            {
                //close previous menu, if open
                if (_makeCallSubMenu != null && !_makeCallSubMenu.IsDisposed)
                {
                    _makeCallSubMenu.Close();
                    _makeCallSubMenu = null;
                }
                _makeCallSubMenu = new MakeCallSubMenu(deviceInfoArray, _sClipboardText);
                // The submenu is placed just below the arrow button in screen terms: form origin
                // plus panel offset plus button offset plus button height. With the form at
                // (100,200), the panel at (0,90) and the button at (166,18) with height 14, the
                // menu goes to (266,322).
                _makeCallSubMenu.Location = new Point(this.Location.X + panel1.Location.X + buttonSelectOutgoingDevice.Location.X, this.Location.Y + panel1.Location.Y + buttonSelectOutgoingDevice.Location.Y + buttonSelectOutgoingDevice.Size.Height);
                _makeCallSubMenu.WindowState = FormWindowState.Normal;
                _makeCallSubMenu.AutoSize = true;
                Utils.getInstance().fixFormLocation(_makeCallSubMenu, true);

                // The handler is removed again in OnClickToMakeCallEvent before the menu is
                // closed.
                _makeCallSubMenu.ClickToMakeCallEvent += OnClickToMakeCallEvent;
                _makeCallSubMenu.Show();
                if (_makeCallSubMenu.Visible)
                {
                    Trace.WriteLine("UserContactEx, OpenMakeCallSubMenu");
                }
            }
        }

        /// <summary>
        /// Shared by the device label and the submenu. It raises ClickEvent first and then closes
        /// the submenu and this form, which MakeOutgoingCall_FormClosing turns into a hide for the
        /// shared instance.
        /// </summary>
        private void OnClickToMakeCallEvent(SearchEventArgs e)
        {
            OnClickEvent(e);
            if (_makeCallSubMenu != null)
            {
                _makeCallSubMenu.ClickToMakeCallEvent -= OnClickToMakeCallEvent;
                _makeCallSubMenu.Close();
            }
            this.Close();
        }

        private void labelOutgoingDevice_Click(object sender, EventArgs e)
        {
            // Make call internal....
            OnClickToMakeCallEvent(new SearchEventArgs(SearchAction.dial, _sClipboardText));

        }

        protected virtual void OnClickEvent(SearchEventArgs e)
        {
            if (ClickEvent != null)
            {
                ClickEvent(e);
            }
        }

        /// <summary>
        /// Only the part before the first ';' is shown. For "123;abc", labelCallTo reads "Call to
        /// 123" and labelNumber reads "(123)". If no preferred device is found, labelOutgoingDevice
        /// keeps its earlier text.
        /// </summary>
        private void MakeOutgoingCall_Load()
        {
            Trace.WriteLine("MakeOutgoingCall - MakeOutgoingCall_Load - Enter");

            string numbertodial = _sClipboardText;
            if (numbertodial.Contains(";"))
            {
                numbertodial = numbertodial.Split(';')[0];
            }

            labelCallTo.Text = l_sCallToText + " " + numbertodial;

            labelNumber.Text = "(" + numbertodial + ")";
            labelCallFrom.Text = l_sCallFromText;

            DeviceInfo preferreddevice = null;
            if (this.UserDeviceService != null)
                preferreddevice = this.UserDeviceService.GetPreferredDeviceForOutgoingCall() as DeviceInfo;
            if (preferreddevice != null)
            {
                labelOutgoingDevice.Text = preferreddevice.Name;
            }

            Trace.WriteLine("MakeOutgoingCall - MakeOutgoingCall_Load - Leave");
        }

        /// <summary>
        /// checks if it is possible to initiate a connection to the passed number in numberToDial
        /// </summary>
        /// <param name="numberToDial">elements could be a phone number or sip address</param>
        /// <returns></returns>
        internal bool CanInitConnection(string numberToDial)
        {

                Trace.WriteLine("MakeOutgoingCall - CanInitConnection - Enter");

                // numberToDial must not be null. An empty string gives -1 from LastIndexOf and
                // ends up returning false.
                string stringToCheck = numberToDial; 
                int lastChangeCharIsAPlus = stringToCheck.LastIndexOf("+");
                // A '+' at index 0 is left as it is. A later '+' cuts away everything before the
                // last one, so "0049+49123" is checked as "+49123".
                if (lastChangeCharIsAPlus > 0)
                {
                    // When "+" signals not at the first position but there are numbers before
                    // we have to remove these numbers, for example in Siri's magic number
                    // The phone number always starts with "+"
                    stringToCheck = stringToCheck.Substring(lastChangeCharIsAPlus);

                    Trace.WriteLine("ConnectTo-Hotkey Remove characters before + signal: " + stringToCheck);
                }

                // Only the first character is checked, so "1abc" passes. A SIP address only needs
                // to contain both "sip:" and "@".
                if (IsNumber(stringToCheck) || (stringToCheck.Contains("sip:") && stringToCheck.Contains("@")))
                {
                    return true;
                }
                else
                {
                    return false;
                }
        }

        /// <summary>
        /// Checks if the text starts with a digit or "+"
        /// </summary>
        /// <param name="sText">text to check</param>
        /// <returns></returns>
        private bool IsNumber(string sText)
        {
            // Returns true when the first character is a digit or '+'. Null or empty text gives
            // false.
            if (string.IsNullOrEmpty(sText))
                return false;
            switch (sText[0])
            {
                case '+':
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps digits, ',' and '#' and drops every other character. Null or empty input returns
        /// an empty string.
        /// </summary>
        private string getOnlyNumbers2Dial(string text)
        {
            string result = string.Empty;

            if (!String.IsNullOrEmpty(text))
            {
                foreach (char c in text)
                {
                    if ((c == '+') || (c == '0') || (c == '1') || (c == '2') || (c == '3') ||
                                (c == '4') || (c == '5') || (c == '6') || (c == '7') ||
                                (c == '8') || (c == '9') || (c == ',') || (c == '#'))
                    {
                        // A '+' drops everything collected before it, so only the last '+' and
                        // what follows it remain. For "12+49 (89) 700#1", "12" is built first, the
                        // '+' resets the result to "+", and the result is "+4989700#1".
                        if (c == '+')
                            result = "+"; //take care about only one + (because of force numbers)
                        else
                            result += (c.ToString());
                    }
                }
            }

            Trace.WriteLine("getOnlyNumbers2Dial returns: " + result);
            return result;
        }

        #region Designer

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MakeOutgoingCall));
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonSelectOutgoingDevice = new System.Windows.Forms.Button();
            this.labelOutgoingDevice = new System.Windows.Forms.Label();
            this.labelCallFrom = new System.Windows.Forms.Label();
            this.labelCallTo = new System.Windows.Forms.Label();
            this.labelNumber = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(77, 74, 73);
            this.panel1.Controls.Add(this.buttonSelectOutgoingDevice);
            this.panel1.Controls.Add(this.labelOutgoingDevice);
            this.panel1.Controls.Add(this.labelCallFrom);
            this.panel1.Location = new System.Drawing.Point(0, 90);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(499, 86);
            this.panel1.TabIndex = 0;
            // 
            // buttonSelectOutgoingDevice
            // 
            this.buttonSelectOutgoingDevice.BackColor = System.Drawing.Color.Transparent;
            this.buttonSelectOutgoingDevice.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.arrow_down_devices;
            this.buttonSelectOutgoingDevice.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonSelectOutgoingDevice.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonSelectOutgoingDevice.FlatAppearance.BorderSize = 0;
            this.buttonSelectOutgoingDevice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSelectOutgoingDevice.Location = new System.Drawing.Point(166, 18);
            this.buttonSelectOutgoingDevice.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSelectOutgoingDevice.Name = "buttonSelectOutgoingDevice";
            this.buttonSelectOutgoingDevice.Size = new System.Drawing.Size(14, 14);
            this.buttonSelectOutgoingDevice.TabIndex = 2;
            this.buttonSelectOutgoingDevice.UseVisualStyleBackColor = false;
            this.buttonSelectOutgoingDevice.Click += new System.EventHandler(this.buttonSelectOutgoingDevice_Click);
            // 
            // labelOutgoingDevice
            // 
            this.labelOutgoingDevice.AutoSize = true;
            this.labelOutgoingDevice.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelOutgoingDevice.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOutgoingDevice.ForeColor = System.Drawing.Color.White;
            this.labelOutgoingDevice.Location = new System.Drawing.Point(29, 50);
            this.labelOutgoingDevice.Name = "labelOutgoingDevice";
            this.labelOutgoingDevice.Size = new System.Drawing.Size(105, 17);
            this.labelOutgoingDevice.TabIndex = 1;
            this.labelOutgoingDevice.Text = "OutgoingDevice";
            this.labelOutgoingDevice.Click += new System.EventHandler(this.labelOutgoingDevice_Click);
            // 
            // labelCallFrom
            // 
            this.labelCallFrom.AutoSize = true;
            this.labelCallFrom.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCallFrom.ForeColor = System.Drawing.Color.White;
            this.labelCallFrom.Location = new System.Drawing.Point(21, 18);
            this.labelCallFrom.Name = "labelCallFrom";
            this.labelCallFrom.Size = new System.Drawing.Size(65, 17);
            this.labelCallFrom.TabIndex = 0;
            this.labelCallFrom.Text = "Call From";
            // 
            // labelCallTo
            // 
            this.labelCallTo.AutoSize = true;
            this.labelCallTo.Font = new System.Drawing.Font("Segoe UI Semibold", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCallTo.Location = new System.Drawing.Point(20, 29);
            this.labelCallTo.Name = "labelCallTo";
            this.labelCallTo.Size = new System.Drawing.Size(129, 28);
            this.labelCallTo.TabIndex = 1;
            this.labelCallTo.Text = "Call to Name";
            // 
            // labelNumber
            // 
            this.labelNumber.AutoSize = true;
            this.labelNumber.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNumber.Location = new System.Drawing.Point(21, 57);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.Size = new System.Drawing.Size(109, 17);
            this.labelNumber.TabIndex = 2;
            this.labelNumber.Text = "Device (Number)";
            // 
            // MakeOutgoingCall
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(498, 245);
            this.Controls.Add(this.labelNumber);
            this.Controls.Add(this.labelCallTo);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MakeOutgoingCall";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Make Call";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MakeOutgoingCall_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelCallTo;
        private System.Windows.Forms.Label labelNumber;
        private System.Windows.Forms.Label labelCallFrom;
        private System.Windows.Forms.Label labelOutgoingDevice;
        private System.Windows.Forms.Button buttonSelectOutgoingDevice;

        #endregion

    }
}
