using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.Forms;
using Siemens.Windows.Forms;
using Label = System.Windows.Forms.Label;
using Panel = System.Windows.Forms.Panel;

namespace Siemens.OptiClient.PhoneControls
{
    public partial class ContactSearchControl
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.pnLogo = new Panel();
            this.pbLogo = new PictureBox();
            this.pnSearchResult = new Panel();
            this.pnGroupTeam = new Panel();
            this.lbGroupTeamType = new Label();
            this.pbGroupAddToBoard = new PictureBox();
            this.pbGroupHamburger = new PictureBox();
            this.pbGroupMakeCall = new PictureBox();
            this.lbGroupTeamName = new Label();
            this.pbTeamGroup = new PictureBox();
            this.pnGroupTeamSelection = new Panel();
            this._groupTeamTabSelection = new GroupTeamTabSelection();
            this.hamburgerSmall = new PictureBox();
            this.pbGroupMakeCallSmall = new PictureBox();
            this.pbGroupAddToBoardSmall = new PictureBox();
            this.pbGroupTeamSelection = new NewButton();
            this.pbVerticalDots = new Siemens.Windows.Forms.NewButton();
            this.lbSearchOrDial = new Label();
            this.lbGroupTeamSelection = new Label();
            this.pnSearchTop = new Panel();
            this.pbSearchClean = new NewButton();
            this.pbSearchAddToBoard = new NewButton();
            this.pbSearchInDirectory = new NewButton();
            this.pbSearchMakeCall = new NewButton();
            this.closeSearchOrDialPanel = new NewButton();
            this.lbSearchInDirectoryGetSizeOnly = new Label();
            this.lbSearchInDirectory = new Label();
            this.pbRight = new PictureBox();
            this.SearchLabel = new Siemens.OptiClient.Forms.Label();
            this.tbSearchText = new TextBox();
            this.pbLeft = new PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.contactBoard = new ContactBoard();
            this.pnLogo.SuspendLayout();
            ((ISupportInitialize)(this.pbLogo)).BeginInit();
            this.pnGroupTeam.SuspendLayout();
            ((ISupportInitialize)(this.pbGroupAddToBoard)).BeginInit();
            ((ISupportInitialize)(this.pbGroupHamburger)).BeginInit();
            ((ISupportInitialize)(this.pbGroupMakeCall)).BeginInit();
            ((ISupportInitialize)(this.pbTeamGroup)).BeginInit();
            this.pnGroupTeamSelection.SuspendLayout();
            ((ISupportInitialize)(this.hamburgerSmall)).BeginInit();
            ((ISupportInitialize)(this.pbGroupMakeCallSmall)).BeginInit();
            ((ISupportInitialize)(this.pbGroupAddToBoardSmall)).BeginInit();
            this.pnSearchTop.SuspendLayout();
            ((ISupportInitialize)(this.pbRight)).BeginInit();
            ((ISupportInitialize)(this.pbLeft)).BeginInit();
            this.SuspendLayout();
            // 
            // pnLogo
            // 
            this.pnLogo.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right);
            this.pnLogo.BackColor = Color.Black;
            this.pnLogo.Controls.Add(this.pbLogo);
            this.pnLogo.Location = new Point(0, 0);
            this.pnLogo.Margin = new Padding(0);
            this.pnLogo.MaximumSize = new Size(0, 40);
            this.pnLogo.MinimumSize = new Size(0, 40);
            this.pnLogo.Name = "pnLogo";
            this.pnLogo.Size = new Size(282, 40);
            this.pnLogo.TabIndex = 9;
            // 
            // pbLogo
            // 
            this.pbLogo.BackColor = Color.Black;
            this.pbLogo.BackgroundImageLayout = ImageLayout.None;
            this.pbLogo.Image = Properties.Resources.logo;
            this.pbLogo.Location = new Point(3, 0);
            this.pbLogo.Margin = new Padding(0);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new Size(100, 40);
            this.pbLogo.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pbLogo.TabIndex = 0;
            this.pbLogo.TabStop = false;
            // 
            // pnSearchResult
            // 
            this.pnSearchResult.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right;
            this.pnSearchResult.AutoScroll = true;
            this.pnSearchResult.BackColor = Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.pnSearchResult.Location = new Point(0, 135);
            this.pnSearchResult.Margin = new Padding(0);
            this.pnSearchResult.Name = "pnSearchResult";
            this.pnSearchResult.Size = new Size(282, 75);
            this.pnSearchResult.TabIndex = 3;
            this.pnSearchResult.TabStop = true;
            // 
            // pnGroupTeam
            // 
            this.pnGroupTeam.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right);
            this.pnGroupTeam.BackColor = Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.pnGroupTeam.Controls.Add(this.lbGroupTeamType);
            this.pnGroupTeam.Controls.Add(this.pbGroupAddToBoard);
            this.pnGroupTeam.Controls.Add(this.pbGroupHamburger);
            this.pnGroupTeam.Controls.Add(this.pbGroupMakeCall);
            this.pnGroupTeam.Controls.Add(this.lbGroupTeamName);
            this.pnGroupTeam.Controls.Add(this.pbTeamGroup);
            this.pnGroupTeam.Location = new Point(0, 135);
            this.pnGroupTeam.Margin = new Padding(0);
            this.pnGroupTeam.MaximumSize = new Size(0, 60);
            this.pnGroupTeam.MinimumSize = new Size(0, 60);
            this.pnGroupTeam.Name = "pnGroupTeam";
            this.pnGroupTeam.Size = new Size(281, 60);
            this.pnGroupTeam.TabIndex = 6;
            this.pnGroupTeam.TabStop = true;
            this.pnGroupTeam.Visible = false;
            this.pnGroupTeam.MouseEnter += new System.EventHandler(this.GroupTeam_MouseEnterLeave);
            this.pnGroupTeam.MouseLeave += new System.EventHandler(this.GroupTeam_MouseEnterLeave);
            this.pnGroupTeam.MouseHover += new System.EventHandler(this.GroupTeam_MouseEnterLeave);
            // 
            // lbGroupTeamType
            // 
            this.lbGroupTeamType.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right);
            this.lbGroupTeamType.Font = new Font("Segoe UI", 10.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbGroupTeamType.ForeColor = SystemColors.ControlDarkDark;
            this.lbGroupTeamType.Location = new Point(53, 31);
            this.lbGroupTeamType.Name = "lbGroupTeamType";
            this.lbGroupTeamType.Size = new Size(134, 19);
            this.lbGroupTeamType.TabIndex = 11;
            this.lbGroupTeamType.TextAlign = ContentAlignment.MiddleLeft;
            this.lbGroupTeamType.MouseEnter += new System.EventHandler(this.GroupTeam_MouseEnterLeave);
            this.lbGroupTeamType.MouseLeave += new System.EventHandler(this.GroupTeam_MouseEnterLeave);
            this.lbGroupTeamType.MouseHover += new System.EventHandler(this.GroupTeam_MouseEnterLeave);
            // 
            // pbGroupAddToBoard
            // 
            this.pbGroupAddToBoard.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.pbGroupAddToBoard.BackColor = Color.Transparent;
            this.pbGroupAddToBoard.Cursor = Cursors.Hand;
            this.pbGroupAddToBoard.Image = Properties.Resources.add2Board;
            this.pbGroupAddToBoard.Location = new Point(248, 15);
            this.pbGroupAddToBoard.Name = "pbGroupAddToBoard";
            this.pbGroupAddToBoard.Size = new Size(30, 30);
            this.pbGroupAddToBoard.TabIndex = 10;
            this.pbGroupAddToBoard.TabStop = false;
            this.pbGroupAddToBoard.Visible = false;
            this.pbGroupAddToBoard.Click += new System.EventHandler(this.PbGroupAddToBoard_Click);
            this.pbGroupAddToBoard.MouseEnter += new System.EventHandler(this.PbGroupAddToBoard_MouseEnter);
            this.pbGroupAddToBoard.MouseLeave += new System.EventHandler(this.PbGroupAddToBoard_MouseLeave);
            this.pbGroupAddToBoard.MouseHover += new System.EventHandler(this.PbGroupAddToBoard_MouseEnter);
            // 
            // pbGroupHamburger
            // 
            this.pbGroupHamburger.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.pbGroupHamburger.BackColor = Color.Transparent;
            this.pbGroupHamburger.Cursor = Cursors.Hand;
            this.pbGroupHamburger.Image = Properties.Resources.Hamburger;
            this.pbGroupHamburger.Location = new Point(219, 15);
            this.pbGroupHamburger.Name = "pbGroupHamburger";
            this.pbGroupHamburger.Size = new Size(30, 30);
            this.pbGroupHamburger.TabIndex = 9;
            this.pbGroupHamburger.TabStop = false;
            this.pbGroupHamburger.Visible = false;
            this.pbGroupHamburger.Click += new System.EventHandler(this.PbGroupHamburger_Click);
            this.pbGroupHamburger.MouseEnter += new System.EventHandler(this.PbGroupHamburger_MouseEnter);
            this.pbGroupHamburger.MouseLeave += new System.EventHandler(this.PbGroupHamburger_MouseLeave);
            this.pbGroupHamburger.MouseHover += new System.EventHandler(this.PbGroupHamburger_MouseEnter);
            // 
            // pbGroupMakeCall
            // 
            this.pbGroupMakeCall.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.pbGroupMakeCall.BackColor = Color.Transparent;
            this.pbGroupMakeCall.Cursor = Cursors.Hand;
            this.pbGroupMakeCall.Image = Properties.Resources.makeCall;
            this.pbGroupMakeCall.Location = new Point(190, 15);
            this.pbGroupMakeCall.Name = "pbGroupMakeCall";
            this.pbGroupMakeCall.Size = new Size(30, 30);
            this.pbGroupMakeCall.TabIndex = 8;
            this.pbGroupMakeCall.TabStop = false;
            this.pbGroupMakeCall.Visible = false;
            this.pbGroupMakeCall.Click += new System.EventHandler(this.PbGroupMakeCall_Click);
            this.pbGroupMakeCall.MouseEnter += new System.EventHandler(this.PbGroupMakeCall_MouseEnter);
            this.pbGroupMakeCall.MouseLeave += new System.EventHandler(this.PbGroupMakeCall_MouseLeave);
            this.pbGroupMakeCall.MouseHover += new System.EventHandler(this.PbGroupMakeCall_MouseEnter);
            // 
            // lbGroupTeamName
            // 
            this.lbGroupTeamName.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right);
            this.lbGroupTeamName.Font = new Font("Segoe UI", 10.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbGroupTeamName.ForeColor = SystemColors.ControlDarkDark;
            this.lbGroupTeamName.Location = new Point(53, 11);
            this.lbGroupTeamName.Name = "lbGroupTeamName";
            this.lbGroupTeamName.Size = new Size(134, 19);
            this.lbGroupTeamName.TabIndex = 7;
            this.lbGroupTeamName.TextAlign = ContentAlignment.MiddleLeft;
            this.lbGroupTeamName.MouseEnter += new System.EventHandler(this.GroupTeam_MouseEnterLeave);
            this.lbGroupTeamName.MouseLeave += new System.EventHandler(this.GroupTeam_MouseEnterLeave);
            this.lbGroupTeamName.MouseHover += new System.EventHandler(this.GroupTeam_MouseEnterLeave);
            // 
            // pbTeamGroup
            // 
            this.pbTeamGroup.BackColor = Color.Transparent;
            this.pbTeamGroup.BackgroundImage = Properties.Resources.DefaultGroup;
            this.pbTeamGroup.BackgroundImageLayout = ImageLayout.Stretch;
            this.pbTeamGroup.Cursor = Cursors.Hand;
            this.pbTeamGroup.Enabled = false;
            this.pbTeamGroup.Location = new Point(8, 9);
            this.pbTeamGroup.Name = "pbTeamGroup";
            this.pbTeamGroup.Size = new Size(42, 42);
            this.pbTeamGroup.TabIndex = 4;
            this.pbTeamGroup.TabStop = false;
            this.pbTeamGroup.MouseEnter += new System.EventHandler(this.GroupTeam_MouseEnterLeave);
            this.pbTeamGroup.MouseLeave += new System.EventHandler(this.GroupTeam_MouseEnterLeave);
            this.pbTeamGroup.MouseHover += new System.EventHandler(this.GroupTeam_MouseEnterLeave);
            // 
            // pnGroupTeamSelection
            // 
            this.pnGroupTeamSelection.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right);
            this.pnGroupTeamSelection.BackColor = Color.White;
            this.pnGroupTeamSelection.Controls.Add(this._groupTeamTabSelection);
            this.pnGroupTeamSelection.Controls.Add(this.hamburgerSmall);
            this.pnGroupTeamSelection.Controls.Add(this.pbGroupMakeCallSmall);
            this.pnGroupTeamSelection.Controls.Add(this.pbGroupAddToBoardSmall);
            this.pnGroupTeamSelection.Controls.Add(this.pbGroupTeamSelection);
            this.pnGroupTeamSelection.Controls.Add(this.pbVerticalDots);
            this.pnGroupTeamSelection.Controls.Add(this.lbSearchOrDial);
            this.pnGroupTeamSelection.Controls.Add(this.lbGroupTeamSelection);
            this.pnGroupTeamSelection.Location = new Point(0, 110);
            this.pnGroupTeamSelection.Margin = new Padding(0);
            this.pnGroupTeamSelection.MaximumSize = new Size(0, 23);
            this.pnGroupTeamSelection.MinimumSize = new Size(0, 23);
            this.pnGroupTeamSelection.Name = "pnGroupTeamSelection";
            this.pnGroupTeamSelection.Size = new Size(282, 23);
            this.pnGroupTeamSelection.TabIndex = 1;
            this.pnGroupTeamSelection.TabStop = true;
            // 
            // _groupTeamTabSelection
            // 
            this._groupTeamTabSelection.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right;
            this._groupTeamTabSelection.BackColor = SystemColors.ButtonHighlight;
            this._groupTeamTabSelection.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._groupTeamTabSelection.Location = new Point(0, 0);
            this._groupTeamTabSelection.Margin = new Padding(0);
            this._groupTeamTabSelection.MaximumSize = new Size(0, 25);
            this._groupTeamTabSelection.MinimumSize = new Size(100, 25);
            this._groupTeamTabSelection.Name = "_groupTeamTabSelection";
            this._groupTeamTabSelection.SelectedGroupId = "";
            this._groupTeamTabSelection.SelectedType = SelectionType.None;
            this._groupTeamTabSelection.Size = new Size(249, 25);
            this._groupTeamTabSelection.TabIndex = 16;
            // 
            // hamburgerSmall
            // 
            this.hamburgerSmall.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.hamburgerSmall.BackColor = Color.Transparent;
            this.hamburgerSmall.BackgroundImage = Properties.Resources.Hamburger;
            this.hamburgerSmall.BackgroundImageLayout = ImageLayout.Zoom;
            this.hamburgerSmall.Cursor = Cursors.Hand;
            this.hamburgerSmall.Location = new Point(212, 2);
            this.hamburgerSmall.Name = "hamburgerSmall";
            this.hamburgerSmall.Size = new Size(19, 19);
            this.hamburgerSmall.TabIndex = 17;
            this.hamburgerSmall.TabStop = false;
            this.hamburgerSmall.Visible = false;
            this.hamburgerSmall.Click += new System.EventHandler(this.hamburgerSmaller_Click);
            this.hamburgerSmall.MouseLeave += new System.EventHandler(this.hamburgerSmall_MouseLeave);
            this.hamburgerSmall.MouseHover += new System.EventHandler(this.hamburgerSmall_MouseHover);
            // 
            // pbGroupMakeCallSmall
            // 
            this.pbGroupMakeCallSmall.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.pbGroupMakeCallSmall.BackColor = Color.Transparent;
            this.pbGroupMakeCallSmall.BackgroundImage = Properties.Resources.makeCall;
            this.pbGroupMakeCallSmall.BackgroundImageLayout = ImageLayout.Zoom;
            this.pbGroupMakeCallSmall.Cursor = Cursors.Hand;
            this.pbGroupMakeCallSmall.Location = new Point(193, 2);
            this.pbGroupMakeCallSmall.Name = "pbGroupMakeCallSmall";
            this.pbGroupMakeCallSmall.Size = new Size(19, 19);
            this.pbGroupMakeCallSmall.TabIndex = 15;
            this.pbGroupMakeCallSmall.TabStop = false;
            this.pbGroupMakeCallSmall.Visible = false;
            this.pbGroupMakeCallSmall.Click += new System.EventHandler(this.PbGroupMakeCall_Click);
            this.pbGroupMakeCallSmall.MouseEnter += new System.EventHandler(this.pbGroupMakeCallSmall_MouseHover);
            this.pbGroupMakeCallSmall.MouseLeave += new System.EventHandler(this.pbGroupMakeCallSmall_MouseLeave);
            this.pbGroupMakeCallSmall.MouseHover += new System.EventHandler(this.pbGroupMakeCallSmall_MouseHover);
            // 
            // pbGroupAddToBoardSmall
            // 
            this.pbGroupAddToBoardSmall.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.pbGroupAddToBoardSmall.BackColor = Color.Transparent;
            this.pbGroupAddToBoardSmall.BackgroundImage = Properties.Resources.add2Board;
            this.pbGroupAddToBoardSmall.BackgroundImageLayout = ImageLayout.Zoom;
            this.pbGroupAddToBoardSmall.Cursor = Cursors.Hand;
            this.pbGroupAddToBoardSmall.Location = new Point(231, 2);
            this.pbGroupAddToBoardSmall.Name = "pbGroupAddToBoardSmall";
            this.pbGroupAddToBoardSmall.Size = new Size(19, 19);
            this.pbGroupAddToBoardSmall.TabIndex = 12;
            this.pbGroupAddToBoardSmall.TabStop = false;
            this.pbGroupAddToBoardSmall.Visible = false;
            this.pbGroupAddToBoardSmall.Click += new System.EventHandler(this.PbGroupAddToBoard_Click);
            this.pbGroupAddToBoardSmall.MouseEnter += new System.EventHandler(this.pbGroupAddToBoardSmall_MouseHover);
            this.pbGroupAddToBoardSmall.MouseLeave += new System.EventHandler(this.pbGroupAddToBoardSmall_MouseLeave);
            this.pbGroupAddToBoardSmall.MouseHover += new System.EventHandler(this.pbGroupAddToBoardSmall_MouseHover);
            // 
            // pbGroupTeamSelection
            // 
            this.pbGroupTeamSelection.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.pbGroupTeamSelection.AutoEllipsis = true;
            this.pbGroupTeamSelection.BackColor = Color.White;
            this.pbGroupTeamSelection.BackgroundImage = Properties.Resources.Button_Expand;
            this.pbGroupTeamSelection.BackgroundImageLayout = ImageLayout.Stretch;
            this.pbGroupTeamSelection.Cursor = Cursors.Hand;
            this.pbGroupTeamSelection.DisableAccessibility = false;
            this.pbGroupTeamSelection.FlatAppearance.BorderSize = 0;
            this.pbGroupTeamSelection.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.pbGroupTeamSelection.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.pbGroupTeamSelection.FlatStyle = FlatStyle.Flat;
            this.pbGroupTeamSelection.Location = new Point(254, 0);
            this.pbGroupTeamSelection.Margin = new Padding(0);
            this.pbGroupTeamSelection.Name = "pbGroupTeamSelection";
            this.pbGroupTeamSelection.OriginalImage = null;
            this.pbGroupTeamSelection.Size = new Size(22, 22);
            this.pbGroupTeamSelection.TabIndex = 2;
            this.pbGroupTeamSelection.UseCompatibleTextRendering = true;
            this.pbGroupTeamSelection.UseVisualStyleBackColor = false;
            this.pbGroupTeamSelection.Click += new System.EventHandler(this.PbGroupTeamSelection_Click);
            this.pbGroupTeamSelection.MouseEnter += new System.EventHandler(this.PbGroupTeamSelection_MouseEnter);
            this.pbGroupTeamSelection.MouseLeave += new System.EventHandler(this.PbGroupTeamSelection_MouseLeave);
            this.pbGroupTeamSelection.MouseHover += new System.EventHandler(this.PbGroupTeamSelection_MouseEnter);
            // 
            // pbVerticalDots
            // 
            this.pbVerticalDots.BackColor = Color.Transparent;
            this.pbVerticalDots.BackgroundImage = Properties.Resources._3DotsVertical;
            this.pbVerticalDots.BackgroundImageLayout = ImageLayout.Stretch;
            this.pbVerticalDots.Cursor = Cursors.Hand;
            this.pbVerticalDots.DisableAccessibility = false;
            this.pbVerticalDots.FlatAppearance.BorderSize = 0;
            this.pbVerticalDots.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.pbVerticalDots.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.pbVerticalDots.FlatStyle = FlatStyle.Flat;
            this.pbVerticalDots.Location = new Point(6, 0);
            this.pbVerticalDots.Name = "pbVerticalDots";
            this.pbVerticalDots.OriginalImage = null;
            this.pbVerticalDots.Size = new Size(22, 22);
            this.pbVerticalDots.TabIndex = 0;
            this.pbVerticalDots.UseVisualStyleBackColor = false;
            this.pbVerticalDots.Visible = false;
            this.pbVerticalDots.Click += new System.EventHandler(this.pbVerticalDots_Click);
            this.pbVerticalDots.MouseEnter += new System.EventHandler(this.pbVerticalDots_MouseHover);
            this.pbVerticalDots.MouseLeave += new System.EventHandler(this.pbVerticalDots_MouseLeave);
            this.pbVerticalDots.MouseHover += new System.EventHandler(this.pbVerticalDots_MouseHover);
            // 
            // lbSearchOrDial
            // 
            this.lbSearchOrDial.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right);
            this.lbSearchOrDial.AutoEllipsis = true;
            this.lbSearchOrDial.Font = new Font("Segoe UI", 9.75F, ((FontStyle.Bold)), GraphicsUnit.Point, ((byte)(0)));
            this.lbSearchOrDial.ForeColor = Color.DarkGray;
            this.lbSearchOrDial.Location = new Point(30, 0);
            this.lbSearchOrDial.Name = "lbSearchOrDial";
            this.lbSearchOrDial.Size = new Size(219, 22);
            this.lbSearchOrDial.TabIndex = 8;
            this.lbSearchOrDial.Text = "Search or Dial";
            this.lbSearchOrDial.TextAlign = ContentAlignment.MiddleLeft;
            this.lbSearchOrDial.UseCompatibleTextRendering = true;
            this.lbSearchOrDial.Visible = false;
            // 
            // lbGroupTeamSelection
            // 
            this.lbGroupTeamSelection.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right);
            this.lbGroupTeamSelection.Font = new Font("Segoe UI", 9.75F, ((FontStyle.Bold)), GraphicsUnit.Point, ((byte)(0)));
            this.lbGroupTeamSelection.ForeColor = Color.DarkGray;
            this.lbGroupTeamSelection.Location = new Point(25, 1);
            this.lbGroupTeamSelection.Name = "lbGroupTeamSelection";
            this.lbGroupTeamSelection.Size = new Size(250, 19);
            this.lbGroupTeamSelection.TabIndex = 7;
            this.lbGroupTeamSelection.Text = "Group Name";
            this.lbGroupTeamSelection.TextAlign = ContentAlignment.MiddleLeft;
            this.lbGroupTeamSelection.UseCompatibleTextRendering = true;
            // 
            // pnSearchTop
            // 
            this.pnSearchTop.BackColor = Color.White;
            this.pnSearchTop.BackgroundImage = Properties.Resources.SearchTrayBackGround_Middle;
            this.pnSearchTop.Controls.Add(this.pbSearchClean);
            this.pnSearchTop.Controls.Add(this.pbSearchAddToBoard);
            this.pnSearchTop.Controls.Add(this.pbSearchInDirectory);
            this.pnSearchTop.Controls.Add(this.pbSearchMakeCall);
            this.pnSearchTop.Controls.Add(this.closeSearchOrDialPanel);
            this.pnSearchTop.Controls.Add(this.lbSearchInDirectoryGetSizeOnly);
            this.pnSearchTop.Controls.Add(this.lbSearchInDirectory);
            this.pnSearchTop.Controls.Add(this.pbRight);
            this.pnSearchTop.Controls.Add(this.SearchLabel);
            this.pnSearchTop.Controls.Add(this.tbSearchText);
            this.pnSearchTop.Controls.Add(this.pbLeft);
            this.pnSearchTop.Location = new Point(0, 40);
            this.pnSearchTop.Margin = new Padding(0);
            this.pnSearchTop.Name = "pnSearchTop";
            this.pnSearchTop.Size = new Size(282, 70);
            this.pnSearchTop.TabIndex = 0;
            this.pnSearchTop.TabStop = true;
            this.pnSearchTop.SizeChanged += new System.EventHandler(this.pnSearchTop_SizeChanged);
            // 
            // pbSearchClean
            // 
            this.pbSearchClean.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.pbSearchClean.BackColor = Color.Transparent;
            this.pbSearchClean.Cursor = Cursors.Hand;
            this.pbSearchClean.DisableAccessibility = false;
            this.pbSearchClean.FlatAppearance.BorderSize = 0;
            this.pbSearchClean.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.pbSearchClean.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.pbSearchClean.FlatStyle = FlatStyle.Flat;
            this.pbSearchClean.Image = Properties.Resources.Button_Close;
            this.pbSearchClean.Location = new Point(247, 21);
            this.pbSearchClean.Name = "pbSearchClean";
            this.pbSearchClean.OriginalImage = null;
            this.pbSearchClean.Size = new Size(20, 20);
            this.pbSearchClean.TabIndex = 4;
            this.pbSearchClean.UseVisualStyleBackColor = false;
            this.pbSearchClean.Click += new System.EventHandler(this.SearchClean_Click);
            this.pbSearchClean.MouseEnter += new System.EventHandler(this.SearchClean_MouseEnter);
            this.pbSearchClean.MouseLeave += new System.EventHandler(this.SearchClean_MouseLeave);
            this.pbSearchClean.MouseHover += new System.EventHandler(this.SearchClean_MouseEnter);
            // 
            // pbSearchAddToBoard
            // 
            this.pbSearchAddToBoard.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.pbSearchAddToBoard.BackColor = Color.Transparent;
            this.pbSearchAddToBoard.BackgroundImage = Properties.Resources.addToBoardSearch;
            this.pbSearchAddToBoard.BackgroundImageLayout = ImageLayout.Stretch;
            this.pbSearchAddToBoard.Cursor = Cursors.Hand;
            this.pbSearchAddToBoard.DisableAccessibility = false;
            this.pbSearchAddToBoard.FlatAppearance.BorderSize = 0;
            this.pbSearchAddToBoard.FlatStyle = FlatStyle.Flat;
            this.pbSearchAddToBoard.Location = new Point(227, 22);
            this.pbSearchAddToBoard.Name = "pbSearchAddToBoard";
            this.pbSearchAddToBoard.OriginalImage = null;
            this.pbSearchAddToBoard.Size = new Size(20, 20);
            this.pbSearchAddToBoard.TabIndex = 3;
            this.pbSearchAddToBoard.UseVisualStyleBackColor = false;
            this.pbSearchAddToBoard.Visible = false;
            this.pbSearchAddToBoard.Click += new System.EventHandler(this.PbSearchAddToBoard_Click);
            this.pbSearchAddToBoard.MouseEnter += new System.EventHandler(this.PbSearchAddToBoard_MouseEnter);
            this.pbSearchAddToBoard.MouseLeave += new System.EventHandler(this.PbSearchAddToBoard_MouseLeave);
            this.pbSearchAddToBoard.MouseHover += new System.EventHandler(this.PbSearchAddToBoard_MouseEnter);
            // 
            // pbSearchInDirectory
            // 
            this.pbSearchInDirectory.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.pbSearchInDirectory.BackColor = Color.Transparent;
            this.pbSearchInDirectory.BackgroundImage = Properties.Resources.search;
            this.pbSearchInDirectory.BackgroundImageLayout = ImageLayout.Stretch;
            this.pbSearchInDirectory.Cursor = Cursors.Hand;
            this.pbSearchInDirectory.DisableAccessibility = false;
            this.pbSearchInDirectory.Enabled = false;
            this.pbSearchInDirectory.FlatAppearance.BorderSize = 0;
            this.pbSearchInDirectory.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.pbSearchInDirectory.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.pbSearchInDirectory.FlatStyle = FlatStyle.Flat;
            this.pbSearchInDirectory.Location = new Point(207, 22);
            this.pbSearchInDirectory.Name = "pbSearchInDirectory";
            this.pbSearchInDirectory.OriginalImage = null;
            this.pbSearchInDirectory.Size = new Size(20, 20);
            this.pbSearchInDirectory.TabIndex = 2;
            this.pbSearchInDirectory.UseVisualStyleBackColor = false;
            this.pbSearchInDirectory.Visible = false;
            this.pbSearchInDirectory.Click += new System.EventHandler(this.SearchPublicContacts_Click);
            // 
            // pbSearchMakeCall
            // 
            this.pbSearchMakeCall.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.pbSearchMakeCall.BackColor = Color.Transparent;
            this.pbSearchMakeCall.BackgroundImage = Properties.Resources.makeCallSearch;
            this.pbSearchMakeCall.BackgroundImageLayout = ImageLayout.Stretch;
            this.pbSearchMakeCall.Cursor = Cursors.Hand;
            this.pbSearchMakeCall.DisableAccessibility = false;
            this.pbSearchMakeCall.FlatAppearance.BorderSize = 0;
            this.pbSearchMakeCall.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.pbSearchMakeCall.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.pbSearchMakeCall.FlatStyle = FlatStyle.Flat;
            this.pbSearchMakeCall.Location = new Point(187, 22);
            this.pbSearchMakeCall.Name = "pbSearchMakeCall";
            this.pbSearchMakeCall.OriginalImage = null;
            this.pbSearchMakeCall.Size = new Size(20, 20);
            this.pbSearchMakeCall.TabIndex = 1;
            this.pbSearchMakeCall.UseVisualStyleBackColor = false;
            this.pbSearchMakeCall.Visible = false;
            this.pbSearchMakeCall.Click += new System.EventHandler(this.PbSearchMakeCall_Click);
            this.pbSearchMakeCall.MouseEnter += new System.EventHandler(this.PbSearchMakeCall_MouseEnter);
            this.pbSearchMakeCall.MouseLeave += new System.EventHandler(this.PbSearchMakeCall_MouseLeave);
            this.pbSearchMakeCall.MouseHover += new System.EventHandler(this.PbSearchMakeCall_MouseEnter);
            // 
            // closeSearchOrDialPanel
            //
            this.closeSearchOrDialPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.closeSearchOrDialPanel.AutoEllipsis = true;
            this.closeSearchOrDialPanel.BackColor = Color.WhiteSmoke;
            this.closeSearchOrDialPanel.BackgroundImage = Properties.Resources.Button_Close10x10;
            this.closeSearchOrDialPanel.BackgroundImageLayout = ImageLayout.None;
            this.closeSearchOrDialPanel.Cursor = Cursors.Hand;
            this.closeSearchOrDialPanel.DisableAccessibility = false;
            this.closeSearchOrDialPanel.FlatAppearance.BorderSize = 0;
            this.closeSearchOrDialPanel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.closeSearchOrDialPanel.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.closeSearchOrDialPanel.FlatStyle = FlatStyle.Flat;
            this.closeSearchOrDialPanel.Location = new Point(268, 0);
            this.closeSearchOrDialPanel.Margin = new Padding(0);
            this.closeSearchOrDialPanel.Name = "closeSearchOrDialPanel";
            this.closeSearchOrDialPanel.OriginalImage = null;
            this.closeSearchOrDialPanel.Size = new Size(14, 14);
            this.closeSearchOrDialPanel.TabIndex = 5;
            this.closeSearchOrDialPanel.UseCompatibleTextRendering = true;
            this.closeSearchOrDialPanel.UseVisualStyleBackColor = false;
            this.closeSearchOrDialPanel.Visible = false;
            this.closeSearchOrDialPanel.Click += new System.EventHandler(this.closeSearchOrDialPanel_Click);
            this.closeSearchOrDialPanel.MouseEnter += new System.EventHandler(this.closeSearchOrDialPanel_MouseHover);
            this.closeSearchOrDialPanel.MouseLeave += new System.EventHandler(this.closeSearchOrDialPanel_MouseLeave);
            this.closeSearchOrDialPanel.MouseHover += new System.EventHandler(this.closeSearchOrDialPanel_MouseHover);
            // 
            // lbSearchInDirectoryGetSizeOnly
            // 
            this.lbSearchInDirectoryGetSizeOnly.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.lbSearchInDirectoryGetSizeOnly.AutoSize = true;
            this.lbSearchInDirectoryGetSizeOnly.BackColor = Color.Transparent;
            this.lbSearchInDirectoryGetSizeOnly.Cursor = Cursors.Hand;
            this.lbSearchInDirectoryGetSizeOnly.Enabled = false;
            this.lbSearchInDirectoryGetSizeOnly.Font = new Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbSearchInDirectoryGetSizeOnly.ForeColor = SystemColors.ControlDarkDark;
            this.lbSearchInDirectoryGetSizeOnly.ImageAlign = ContentAlignment.MiddleLeft;
            this.lbSearchInDirectoryGetSizeOnly.Location = new Point(167, 0);
            this.lbSearchInDirectoryGetSizeOnly.Name = "lbSearchInDirectoryGetSizeOnly";
            this.lbSearchInDirectoryGetSizeOnly.RightToLeft = RightToLeft.No;
            this.lbSearchInDirectoryGetSizeOnly.Size = new Size(112, 13);
            this.lbSearchInDirectoryGetSizeOnly.TabIndex = 13;
            this.lbSearchInDirectoryGetSizeOnly.Text = "Used to get text size";
            this.lbSearchInDirectoryGetSizeOnly.TextAlign = ContentAlignment.MiddleLeft;
            this.lbSearchInDirectoryGetSizeOnly.Visible = false;
            // 
            // lbSearchInDirectory
            // 
            this.lbSearchInDirectory.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.lbSearchInDirectory.AutoEllipsis = true;
            this.lbSearchInDirectory.BackColor = Color.Transparent;
            this.lbSearchInDirectory.Cursor = Cursors.Hand;
            this.lbSearchInDirectory.Enabled = false;
            this.lbSearchInDirectory.Font = new Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbSearchInDirectory.ForeColor = SystemColors.ControlDarkDark;
            this.lbSearchInDirectory.ImageAlign = ContentAlignment.MiddleLeft;
            this.lbSearchInDirectory.Location = new Point(170, 52);
            this.lbSearchInDirectory.Name = "lbSearchInDirectory";
            this.lbSearchInDirectory.RightToLeft = RightToLeft.No;
            this.lbSearchInDirectory.Size = new Size(103, 13);
            this.lbSearchInDirectory.TabIndex = 10;
            this.lbSearchInDirectory.Text = "Search in directory";
            this.lbSearchInDirectory.TextAlign = ContentAlignment.MiddleLeft;
            this.lbSearchInDirectory.Visible = false;
            this.lbSearchInDirectory.Click += new System.EventHandler(this.SearchPublicContacts_Click);
            // 
            // pbRight
            // 
            this.pbRight.BackColor = Color.FromArgb(249, 249, 249);
            this.pbRight.BackgroundImageLayout = ImageLayout.None;
            this.pbRight.Dock = DockStyle.Right;
            this.pbRight.Image = Properties.Resources.SearchTrayBackGround_Right;
            this.pbRight.Location = new Point(247, 0);
            this.pbRight.Margin = new Padding(0);
            this.pbRight.Name = "pbRight";
            this.pbRight.Size = new Size(35, 70);
            this.pbRight.TabIndex = 8;
            this.pbRight.TabStop = false;
            // 
            // SearchLabel
            // 
            this.SearchLabel.AutoSize = true;
            this.SearchLabel.Enabled = false;
            this.SearchLabel.Font = new Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.SearchLabel.ForeColor = SystemColors.ControlDarkDark;
            this.SearchLabel.Location = new Point(19, 23);
            this.SearchLabel.Margin = new Padding(0);
            this.SearchLabel.Name = "SearchLabel";
            this.SearchLabel.Size = new Size(100, 20);
            this.SearchLabel.TabIndex = 12;
            this.SearchLabel.Text = "Search or dial";
            this.SearchLabel.Click += new System.EventHandler(this.SearchLabel_Click);
            // 
            // tbSearchText
            // 
            this.tbSearchText.AcceptsReturn = true;
            this.tbSearchText.AccessibleRole = AccessibleRole.None;
            this.tbSearchText.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right);
            this.tbSearchText.BorderStyle = BorderStyle.None;
            this.tbSearchText.Cursor = Cursors.IBeam;
            this.tbSearchText.Font = new Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tbSearchText.ForeColor = SystemColors.ControlDarkDark;
            this.tbSearchText.ImeMode = ImeMode.Disable;
            this.tbSearchText.Location = new Point(18, 22);
            this.tbSearchText.Margin = new Padding(0);
            this.tbSearchText.Multiline = true;
            this.tbSearchText.Name = "tbSearchText";
            this.tbSearchText.Size = new Size(168, 20);
            this.tbSearchText.TabIndex = 0;
            this.tbSearchText.WordWrap = false;
            this.tbSearchText.TextChanged += new System.EventHandler(this.SearchText_TextChanged);
            this.tbSearchText.KeyDown += new KeyEventHandler(this.SearchText_KeyDown);
            // 
            // pbLeft
            // 
            this.pbLeft.Dock = DockStyle.Left;
            this.pbLeft.Enabled = false;
            this.pbLeft.Image = Properties.Resources.SearchTrayBackGround_Left;
            this.pbLeft.Location = new Point(0, 0);
            this.pbLeft.Margin = new Padding(0);
            this.pbLeft.Name = "pbLeft";
            this.pbLeft.Size = new Size(35, 70);
            this.pbLeft.TabIndex = 7;
            this.pbLeft.TabStop = false;
            // 
            // contactBoard
            // 
            this.contactBoard.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right);
            this.contactBoard.BackColor = Color.FromArgb(42, 49, 54);
            this.contactBoard.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.contactBoard.Location = new Point(0, 0);
            this.contactBoard.Margin = new Padding(0);
            this.contactBoard.Name = "contactBoard";
            this.contactBoard.Size = new Size(282, 81);
            this.contactBoard.TabIndex = 8;
            this.contactBoard.Visible = false;
            // 
            // ContactSearchControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(249, 249, 249);
            this.Controls.Add(this.pnGroupTeamSelection);
            this.Controls.Add(this.pnGroupTeam);
            this.Controls.Add(this.pnSearchTop);
            this.Controls.Add(this.pnSearchResult);
            this.Controls.Add(this.contactBoard);
            this.Controls.Add(this.pnLogo);
            this.Cursor = Cursors.Default;
            this.Font = new Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ContactSearchControl";
            this.Size = new Size(282, 210);
            this.Resize += new System.EventHandler(this.ContactSearchControl_Resize);
            this.pnLogo.ResumeLayout(false);
            ((ISupportInitialize)(this.pbLogo)).EndInit();
            this.pnGroupTeam.ResumeLayout(false);
            ((ISupportInitialize)(this.pbGroupAddToBoard)).EndInit();
            ((ISupportInitialize)(this.pbGroupHamburger)).EndInit();
            ((ISupportInitialize)(this.pbGroupMakeCall)).EndInit();
            ((ISupportInitialize)(this.pbTeamGroup)).EndInit();
            this.pnGroupTeamSelection.ResumeLayout(false);
            ((ISupportInitialize)(this.hamburgerSmall)).EndInit();
            ((ISupportInitialize)(this.pbGroupMakeCallSmall)).EndInit();
            ((ISupportInitialize)(this.pbGroupAddToBoardSmall)).EndInit();
            this.pnSearchTop.ResumeLayout(false);
            this.pnSearchTop.PerformLayout();
            ((ISupportInitialize)(this.pbRight)).EndInit();
            ((ISupportInitialize)(this.pbLeft)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
