/*
 * A WinForms chip that shows one contact as a name label between left and right edge images, plus
 * a small picture box that shows presence and turns into a remove button on hover. The constructor
 * picks a dial number from the participant's numbers and assigns ContactInfo. The ContactInfo
 * setter fills the label and tooltips on the UI thread. A left click on the remove box raises
 * ClickEvent with a delete action, that dial number and the participant. The label's width drives
 * the control's width, and SetMaximalWidth caps the label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elmerio;

namespace Siemens.OptiClient.PhoneControls
{
    public class UserContactBoard : UserControl
    {
        public UserContactBoard(Participant contactInfo)
        {
            InitializeComponent();
            // Starts transparent, which replaces the designer's offline image; a null participant
            // leaves it transparent.
            remove.BackgroundImage = Properties.Resources.transparent30x30;
            if (contactInfo != null)
            {
                ContactInfo = contactInfo;
                // The first non-empty number wins, in the order Business, Mobile, Home, Video: an
                // empty Business with Mobile "123" gives "123". If all are empty, the Video value
                // is kept as it is.
                dialnumber = contactInfo.Business;
                if (String.IsNullOrEmpty(dialnumber))
                {
                    dialnumber = contactInfo.Mobile;
                    if (String.IsNullOrEmpty(dialnumber))
                    {
                        dialnumber = contactInfo.Home;
                        if (String.IsNullOrEmpty(dialnumber))
                            dialnumber = contactInfo.Video;
                    }
                }
            }
        }
        string dialnumber;

        public event SearchEventHandler ClickEvent;
        protected virtual void OnClickEvent(SearchEventArgs e)
        {
            // With no handler attached, the click is dropped silently.
            if (ClickEvent != null)
            {
                ClickEvent(e);
            }
        }

        Participant _contactInfo = null;

        public Participant ContactInfo
        {
            get { return _contactInfo; }
            // A null value clears the field but leaves the label, image and tooltips showing the
            // previous contact.
            set
            {
                _contactInfo = value;
                if (_contactInfo != null)
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            name.Text = _contactInfo.DisplayName;
                            remove.BackgroundImage = _contactInfo.GetPresenceImageContact();
                            this.name.TabStop = false;
                            // Clearing first stops tooltips from stacking up when the contact is
                            // assigned again.
                            this.toolTip.RemoveAll();
                            this.toolTip.ShowAlways = true;
                            this.toolTip.SetToolTip(this.remove, _slRemoveFromBoard);
                            this.toolTip.SetToolTip(this.name, _contactInfo.DisplayName);
                        }));
                    }
                    else
                    {
                        name.Text = _contactInfo.DisplayName;
                        remove.BackgroundImage = _contactInfo.GetPresenceImageContact();
                        this.name.TabStop = false;
                        this.toolTip.RemoveAll();
                        this.toolTip.ShowAlways = true;
                        this.toolTip.SetToolTip(this.remove, _slRemoveFromBoard);
                        this.toolTip.SetToolTip(this.name, _contactInfo.DisplayName);
                    }
                }
            }
        }

        public void SetMaximalWidth(int width)
        {
            // Only the width limit changes; the 18 px label height is kept.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    if (this.name.MaximumSize.Width != width)
                        this.name.MaximumSize = new System.Drawing.Size(width, this.name.MaximumSize.Height);

                    // Switching AutoSize off and on again makes the control work out its size anew
                    // from the new label limit.
                    this.AutoSize = false;
                    this.AutoSize = true;
                }
             ));
            }
            else
            {
                if (this.name.MaximumSize.Width != width)
                    this.name.MaximumSize = new System.Drawing.Size(width, this.name.MaximumSize.Height);

                this.AutoSize = false;
                this.AutoSize = true;
            }
        }

        private void UserContactBoard_MouseHover(object sender, EventArgs e)
        {
            // Hover state: the remove glyph is set as Image over the presence BackgroundImage,
            // which hides presence until MouseLeave puts the transparent image back.
            this.BackColor = Color.FromArgb(179, 178, 180);
            this.name.BackColor = Color.FromArgb(179, 178, 180);
            this.right.Image = Properties.Resources.BoardUserButtonRightHover;
            this.left.Image = Properties.Resources.BoardUserButtonLeftHover;
            this.remove.Image = Properties.Resources.BoardUserButtonRemove;
        }

        private void UserContactBoard_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = Color.FromArgb(124, 123, 127);
            this.name.BackColor = Color.FromArgb(124, 123, 127);
            this.right.Image = Properties.Resources.BoardUserButtonRight;
            this.left.Image = Properties.Resources.BoardUserButtonLeft;
            this.remove.Image = Properties.Resources.transparent30x30;
        }

        private void remove_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("remove_Click " + (_contactInfo != null ? _contactInfo.DisplayName : null));
            // This cast needs the Click to carry MouseEventArgs, which a mouse click does.
            MouseEventArgs me = (MouseEventArgs)e;
            if (me.Button == MouseButtons.Left)
            {
                this.OnClickEvent(new SearchEventArgs(SearchAction.delete, this.dialnumber, this.ContactInfo));
            }
        }

        private static readonly string lng_topic = "UserContactBoard";
        /// <summary>
        /// Looked up once when the class is initialized and shared by every instance.
        /// </summary>
        private static readonly string _slRemoveFromBoard = Siemens.Runtime.Lng.GetString(lng_topic, "remove.Text", "Remove");

        private void name_SizeChanged(object sender, EventArgs e)
        {
            // The 40 px covers the label's 25 px offset and the right edge. A 100 px label gives a
            // width of 140 with the right image at 135. The 220 px label cap plus 40 equals the
            // control's 260 px maximum.
            this.Width = this.name.Width + 40;
            this.right.Left = this.Width - 5;
        }

        private IContainer components = null;
        private PictureBox left;
        private PictureBox right;
        private PictureBox remove;
        private Label name;
        private ToolTip toolTip;

        protected override void Dispose(bool disposing)
        {
            // The components container owns the tooltip, so disposing it releases the tooltip too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The control, the label and the remove box all get the same hover handlers, so the hover
        /// look stays while the pointer moves across the child controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.right = new PictureBox();
            this.left = new PictureBox();
            this.remove = new PictureBox();
            this.name = new Label();
            this.toolTip = new ToolTip(this.components);
            ((ISupportInitialize)this.right).BeginInit();
            ((ISupportInitialize)this.left).BeginInit();
            ((ISupportInitialize)this.remove).BeginInit();
            this.SuspendLayout();
            // 
            // right
            // 
            this.right.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.right.Image = Properties.Resources.BoardUserButtonRight;
            this.right.Location = new Point(105, 0);
            this.right.Margin = new Padding(0);
            this.right.Name = "right";
            this.right.Size = new Size(8, 26);
            this.right.TabIndex = 1;
            this.right.TabStop = false;
            // 
            // left
            // 
            this.left.Image = Properties.Resources.BoardUserButtonLeft;
            this.left.Location = new Point(0, 0);
            this.left.Margin = new Padding(0);
            this.left.Name = "left";
            this.left.Size = new Size(8, 26);
            this.left.TabIndex = 0;
            this.left.TabStop = false;
            // 
            // remove
            // 
            this.remove.BackColor = Color.FromArgb(124, 123, 127);
            this.remove.BackgroundImage = Properties.Resources.PresenceStateOffline;
            this.remove.BackgroundImageLayout = ImageLayout.Stretch;
            this.remove.Cursor = Cursors.Hand;
            this.remove.Location = new Point(6, 5);
            this.remove.Margin = new Padding(0);
            this.remove.Name = "remove";
            this.remove.Size = new Size(16, 16);
            this.remove.TabIndex = 5;
            this.remove.TabStop = false;
            this.remove.Click += new EventHandler(this.remove_Click);
            this.remove.MouseEnter += new EventHandler(this.UserContactBoard_MouseHover);
            this.remove.MouseLeave += new EventHandler(this.UserContactBoard_MouseLeave);
            this.remove.MouseHover += new EventHandler(this.UserContactBoard_MouseHover);
            // 
            // name
            // 
            this.name.AutoEllipsis = true;
            this.name.AutoSize = true;
            this.name.BackColor = Color.FromArgb(124, 123, 127);
            this.name.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.name.ForeColor = SystemColors.ButtonHighlight;
            this.name.Location = new Point(25, 3);
            this.name.Margin = new Padding(0);
            this.name.MaximumSize = new Size(220, 18);
            this.name.MinimumSize = new Size(0, 18);
            this.name.Name = "name";
            this.name.Size = new Size(42, 18);
            this.name.TabIndex = 6;
            this.name.Text = "name";
            this.name.SizeChanged += new EventHandler(this.name_SizeChanged);
            this.name.MouseEnter += new EventHandler(this.UserContactBoard_MouseHover);
            this.name.MouseLeave += new EventHandler(this.UserContactBoard_MouseLeave);
            this.name.MouseHover += new EventHandler(this.UserContactBoard_MouseHover);
            // 
            // UserContactBoard
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.FromArgb(124, 123, 127);
            this.Controls.Add(this.right);
            this.Controls.Add(this.remove);
            this.Controls.Add(this.left);
            this.Controls.Add(this.name);
            this.Margin = new Padding(0);
            this.MaximumSize = new Size(260, 26);
            this.MinimumSize = new Size(80, 26);
            this.Name = "UserContactBoard";
            this.Size = new Size(113, 26);
            this.MouseEnter += new EventHandler(this.UserContactBoard_MouseHover);
            this.MouseLeave += new EventHandler(this.UserContactBoard_MouseLeave);
            this.MouseHover += new EventHandler(this.UserContactBoard_MouseHover);
            ((ISupportInitialize)this.right).EndInit();
            ((ISupportInitialize)this.left).EndInit();
            ((ISupportInitialize)this.remove).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
