/*
 * Builds the dialog's controls (a title-and-members panel, a details strip, a conference-settings
 * panel and the command buttons) and wires their events to handlers of this class.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.ConferenceService;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.EventBroker;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.PresenceService;
using Siemens.OptiClient.TellMeWhenService;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.UserDeviceService;
using Siemens.OptiClient.WorkgroupService;

namespace Siemens.OptiClient.WorkgroupUtils
{
	public partial class ConferenceDialog
	{
		#region Component Designer generated code

		/// <summary>
		/// Layout stays suspended and the grids stay in BeginInit until every property is set, so
		/// each panel lays out once at the end.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConferenceDialog));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			this.contextMenuCommAddr = new Siemens.OptiClient.Forms.ContextMenu();
			this.panelMain = new Siemens.OptiClient.Forms.Panel();
			this.textboxAddMember = new Siemens.OptiClient.Forms.Textbox();
			this.buttonMemberSearch1 = new Siemens.OptiClient.Forms.Button();
			this.buttonMemberAdd1 = new Siemens.OptiClient.Forms.Button();
			this.comboboxMember = new Siemens.OptiClient.Forms.Combobox();
			this.labelMember = new Siemens.OptiClient.Forms.Label();
			this.datagridviewMembers = new ConferenceDialog.DataGridViewEx();
			this.datagridviewcheckboxcolumnMembersSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.datagridviewimagecolumnMembersType = new System.Windows.Forms.DataGridViewImageColumn();
			this.datagridviewtextboxcolumnMembersText = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.datagridviewtextboxcolumnMembersCallOutAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.datagridviewimagecolumnMembersCallOutAddress = new System.Windows.Forms.DataGridViewImageColumn();
			this.datagridviewtextboxcolumnMembersRole = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.datagridviewimagecolumnMembersSign = new System.Windows.Forms.DataGridViewImageColumn();
			this.datagridviewimagecolumnMembersDirection = new System.Windows.Forms.DataGridViewImageColumn();
			this.datagridviewimagecolumnMembersDelete = new Siemens.OptiClient.Forms.DataGridViewButtonColumn();
			this.textboxDescription = new Siemens.OptiClient.Forms.Textbox();
			this.textboxTitle = new Siemens.OptiClient.Forms.Textbox();
			this.labelMembers = new Siemens.OptiClient.Forms.Label();
			this.labelDescription = new Siemens.OptiClient.Forms.Label();
			this.labelName = new Siemens.OptiClient.Forms.Label();
			this.labelDetails = new Siemens.OptiClient.Forms.Label();
			this.panelConference = new Siemens.OptiClient.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.optionboxAcceptReject = new Siemens.OptiClient.Forms.Optionbox();
			this.optionboxAddOnAnswer = new Siemens.OptiClient.Forms.Optionbox();
			this.buttonSendNotification = new Siemens.OptiClient.Forms.Button();
			this.buttonCopyToClipboard1 = new Siemens.OptiClient.Forms.Button();
			this.textboxBridgeNumberTollfree = new Siemens.OptiClient.Forms.Textbox();
			this.textboxPinModerator = new Siemens.OptiClient.Forms.Textbox();
			this.labelBridgeNumberTollfree = new Siemens.OptiClient.Forms.Label();
			this.textboxBridgeNumber = new Siemens.OptiClient.Forms.Textbox();
			this.textboxPin = new Siemens.OptiClient.Forms.Textbox();
			this.labelBridgeNumber = new Siemens.OptiClient.Forms.Label();
			this.labelPinModerator = new Siemens.OptiClient.Forms.Simplelabel();
			this.labelPin = new Siemens.OptiClient.Forms.Simplelabel();
			this.buttonArtefactAdd = new Siemens.OptiClient.Forms.Button();
			this.buttonPinGenerate = new Siemens.OptiClient.Forms.Button();
			this.textboxDocument = new Siemens.OptiClient.Forms.Textbox();
			this.labelDocument = new Siemens.OptiClient.Forms.Label();
			this.comboboxWebConferenceProvider = new Siemens.OptiClient.Forms.Combobox();
			this.labelOptions = new Siemens.OptiClient.Forms.Label();
			this.labelJoinOptions = new Siemens.OptiClient.Forms.Label();
			this.labelWebConferenceProvider = new Siemens.OptiClient.Forms.Label();
			this.checkboxModerated = new Siemens.OptiClient.Forms.Checkbox();
			this.checkboxPreventServerEmailNotification = new Siemens.OptiClient.Forms.Checkbox();
			this.checkboxRecordName = new Siemens.OptiClient.Forms.Checkbox();
			this.labelArtefacts = new Siemens.OptiClient.Forms.Label();
			this.pictureboxAttention = new Siemens.OptiClient.Forms.Picturebox();
			this.datagridviewArtefacts = new Siemens.OptiClient.Forms.DataGridView();
			this.datagridviewcheckboxcolumnArtefactsSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.datagridviewtextboxcolumnArtefactsText = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.datagridviewbuttoncolumnArtefactsBrowse = new Siemens.OptiClient.Forms.DataGridViewButtonColumn();
			this.datagridviewbuttoncolumnArtefactsDelete = new Siemens.OptiClient.Forms.DataGridViewButtonColumn();
			this.panelCommands = new Siemens.OptiClient.Forms.Panel();
			this.buttonDetails = new Siemens.OptiClient.Forms.Button();
			this.buttonOk = new Siemens.OptiClient.Forms.Button();
			this.buttonApply = new Siemens.OptiClient.Forms.Button();
			this.buttonCancel = new Siemens.OptiClient.Forms.Button();
			this.buttonDelete = new Siemens.OptiClient.Forms.Button();
			this.buttonStart = new Siemens.OptiClient.Forms.Button();
			this.panelMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.datagridviewMembers)).BeginInit();
			this.panelConference.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureboxAttention)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.datagridviewArtefacts)).BeginInit();
			this.panelCommands.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuCommAddr
			// 
			this.contextMenuCommAddr.MinimumWidth = 0;
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.textboxAddMember);
			this.panelMain.Controls.Add(this.buttonMemberSearch1);
			this.panelMain.Controls.Add(this.buttonMemberAdd1);
			this.panelMain.Controls.Add(this.comboboxMember);
			this.panelMain.Controls.Add(this.labelMember);
			this.panelMain.Controls.Add(this.datagridviewMembers);
			this.panelMain.Controls.Add(this.textboxDescription);
			this.panelMain.Controls.Add(this.textboxTitle);
			this.panelMain.Controls.Add(this.labelMembers);
			this.panelMain.Controls.Add(this.labelDescription);
			this.panelMain.Controls.Add(this.labelName);
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelMain.Location = new System.Drawing.Point(2, 2);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(785, 248);
			this.panelMain.TabIndex = 0;
			// 
			// textboxAddMember
			// 
			this.textboxAddMember.AllowDrop = true;
			this.textboxAddMember.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
			this.textboxAddMember.Location = new System.Drawing.Point(202, 221);
			this.textboxAddMember.MaxLength = 100;
			this.textboxAddMember.Name = "textboxAddMember";
			this.textboxAddMember.Size = new System.Drawing.Size(399, 20);
			this.textboxAddMember.TabIndex = 10;
			this.textboxAddMember.TextChanged += new System.EventHandler(this.textboxAddMember_TextChanged);
			this.textboxAddMember.DragDrop += new System.Windows.Forms.DragEventHandler(this.textboxAddMember_DragDrop);
			this.textboxAddMember.Enter += new System.EventHandler(this.textboxAddMember_Enter);
			this.textboxAddMember.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textboxAddMember_KeyDown);
			this.textboxAddMember.Leave += new System.EventHandler(this.textboxAddMember_Leave);
			// 
			// buttonMemberSearch1
			// 
			this.buttonMemberSearch1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonMemberSearch1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.buttonMemberSearch1.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Image;
			this.buttonMemberSearch1.BackImage = global::Siemens.OptiClient.WorkgroupUtils.Properties.Resources.ContactList_Search;
			this.buttonMemberSearch1.DragSize = new System.Drawing.Size(4, 4);
			this.buttonMemberSearch1.DropDownArrowColor = System.Drawing.Color.White;
			this.buttonMemberSearch1.Location = new System.Drawing.Point(608, 220);
			this.buttonMemberSearch1.Name = "buttonMemberSearch1";
			this.buttonMemberSearch1.Size = new System.Drawing.Size(32, 24);
			this.buttonMemberSearch1.TabIndex = 8;
			// 
			// buttonMemberAdd1
			// 
			this.buttonMemberAdd1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonMemberAdd1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.buttonMemberAdd1.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Image;
			this.buttonMemberAdd1.BackImage = global::Siemens.OptiClient.WorkgroupUtils.Properties.Resources.Workgroup_AddToList;
			this.buttonMemberAdd1.DragSize = new System.Drawing.Size(4, 4);
			this.buttonMemberAdd1.DropDownArrowColor = System.Drawing.Color.White;
			this.buttonMemberAdd1.Location = new System.Drawing.Point(646, 220);
			this.buttonMemberAdd1.Name = "buttonMemberAdd1";
			this.buttonMemberAdd1.Size = new System.Drawing.Size(32, 24);
			this.buttonMemberAdd1.TabIndex = 9;
			this.buttonMemberAdd1.Click += new System.EventHandler(this.buttonMemberAdd_Click);
			// 
			// comboboxMember
			// 
			this.comboboxMember.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
			this.comboboxMember.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.comboboxMember.FormattingEnabled = true;
			this.comboboxMember.Location = new System.Drawing.Point(203, 221);
			this.comboboxMember.MaxLength = 256;
			this.comboboxMember.Name = "comboboxMember";
			this.comboboxMember.Size = new System.Drawing.Size(400, 21);
			this.comboboxMember.Sorted = true;
			this.comboboxMember.TabIndex = 7;
			this.comboboxMember.ToolTipText = "Select a new member to add, or type their phone number.";
			this.comboboxMember.Visible = false;
			this.comboboxMember.DropDown += new System.EventHandler(this.comboboxMember_DropDown);
			this.comboboxMember.Enter += new System.EventHandler(this.comboboxMember_Enter);
			this.comboboxMember.Leave += new System.EventHandler(this.comboboxMember_Leave);

			// 
			// labelMember
			// 
			this.labelMember.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.labelMember.Location = new System.Drawing.Point(11, 216);
			this.labelMember.Name = "labelMember";
			this.labelMember.Size = new System.Drawing.Size(185, 28);
			this.labelMember.TabIndex = 6;
			this.labelMember.Text = "Add member:";
			this.labelMember.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// datagridviewMembers
			// 
			this.datagridviewMembers.AllowDrop = true;
			this.datagridviewMembers.AllowUserToAddRows = false;
			this.datagridviewMembers.AllowUserToDeleteRows = false;
			this.datagridviewMembers.AllowUserToResizeColumns = false;
			this.datagridviewMembers.AllowUserToResizeRows = false;
			this.datagridviewMembers.Anchor = ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right));
			this.datagridviewMembers.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(246)))), ((int)(((byte)(248)))));
			this.datagridviewMembers.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.datagridviewMembers.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(246)))), ((int)(((byte)(248)))));
			dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.datagridviewMembers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.datagridviewMembers.ColumnHeadersHeight = 24;
			this.datagridviewMembers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.datagridviewMembers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.datagridviewcheckboxcolumnMembersSelect,
            this.datagridviewimagecolumnMembersType,
            this.datagridviewtextboxcolumnMembersText,
            this.datagridviewtextboxcolumnMembersCallOutAddress,
            this.datagridviewimagecolumnMembersCallOutAddress,
            this.datagridviewtextboxcolumnMembersRole,
            this.datagridviewimagecolumnMembersSign,
            this.datagridviewimagecolumnMembersDirection,
            this.datagridviewimagecolumnMembersDelete});
			this.datagridviewMembers.EnableHeadersVisualStyles = false;
			this.datagridviewMembers.GradientBackground = false;
			this.datagridviewMembers.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(255)))));
			this.datagridviewMembers.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(255)))));
			this.datagridviewMembers.Location = new System.Drawing.Point(120, 42);
			this.datagridviewMembers.Name = "datagridviewMembers";
			this.datagridviewMembers.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(236)))), ((int)(((byte)(238)))));
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.datagridviewMembers.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.datagridviewMembers.RowHeadersVisible = false;
			dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(246)))), ((int)(((byte)(248)))));
			dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(255)))));
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.datagridviewMembers.RowsDefaultCellStyle = dataGridViewCellStyle3;
			this.datagridviewMembers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.datagridviewMembers.Size = new System.Drawing.Size(657, 172);
			this.datagridviewMembers.TabIndex = 5;
			this.datagridviewMembers.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.datagridviewMembers_CellClicked);
			this.datagridviewMembers.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.datagridviewMembers_CellMouseEnter);
			this.datagridviewMembers.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.datagridviewMembers_CellMouseLeave);
			this.datagridviewMembers.DragDrop += new System.Windows.Forms.DragEventHandler(this.datagridviewMembers_DragDrop);
			this.datagridviewMembers.DragEnter += new System.Windows.Forms.DragEventHandler(this.datagridviewMembers_DragEnter);
			this.datagridviewMembers.MouseClick += new System.Windows.Forms.MouseEventHandler(this.datagridviewMembers_MouseClick);
			this.datagridviewMembers.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.datagridviewMembers_MouseDoubleClick);
			// 
			// datagridviewcheckboxcolumnMembersSelect
			// 
			this.datagridviewcheckboxcolumnMembersSelect.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.datagridviewcheckboxcolumnMembersSelect.HeaderText = "";
			this.datagridviewcheckboxcolumnMembersSelect.MinimumWidth = 30;
			this.datagridviewcheckboxcolumnMembersSelect.Name = "datagridviewcheckboxcolumnMembersSelect";
			this.datagridviewcheckboxcolumnMembersSelect.Visible = false;
			this.datagridviewcheckboxcolumnMembersSelect.Width = 30;
			// 
			// datagridviewimagecolumnMembersType
			// 
			this.datagridviewimagecolumnMembersType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.datagridviewimagecolumnMembersType.HeaderText = "";
			this.datagridviewimagecolumnMembersType.MinimumWidth = 30;
			this.datagridviewimagecolumnMembersType.Name = "datagridviewimagecolumnMembersType";
			this.datagridviewimagecolumnMembersType.ReadOnly = true;
			this.datagridviewimagecolumnMembersType.Width = 30;
			// 
			// datagridviewtextboxcolumnMembersText
			// 
			this.datagridviewtextboxcolumnMembersText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.datagridviewtextboxcolumnMembersText.FillWeight = 19.48051F;
			this.datagridviewtextboxcolumnMembersText.HeaderText = "";
			this.datagridviewtextboxcolumnMembersText.Name = "datagridviewtextboxcolumnMembersText";
			this.datagridviewtextboxcolumnMembersText.ReadOnly = true;
			// 
			// datagridviewtextboxcolumnMembersCallOutAddress
			// 
			this.datagridviewtextboxcolumnMembersCallOutAddress.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.datagridviewtextboxcolumnMembersCallOutAddress.FillWeight = 261.039F;
			this.datagridviewtextboxcolumnMembersCallOutAddress.HeaderText = "";
			this.datagridviewtextboxcolumnMembersCallOutAddress.Name = "datagridviewtextboxcolumnMembersCallOutAddress";
			this.datagridviewtextboxcolumnMembersCallOutAddress.ReadOnly = true;
			this.datagridviewtextboxcolumnMembersCallOutAddress.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.datagridviewtextboxcolumnMembersCallOutAddress.Width = 200;
			// 
			// datagridviewimagecolumnMembersCallOutAddress
			// 
			this.datagridviewimagecolumnMembersCallOutAddress.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.datagridviewimagecolumnMembersCallOutAddress.HeaderText = "";
			this.datagridviewimagecolumnMembersCallOutAddress.MinimumWidth = 30;
			this.datagridviewimagecolumnMembersCallOutAddress.Name = "datagridviewimagecolumnMembersCallOutAddress";
			this.datagridviewimagecolumnMembersCallOutAddress.ReadOnly = true;
			this.datagridviewimagecolumnMembersCallOutAddress.Width = 30;
			// 
			// datagridviewtextboxcolumnMembersRole
			// 
			this.datagridviewtextboxcolumnMembersRole.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.datagridviewtextboxcolumnMembersRole.FillWeight = 19.48051F;
			this.datagridviewtextboxcolumnMembersRole.HeaderText = "";
			this.datagridviewtextboxcolumnMembersRole.Name = "datagridviewtextboxcolumnMembersRole";
			this.datagridviewtextboxcolumnMembersRole.ReadOnly = true;
			// 
			// datagridviewimagecolumnMembersSign
			// 
			this.datagridviewimagecolumnMembersSign.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.datagridviewimagecolumnMembersSign.HeaderText = "";
			this.datagridviewimagecolumnMembersSign.MinimumWidth = 30;
			this.datagridviewimagecolumnMembersSign.Name = "datagridviewimagecolumnMembersSign";
			this.datagridviewimagecolumnMembersSign.ReadOnly = true;
			this.datagridviewimagecolumnMembersSign.Width = 30;
			// 
			// datagridviewimagecolumnMembersDirection
			// 
			this.datagridviewimagecolumnMembersDirection.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.datagridviewimagecolumnMembersDirection.HeaderText = "";
			this.datagridviewimagecolumnMembersDirection.MinimumWidth = 30;
			this.datagridviewimagecolumnMembersDirection.Name = "datagridviewimagecolumnMembersDirection";
			this.datagridviewimagecolumnMembersDirection.ReadOnly = true;
			this.datagridviewimagecolumnMembersDirection.Width = 30;
			// 
			// datagridviewimagecolumnMembersDelete
			// 
			this.datagridviewimagecolumnMembersDelete.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.datagridviewimagecolumnMembersDelete.HeaderText = "";
			this.datagridviewimagecolumnMembersDelete.MinimumWidth = 30;
			this.datagridviewimagecolumnMembersDelete.Name = "datagridviewimagecolumnMembersDelete";
			this.datagridviewimagecolumnMembersDelete.Width = 30;
			// 
			// textboxDescription
			// 
			this.textboxDescription.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
			this.textboxDescription.Location = new System.Drawing.Point(11, 163);
			this.textboxDescription.MaxLength = 100;
			this.textboxDescription.Name = "textboxDescription";
			this.textboxDescription.Size = new System.Drawing.Size(73, 20);
			this.textboxDescription.TabIndex = 3;
			this.textboxDescription.Visible = false;
			this.textboxDescription.TextChanged += new System.EventHandler(this.textboxDescription_TextChanged);
			// 
			// textboxTitle
			// 
			this.textboxTitle.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right);
			this.textboxTitle.Location = new System.Drawing.Point(120, 8);
			this.textboxTitle.MaxLength = 100;
			this.textboxTitle.Name = "textboxTitle";
			this.textboxTitle.Size = new System.Drawing.Size(657, 20);
			this.textboxTitle.TabIndex = 1;
			this.textboxTitle.TextChanged += new System.EventHandler(this.textboxTitle_TextChanged);
			// 
			// labelMembers
			// 
			this.labelMembers.Location = new System.Drawing.Point(8, 42);
			this.labelMembers.Name = "labelMembers";
			this.labelMembers.Size = new System.Drawing.Size(108, 28);
			this.labelMembers.TabIndex = 4;
			this.labelMembers.Text = "Members:";
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(8, 132);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(108, 28);
			this.labelDescription.TabIndex = 2;
			this.labelDescription.Text = "Description:";
			this.labelDescription.Visible = false;
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(8, 4);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(108, 28);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Title:";
			// 
			// labelDetails
			// 
			this.labelDetails.Location = new System.Drawing.Point(26, 8);
			this.labelDetails.Name = "labelDetails";
			this.labelDetails.Size = new System.Drawing.Size(92, 20);
			this.labelDetails.TabIndex = 1;
			this.labelDetails.Text = "Hide details";
			this.labelDetails.Click += new System.EventHandler(this.buttonDetails_Click);

			// 
			// panelConference
			// 
			this.panelConference.Controls.Add(this.panel1);
			this.panelConference.Controls.Add(this.buttonSendNotification);
			this.panelConference.Controls.Add(this.buttonCopyToClipboard1);
			this.panelConference.Controls.Add(this.textboxBridgeNumberTollfree);
			this.panelConference.Controls.Add(this.textboxPinModerator);
			this.panelConference.Controls.Add(this.labelBridgeNumberTollfree);
			this.panelConference.Controls.Add(this.textboxBridgeNumber);
			this.panelConference.Controls.Add(this.textboxPin);
			this.panelConference.Controls.Add(this.labelBridgeNumber);
			this.panelConference.Controls.Add(this.labelPinModerator);
			this.panelConference.Controls.Add(this.labelPin);
			this.panelConference.Controls.Add(this.buttonArtefactAdd);
			this.panelConference.Controls.Add(this.buttonPinGenerate);
			this.panelConference.Controls.Add(this.textboxDocument);
			this.panelConference.Controls.Add(this.labelDocument);
			this.panelConference.Controls.Add(this.comboboxWebConferenceProvider);
			this.panelConference.Controls.Add(this.labelOptions);
			this.panelConference.Controls.Add(this.labelJoinOptions);
			this.panelConference.Controls.Add(this.labelWebConferenceProvider);
			this.panelConference.Controls.Add(this.checkboxModerated);
			this.panelConference.Controls.Add(this.checkboxPreventServerEmailNotification);
			this.panelConference.Controls.Add(this.checkboxRecordName);
			this.panelConference.Controls.Add(this.labelArtefacts);
			this.panelConference.Controls.Add(this.pictureboxAttention);
			this.panelConference.Controls.Add(this.datagridviewArtefacts);
			this.panelConference.Location = new System.Drawing.Point(2, 285);
			this.panelConference.Name = "panelConference";
			this.panelConference.Size = new System.Drawing.Size(787, 322);
			this.panelConference.TabIndex = 2;
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Controls.Add(this.optionboxAcceptReject);
			this.panel1.Controls.Add(this.optionboxAddOnAnswer);
			this.panel1.Location = new System.Drawing.Point(635, 79);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(141, 74);
			this.panel1.TabIndex = 12;
			this.panel1.Visible = false;
			// 
			// optionboxAcceptReject
			// 
			this.optionboxAcceptReject.AutoEllipsis = true;
			this.optionboxAcceptReject.BackColor = System.Drawing.Color.Transparent;
			this.optionboxAcceptReject.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.optionboxAcceptReject.Location = new System.Drawing.Point(5, 44);
			this.optionboxAcceptReject.Name = "optionboxAcceptReject";
			this.optionboxAcceptReject.Size = new System.Drawing.Size(137, 30);
			this.optionboxAcceptReject.TabIndex = 1;
			this.optionboxAcceptReject.Text = "Accept/Reject";
			this.optionboxAcceptReject.UseVisualStyleBackColor = false;
			this.optionboxAcceptReject.Visible = false;
			this.optionboxAcceptReject.CheckedChanged += new System.EventHandler(this.optionboxAcceptReject_CheckedChanged);
			// 
			// optionboxAddOnAnswer
			// 
			this.optionboxAddOnAnswer.BackColor = System.Drawing.Color.Transparent;
			this.optionboxAddOnAnswer.Checked = true;
			this.optionboxAddOnAnswer.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.optionboxAddOnAnswer.Location = new System.Drawing.Point(5, 4);
			this.optionboxAddOnAnswer.Name = "optionboxAddOnAnswer";
			this.optionboxAddOnAnswer.Size = new System.Drawing.Size(137, 30);
			this.optionboxAddOnAnswer.TabIndex = 0;
			this.optionboxAddOnAnswer.TabStop = true;
			this.optionboxAddOnAnswer.Text = "Add on Answer";
			this.optionboxAddOnAnswer.UseVisualStyleBackColor = false;
			this.optionboxAddOnAnswer.Visible = false;
			this.optionboxAddOnAnswer.CheckedChanged += new System.EventHandler(this.optionboxAddOnAnswer_CheckedChanged);
			// 
			// buttonSendNotification
			// 
			this.buttonSendNotification.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Image;
			this.buttonSendNotification.BackImage = global::Siemens.OptiClient.WorkgroupUtils.Properties.Resources.Workgroup_SendMail;
			this.buttonSendNotification.DragSize = new System.Drawing.Size(4, 4);
			this.buttonSendNotification.DropDownArrowColor = System.Drawing.Color.White;
			this.buttonSendNotification.Location = new System.Drawing.Point(744, 42);
			this.buttonSendNotification.Name = "buttonSendNotification";
			this.buttonSendNotification.Size = new System.Drawing.Size(32, 24);
			this.buttonSendNotification.TabIndex = 23;
			this.buttonSendNotification.ToolTipText = "Send notification";
			this.buttonSendNotification.Click += new System.EventHandler(this.buttonSendNotification_Click);
			// 
			// buttonCopyToClipboard1
			// 
			this.buttonCopyToClipboard1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.buttonCopyToClipboard1.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Image;
			this.buttonCopyToClipboard1.BackImage = global::Siemens.OptiClient.WorkgroupUtils.Properties.Resources.Workgroup_CopyToClipboard;
			this.buttonCopyToClipboard1.DragSize = new System.Drawing.Size(4, 4);
			this.buttonCopyToClipboard1.DropDownArrowColor = System.Drawing.Color.White;
			this.buttonCopyToClipboard1.Location = new System.Drawing.Point(745, 12);
			this.buttonCopyToClipboard1.Name = "buttonCopyToClipboard1";
			this.buttonCopyToClipboard1.Size = new System.Drawing.Size(31, 24);
			this.buttonCopyToClipboard1.TabIndex = 22;
			this.buttonCopyToClipboard1.ToolTipText = "Copy the releated informations for this conference to the Clipboard.";
			this.buttonCopyToClipboard1.Click += new System.EventHandler(this.buttonCopyToClipboard_Click);
			// 
			// textboxBridgeNumberTollfree
			// 
			this.textboxBridgeNumberTollfree.Location = new System.Drawing.Point(202, 37);
			this.textboxBridgeNumberTollfree.Name = "textboxBridgeNumberTollfree";
			this.textboxBridgeNumberTollfree.ReadOnly = true;
			this.textboxBridgeNumberTollfree.Size = new System.Drawing.Size(209, 20);
			this.textboxBridgeNumberTollfree.TabIndex = 3;
			// 
			// textboxPinModerator
			// 
			this.textboxPinModerator.Location = new System.Drawing.Point(663, 167);
			this.textboxPinModerator.Name = "textboxPinModerator";
			this.textboxPinModerator.ReadOnly = true;
			this.textboxPinModerator.Size = new System.Drawing.Size(113, 20);
			this.textboxPinModerator.TabIndex = 7;
			this.textboxPinModerator.Visible = false;
			// 
			// labelBridgeNumberTollfree
			// 
			this.labelBridgeNumberTollfree.Location = new System.Drawing.Point(8, 32);
			this.labelBridgeNumberTollfree.Name = "labelBridgeNumberTollfree";
			this.labelBridgeNumberTollfree.Size = new System.Drawing.Size(188, 28);
			this.labelBridgeNumberTollfree.TabIndex = 2;
			this.labelBridgeNumberTollfree.Text = "Tollfree Bridge Number:";
			// 
			// textboxBridgeNumber
			// 
			this.textboxBridgeNumber.Location = new System.Drawing.Point(202, 9);
			this.textboxBridgeNumber.Name = "textboxBridgeNumber";
			this.textboxBridgeNumber.ReadOnly = true;
			this.textboxBridgeNumber.Size = new System.Drawing.Size(209, 20);
			this.textboxBridgeNumber.TabIndex = 1;
			// 
			// textboxPin
			// 
			this.textboxPin.Location = new System.Drawing.Point(202, 65);
			this.textboxPin.Name = "textboxPin";
			this.textboxPin.ReadOnly = true;
			this.textboxPin.Size = new System.Drawing.Size(113, 20);
			this.textboxPin.TabIndex = 5;
			this.textboxPin.Text = "999999";
			// 
			// labelBridgeNumber
			// 
			this.labelBridgeNumber.Location = new System.Drawing.Point(8, 4);
			this.labelBridgeNumber.Name = "labelBridgeNumber";
			this.labelBridgeNumber.Size = new System.Drawing.Size(188, 28);
			this.labelBridgeNumber.TabIndex = 0;
			this.labelBridgeNumber.Text = "Conference Bridge Number:";
			// 
			// labelPinModerator
			// 
			this.labelPinModerator.Location = new System.Drawing.Point(469, 162);
			this.labelPinModerator.Name = "labelPinModerator";
			this.labelPinModerator.Size = new System.Drawing.Size(188, 28);
			this.labelPinModerator.TabIndex = 6;
			this.labelPinModerator.Text = "Moderator PIN:";
			this.labelPinModerator.Visible = false;
			// 
			// labelPin
			// 
			this.labelPin.Location = new System.Drawing.Point(8, 60);
			this.labelPin.Name = "labelPin";
			this.labelPin.Size = new System.Drawing.Size(188, 28);
			this.labelPin.TabIndex = 4;
			this.labelPin.Text = "PIN Number:";
			// 
			// buttonArtefactAdd
			// 
			this.buttonArtefactAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonArtefactAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.buttonArtefactAdd.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Image;
			this.buttonArtefactAdd.BackImage = ((System.Drawing.Image)(resources.GetObject("buttonArtefactAdd.BackImage")));
			this.buttonArtefactAdd.DragSize = new System.Drawing.Size(4, 4);
			this.buttonArtefactAdd.DropDownArrowColor = System.Drawing.Color.White;
			this.buttonArtefactAdd.Location = new System.Drawing.Point(608, 294);
			this.buttonArtefactAdd.Name = "buttonArtefactAdd";
			this.buttonArtefactAdd.Size = new System.Drawing.Size(32, 24);
			this.buttonArtefactAdd.TabIndex = 20;
			this.buttonArtefactAdd.ToolTipText = "Add related information.";
			this.buttonArtefactAdd.Click += new System.EventHandler(this.buttonArtefactAdd_Click);
			// 
			// buttonPinGenerate
			// 
			this.buttonPinGenerate.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Standard;
			this.buttonPinGenerate.DragSize = new System.Drawing.Size(4, 4);
			this.buttonPinGenerate.DropDownArrowColor = System.Drawing.Color.White;
			this.buttonPinGenerate.Location = new System.Drawing.Point(339, 65);
			this.buttonPinGenerate.Name = "buttonPinGenerate";
			this.buttonPinGenerate.Size = new System.Drawing.Size(121, 24);
			this.buttonPinGenerate.TabIndex = 8;
			this.buttonPinGenerate.Text = "ReGenerate";
			this.buttonPinGenerate.ToolTipText = "Click here to create a new PIN.";
			this.buttonPinGenerate.Click += new System.EventHandler(this.buttonPinGenerate_Click);
			// 
			// textboxDocument
			// 
			this.textboxDocument.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
			this.textboxDocument.Location = new System.Drawing.Point(202, 295);
			this.textboxDocument.MaxLength = 256;
			this.textboxDocument.Name = "textboxDocument";
			this.textboxDocument.Size = new System.Drawing.Size(400, 20);
			this.textboxDocument.TabIndex = 19;
			this.textboxDocument.TextChanged += new System.EventHandler(this.textboxArtefact_TextChanged);
			this.textboxDocument.Enter += new System.EventHandler(this.textboxArtefact_Enter);
			this.textboxDocument.Leave += new System.EventHandler(this.textboxArtefact_Leave);
			// 
			// labelDocument
			// 
			this.labelDocument.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.labelDocument.Location = new System.Drawing.Point(8, 290);
			this.labelDocument.Name = "labelDocument";
			this.labelDocument.Size = new System.Drawing.Size(185, 28);
			this.labelDocument.TabIndex = 18;
			this.labelDocument.Text = "Related information:";
			this.labelDocument.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboboxWebConferenceProvider
			// 
			this.comboboxWebConferenceProvider.FormattingEnabled = true;
			this.comboboxWebConferenceProvider.Location = new System.Drawing.Point(200, 95);
			this.comboboxWebConferenceProvider.Name = "comboboxWebConferenceProvider";
			this.comboboxWebConferenceProvider.Size = new System.Drawing.Size(343, 21);
			this.comboboxWebConferenceProvider.TabIndex = 10;
			this.comboboxWebConferenceProvider.ToolTipText = "Choose the Web Conferencing Provider";
			this.comboboxWebConferenceProvider.SelectedIndexChanged += new System.EventHandler(this.comboboxWebConferenceProvider_SelectedIndexChanged);
			// 
			// labelOptions
			// 
			this.labelOptions.Location = new System.Drawing.Point(8, 118);
			this.labelOptions.Name = "labelOptions";
			this.labelOptions.Size = new System.Drawing.Size(188, 28);
			this.labelOptions.TabIndex = 13;
			this.labelOptions.Text = "Options:";
			// 
			// labelJoinOptions
			// 
			this.labelJoinOptions.Location = new System.Drawing.Point(548, 38);
			this.labelJoinOptions.Name = "labelJoinOptions";
			this.labelJoinOptions.Size = new System.Drawing.Size(188, 28);
			this.labelJoinOptions.TabIndex = 11;
			this.labelJoinOptions.Text = "Join Options:";
			this.labelJoinOptions.Visible = false;
			// 
			// labelWebConferenceProvider
			// 
			this.labelWebConferenceProvider.Location = new System.Drawing.Point(8, 90);
			this.labelWebConferenceProvider.Name = "labelWebConferenceProvider";
			this.labelWebConferenceProvider.Size = new System.Drawing.Size(188, 28);
			this.labelWebConferenceProvider.TabIndex = 9;
			this.labelWebConferenceProvider.Text = "WebConferenceProvider:";
			// 
			// checkboxModerated
			// 
			this.checkboxModerated.Location = new System.Drawing.Point(200, 120);
			this.checkboxModerated.Name = "checkboxModerated";
			this.checkboxModerated.Size = new System.Drawing.Size(290, 28);
			this.checkboxModerated.TabIndex = 14;
			this.checkboxModerated.Text = "Open Conference";
			this.checkboxModerated.ToolTipText = "Check to make this conference an Open Conference";
			this.checkboxModerated.UseVisualStyleBackColor = false;
			this.checkboxModerated.Click += new System.EventHandler(this.checkboxModerated_Click);
			// 
			// checkboxPreventServerEmailNotification
			// 
			this.checkboxPreventServerEmailNotification.Location = new System.Drawing.Point(200, 176);
			this.checkboxPreventServerEmailNotification.Name = "checkboxPreventServerEmailNotification";
			this.checkboxPreventServerEmailNotification.Size = new System.Drawing.Size(290, 28);
			this.checkboxPreventServerEmailNotification.TabIndex = c_AlertParticipantsExceeds;
			this.checkboxPreventServerEmailNotification.Text = "Prevent server email notification";
			this.checkboxPreventServerEmailNotification.ToolTipText = "Check to prevent the server from sending email notifications automatically";
			this.checkboxPreventServerEmailNotification.UseVisualStyleBackColor = false;
			this.checkboxPreventServerEmailNotification.CheckedChanged += new System.EventHandler(this.checkboxPreventServerEmailNotification_CheckedChanged);
			// 
			// checkboxRecordName
			// 
			this.checkboxRecordName.Location = new System.Drawing.Point(200, 148);
			this.checkboxRecordName.Name = "checkboxRecordName";
			this.checkboxRecordName.Size = new System.Drawing.Size(290, 28);
			this.checkboxRecordName.TabIndex = c_AlertParticipantsExceeds;
			this.checkboxRecordName.Text = "Record Name";
			this.checkboxRecordName.ToolTipText = "Check to record the names of all entering persons in order to use these names for" +
				" announcements";
			this.checkboxRecordName.UseVisualStyleBackColor = false;
			this.checkboxRecordName.CheckedChanged += new System.EventHandler(this.checkboxRecordName_CheckedChanged);
			// 
			// labelArtefacts
			// 
			this.labelArtefacts.Location = new System.Drawing.Point(8, 200);
			this.labelArtefacts.Name = "labelArtefacts";
			this.labelArtefacts.Size = new System.Drawing.Size(188, 28);
			this.labelArtefacts.TabIndex = 16;
			this.labelArtefacts.Text = "Related information:";
			// 
			// pictureboxAttention
			// 
			this.pictureboxAttention.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.pictureboxAttention.Image = global::Siemens.OptiClient.WorkgroupUtils.Properties.Resources.Workgroup_Attention;
			this.pictureboxAttention.Location = new System.Drawing.Point(551, 95);
			this.pictureboxAttention.Name = "pictureboxAttention";
			this.pictureboxAttention.Size = new System.Drawing.Size(26, 20);
			this.pictureboxAttention.TabIndex = 28;
			this.pictureboxAttention.TabStop = false;
			this.pictureboxAttention.Visible = false;
			// 
			// datagridviewArtefacts
			// 
			this.datagridviewArtefacts.AllowDrop = true;
			this.datagridviewArtefacts.AllowUserToAddRows = false;
			this.datagridviewArtefacts.AllowUserToDeleteRows = false;
			this.datagridviewArtefacts.AllowUserToResizeColumns = false;
			this.datagridviewArtefacts.AllowUserToResizeRows = false;
			this.datagridviewArtefacts.Anchor = ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right));
			this.datagridviewArtefacts.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(246)))), ((int)(((byte)(248)))));
			this.datagridviewArtefacts.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.datagridviewArtefacts.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(246)))), ((int)(((byte)(248)))));
			dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.datagridviewArtefacts.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
			this.datagridviewArtefacts.ColumnHeadersHeight = 24;
			this.datagridviewArtefacts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.datagridviewArtefacts.ColumnHeadersVisible = false;
			this.datagridviewArtefacts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.datagridviewcheckboxcolumnArtefactsSelect,
            this.datagridviewtextboxcolumnArtefactsText,
            this.datagridviewbuttoncolumnArtefactsBrowse,
            this.datagridviewbuttoncolumnArtefactsDelete});
			this.datagridviewArtefacts.EnableHeadersVisualStyles = false;
			this.datagridviewArtefacts.GradientBackground = false;
			this.datagridviewArtefacts.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(255)))));
			this.datagridviewArtefacts.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(255)))));
			this.datagridviewArtefacts.Location = new System.Drawing.Point(202, 207);
			this.datagridviewArtefacts.Name = "datagridviewArtefacts";
			dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(236)))), ((int)(((byte)(238)))));
			dataGridViewCellStyle5.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			dataGridViewCellStyle5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.datagridviewArtefacts.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
			this.datagridviewArtefacts.RowHeadersVisible = false;
			dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(246)))), ((int)(((byte)(248)))));
			dataGridViewCellStyle6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(239)))), ((int)(((byte)(241)))));
			dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.datagridviewArtefacts.RowsDefaultCellStyle = dataGridViewCellStyle6;
			this.datagridviewArtefacts.Size = new System.Drawing.Size(574, 79);
			this.datagridviewArtefacts.TabIndex = 17;
			this.datagridviewArtefacts.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.datagridviewArtefacts_CellClicked);
			this.datagridviewArtefacts.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.datagridviewArtefacts_CellMouseEnter);
			this.datagridviewArtefacts.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.datagridviewArtefacts_CellMouseLeave);
			// 
			// datagridviewcheckboxcolumnArtefactsSelect
			// 
			this.datagridviewcheckboxcolumnArtefactsSelect.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.datagridviewcheckboxcolumnArtefactsSelect.HeaderText = "Select";
			this.datagridviewcheckboxcolumnArtefactsSelect.Name = "datagridviewcheckboxcolumnArtefactsSelect";
			this.datagridviewcheckboxcolumnArtefactsSelect.Visible = false;
			this.datagridviewcheckboxcolumnArtefactsSelect.Width = 5;
			// 
			// datagridviewtextboxcolumnArtefactsText
			// 
			this.datagridviewtextboxcolumnArtefactsText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.datagridviewtextboxcolumnArtefactsText.HeaderText = "URL";
			this.datagridviewtextboxcolumnArtefactsText.Name = "datagridviewtextboxcolumnArtefactsText";
			// 
			// datagridviewbuttoncolumnArtefactsBrowse
			// 
			this.datagridviewbuttoncolumnArtefactsBrowse.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.datagridviewbuttoncolumnArtefactsBrowse.HeaderText = "";
			this.datagridviewbuttoncolumnArtefactsBrowse.MinimumWidth = 30;
			this.datagridviewbuttoncolumnArtefactsBrowse.Name = "datagridviewbuttoncolumnArtefactsBrowse";
			this.datagridviewbuttoncolumnArtefactsBrowse.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.datagridviewbuttoncolumnArtefactsBrowse.Width = 30;
			// 
			// datagridviewbuttoncolumnArtefactsDelete
			// 
			this.datagridviewbuttoncolumnArtefactsDelete.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.datagridviewbuttoncolumnArtefactsDelete.HeaderText = "";
			this.datagridviewbuttoncolumnArtefactsDelete.MinimumWidth = 30;
			this.datagridviewbuttoncolumnArtefactsDelete.Name = "datagridviewbuttoncolumnArtefactsDelete";
			this.datagridviewbuttoncolumnArtefactsDelete.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.datagridviewbuttoncolumnArtefactsDelete.Width = 30;

			// 
			// panelCommands
			// 
			this.panelCommands.BackColor = System.Drawing.SystemColors.Window;
			this.panelCommands.Controls.Add(this.labelDetails);
			this.panelCommands.Controls.Add(this.buttonDetails);
			this.panelCommands.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelCommands.Location = new System.Drawing.Point(2, 250);
			this.panelCommands.Name = "panelCommands";
			this.panelCommands.Size = new System.Drawing.Size(785, 35);
			this.panelCommands.TabIndex = 1;
			// 
			// buttonDetails
			// 
			this.buttonDetails.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Image;
			this.buttonDetails.BackImage = ((System.Drawing.Image)(resources.GetObject("buttonDetails.BackImage")));
			this.buttonDetails.DragSize = new System.Drawing.Size(4, 4);
			this.buttonDetails.DropDownArrowColor = System.Drawing.Color.White;
			this.buttonDetails.Location = new System.Drawing.Point(3, 5);
			this.buttonDetails.Name = "buttonDetails";
			this.buttonDetails.Size = new System.Drawing.Size(23, 23);
			this.buttonDetails.TabIndex = 0;
			this.buttonDetails.Click += new System.EventHandler(this.buttonDetails_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOk.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Button;
			this.buttonOk.DragSize = new System.Drawing.Size(4, 4);
			this.buttonOk.DropDownArrowColor = System.Drawing.Color.White;
			this.buttonOk.Location = new System.Drawing.Point(501, 613);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(80, 24);
			this.buttonOk.TabIndex = 3;
			this.buttonOk.Text = "OK";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonApply
			// 
			this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonApply.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Button;
			this.buttonApply.DragSize = new System.Drawing.Size(4, 4);
			this.buttonApply.DropDownArrowColor = System.Drawing.Color.White;
			this.buttonApply.Location = new System.Drawing.Point(699, 613);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Size = new System.Drawing.Size(80, 24);
			this.buttonApply.TabIndex = 4;
			this.buttonApply.Text = "Apply";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Button;
			this.buttonCancel.DragSize = new System.Drawing.Size(4, 4);
			this.buttonCancel.DropDownArrowColor = System.Drawing.Color.White;
			this.buttonCancel.Location = new System.Drawing.Point(603, 613);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 24);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDelete.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Button;
			this.buttonDelete.DragSize = new System.Drawing.Size(4, 4);
			this.buttonDelete.DropDownArrowColor = System.Drawing.Color.White;
			this.buttonDelete.Location = new System.Drawing.Point(404, 613);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(80, 24);
			this.buttonDelete.TabIndex = 2;
			this.buttonDelete.Text = "Delete";
			this.buttonDelete.Visible = false;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonStart
			// 
			this.buttonStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonStart.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Button;
			this.buttonStart.DragSize = new System.Drawing.Size(4, 4);
			this.buttonStart.DropDownArrowColor = System.Drawing.Color.White;
			this.buttonStart.Location = new System.Drawing.Point(309, 613);
			this.buttonStart.Name = "buttonStart";
			this.buttonStart.Size = new System.Drawing.Size(80, 24);
			this.buttonStart.TabIndex = 1;
			this.buttonStart.Text = "Start";
			this.buttonStart.ToolTipText = "Start this conference.";
			this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
			// 
			// ConferenceDialog
			// 
			this.AcceptButton = this.buttonOk;
			this.ApplyButton = this.buttonApply;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.panelCommands);
			this.Controls.Add(this.panelConference);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonDelete);
			this.Controls.Add(this.panelMain);
			this.Controls.Add(this.buttonStart);
			this.Name = "ConferenceDialog";
			this.Size = new System.Drawing.Size(789, 645);
			this.panelMain.ResumeLayout(false);
			this.panelMain.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.datagridviewMembers)).EndInit();
			this.panelConference.ResumeLayout(false);
			this.panelConference.PerformLayout();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureboxAttention)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.datagridviewArtefacts)).EndInit();
			this.panelCommands.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
