/*
 * A borderless message box drawn in the client's own colours, configured through the public fields
 * Buttons, MessageBoxIcon, DefaultButton and Options and then given its Caption and Text. Setting
 * Text changes the body label, whose TextChanged handler measures the string and calls ResizeForm.
 * ResizeForm sizes the form, then lets ShowButtons and ShowIcon place the buttons and icon against
 * that size. When visibility changes, the handler picks the Escape and Enter buttons and focus,
 * then lays everything out again. Each button click stores a DialogResult and closes the form,
 * Left and Right move the Enter button along button1 to button3, and dragging the title panel
 * moves the window.
 */
namespace Siemens.OptiClient.Forms
{
	#region Using directives

	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Siemens.Runtime;

	#endregion

	internal sealed class MessageBoxForm : Form
	{
		/// <summary>
		/// Gap in pixels between neighbouring buttons, between the icon and the text, and between
		/// the caption and the close button.
		/// </summary>
		private const int ciBorder = 4;
		/// <summary>
		/// Margin in pixels around the form's content; also the size of the scratch bitmap used to
		/// measure text.
		/// </summary>
		private const int ciFrmBorder = 10;
		private Label labelText;
		private Label labelCaption;
		private Panel panelTitle;
		private Panel panelBorder;
		private SymbolButton symbolButtonClose;
		private Panel panelIcon;
		private Button buttonAbort;
		private Button buttonCancel;
		private Button buttonIgnore;
		private Button buttonNo;
		private Button buttonOK;
		private Button buttonRetry;
		private Button buttonYes;
		/// <summary>
		/// Visible buttons from left to right, filled by ShowButtons, with unused slots null; the
		/// arrow-key handler walks this order.
		/// </summary>
		private Button button1;
		private Button button2;
		private Button button3;
		/// <summary>
		/// True only while the mouse is held down on the title panel; m_iLastX and m_iLastY keep
		/// the press point in that panel's coordinates.
		/// </summary>
		private bool m_bMustMove;
		private int  m_iLastX,
				     m_iLastY;

		/// <summary>
		/// These settings do nothing when assigned; they are read when Text changes and when
		/// visibility changes, which both run ResizeForm.
		/// </summary>
		internal MessageBoxButtons Buttons;
		internal MessageBoxIcon MessageBoxIcon;
		internal MessageBoxDefaultButton DefaultButton;
		/// <summary>
		/// Only an exact RightAlign value changes anything here, by right-aligning the body text.
		/// </summary>
		internal MessageBoxOptions Options = MessageBoxOptions.DefaultDesktopOnly;

		public MessageBoxForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Each button and both panels forward KeyDown to one handler, so arrow keys work whichever
		/// control has focus. panelBorder is added last, so it lies behind the other controls,
		/// fills the form, and its painted frame shows around them. Every button is 72 by 24, and
		/// the later width sums rely on this.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelText			= new Label();
			this.buttonAbort		= new Button();
			this.buttonCancel		= new Button();
			this.buttonIgnore		= new Button();
			this.buttonNo			= new Button();
			this.buttonOK			= new Button();
			this.buttonRetry		= new Button();
			this.buttonYes			= new Button();
			this.panelTitle			= new Panel();
			this.panelBorder		= new Panel();
			this.panelIcon			= new Panel();
			this.symbolButtonClose	= new SymbolButton();
			this.labelCaption		= new Label();

			// 
			// Base
			// 
			this.BackColor		  = OptiClientSchema.BackColorActive;
			this.Controls.Add(this.labelText);
			this.Controls.Add(this.buttonAbort);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonIgnore);
			this.Controls.Add(this.buttonNo);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonRetry);
			this.Controls.Add(this.buttonYes);
			this.Controls.Add(this.panelTitle);
			this.Controls.Add(this.panelIcon);
			this.Controls.Add(this.panelBorder);
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox	 = false;
			this.MinimizeBox	 = false;
			this.Name			 = "formMessageBox";
			this.ShowInTaskbar	 = false;
			this.StartPosition	 = FormStartPosition.CenterScreen;
			this.Visible		 = false;

			// 
			// Base Events
			// 
			this.MouseMove   += new MouseEventHandler(this.panelTitle_MouseMove);
			this.VisibleChanged += new System.EventHandler(this.formMessageBox_VisibleChanged);
			this.KeyDown	+= new KeyEventHandler(this.formMessageBox_KeyDown);
			this.buttonAbort.KeyDown  += new KeyEventHandler(this.formMessageBox_KeyDown);
			this.buttonCancel.KeyDown += new KeyEventHandler(this.formMessageBox_KeyDown);
			this.buttonIgnore.KeyDown += new KeyEventHandler(this.formMessageBox_KeyDown);
			this.buttonNo.KeyDown	  += new KeyEventHandler(this.formMessageBox_KeyDown);
			this.buttonOK.KeyDown	  += new KeyEventHandler(this.formMessageBox_KeyDown);
			this.buttonRetry.KeyDown  += new KeyEventHandler(this.formMessageBox_KeyDown);
			this.buttonYes.KeyDown	  += new KeyEventHandler(this.formMessageBox_KeyDown);
			this.panelTitle.KeyDown	  += new KeyEventHandler(this.formMessageBox_KeyDown);
			this.panelBorder.KeyDown  += new KeyEventHandler(this.formMessageBox_KeyDown);

			// 
			// Label Text
			// 
			this.labelText.BackColor  = System.Drawing.Color.Transparent;
			this.labelText.ForeColor  = OptiClientSchema.ForeColorActive;
			this.labelText.Name		  = "labelText";
			this.labelText.Size		  = new System.Drawing.Size(16, 16);
			this.labelText.TextChanged += new EventHandler(this.lblText_TextChanged);
			
			// 
			// Button OK
			// 
			this.buttonOK.BackgroundType = ButtonBackgroundTypes.Normal;
			this.buttonOK.Name			 = "buttonOK";
			this.buttonOK.Size			 = new System.Drawing.Size(72, 24);
			this.buttonOK.TabStop		 = false;
			this.buttonOK.Text			 = Lng.GetString("Siemens.OptiClient", "Forms", "buttonOK.Text", "OK");
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
		
			// 
			// Button Abbrechen
			// 
			this.buttonAbort.BackgroundType = ButtonBackgroundTypes.Normal;
			this.buttonAbort.Name			= "buttonAbort";
			this.buttonAbort.Size			= new System.Drawing.Size(72, 24);
			this.buttonAbort.TabStop		= false;
			this.buttonAbort.Text			= Lng.GetString("Siemens.OptiClient", "Forms", "buttonAbort.Text", "Abbrechen");
			this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);

			// 
			// Button Abbrechen
			// 
			this.buttonCancel.BackgroundType = ButtonBackgroundTypes.Normal;
			this.buttonCancel.Name			 = "buttonCancel";
			this.buttonCancel.Size			 = new System.Drawing.Size(72, 24);
			this.buttonCancel.TabStop		 = false;
			this.buttonCancel.Text			 = Lng.GetString("Siemens.OptiClient", "Forms", "buttonCancel.Text", "Abbrechen");
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);

			// 
			// Button Ignorieren
			// 
			this.buttonIgnore.BackgroundType = ButtonBackgroundTypes.Normal;
			this.buttonIgnore.Name			 = "buttonIgnore";
			this.buttonIgnore.Size			 = new System.Drawing.Size(72, 24);
			this.buttonIgnore.TabStop		 = false;
			this.buttonIgnore.Text			 = Lng.GetString("Siemens.OptiClient", "Forms", "buttonIgnorieren", "Ignorieren");
			this.buttonIgnore.Click += new System.EventHandler(this.buttonIgnore_Click);

			// 
			// Button Nein
			// 
			this.buttonNo.BackgroundType = ButtonBackgroundTypes.Normal;
			this.buttonNo.Name			 = "buttonNo";
			this.buttonNo.Size			 = new System.Drawing.Size(72, 24);
			this.buttonNo.TabStop		 = false;
			this.buttonNo.Text			 = Lng.GetString("Siemens.OptiClient", "Forms", "buttonNo", "Nein");
			this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);

			// 
			// Button Wiederholen
			// 
			this.buttonRetry.BackgroundType = ButtonBackgroundTypes.Normal;
			this.buttonRetry.Name			= "buttonRetry";
			this.buttonRetry.Size			= new System.Drawing.Size(72, 24);
			this.buttonRetry.TabStop		= false;
			this.buttonRetry.Text			= Lng.GetString("Siemens.OptiClient", "Forms", "buttonRetry", "Wiederholen");
			this.buttonRetry.Click += new System.EventHandler(this.buttonRetry_Click);

			// 
			// Button Ja
			// 
			this.buttonYes.BackgroundType = ButtonBackgroundTypes.Normal;
			this.buttonYes.Name			  = "buttonYes";
			this.buttonYes.Size			  = new System.Drawing.Size(72, 24);
			this.buttonYes.TabStop		  = false;
			this.buttonYes.Text			  = Lng.GetString("Siemens.OptiClient", "Forms", "buttonYes", "Ja");
			this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);

			// 
			// Border panel
			// 
			this.panelBorder.Dock		   = DockStyle.Fill;
			this.panelBorder.BorderStyle   = System.Windows.Forms.BorderStyle.None;
			this.panelBorder.Paint += new PaintEventHandler(this.panelBorder_Paint);

			// 
			// Title panel
			// 
			this.panelTitle.Padding		   = new Padding(4, 4, 4, 0);
			this.panelTitle.BackgroundImage = OptiClientSchema.TitleBarImageFreeActive;
			this.panelTitle.Controls.Add(this.symbolButtonClose);
			this.panelTitle.Controls.Add(this.labelCaption);
			this.panelTitle.Dock		   = DockStyle.Top;
			this.panelTitle.Location	   = new Point(17, 17);
			this.panelTitle.Name		   = "panelTitle";
			this.panelTitle.Size		   = new Size(292, 28);
			this.panelTitle.TabIndex	   = 1;
			this.panelTitle.MouseMove += new MouseEventHandler(this.panelTitle_MouseMove);
			this.panelTitle.MouseDown += new MouseEventHandler(this.panelTitle_MouseDown);
			this.panelTitle.MouseUp += new MouseEventHandler(this.panelTitle_MouseUp);
			this.panelTitle.Resize += new EventHandler(this.panelTitle_Resize);

			// 
			// panelIcon
			// 
			this.panelIcon.Visible				 = false;
			this.panelIcon.BackColor			 = System.Drawing.Color.Transparent;
			this.panelIcon.Width				 = System.Drawing.SystemIcons.Information.ToBitmap().Width;
			this.panelIcon.Height				 = System.Drawing.SystemIcons.Information.ToBitmap().Height;

			// 
			// symbolButtonClose
			// 
			this.symbolButtonClose.Location	 = new Point(17, 17);
			this.symbolButtonClose.Name		 = "symbolButtonClose";
			this.symbolButtonClose.Size		 = new System.Drawing.Size(12, 12);
			this.symbolButtonClose.SymbolSize  = SymbolButtonSize.Medium;
			this.symbolButtonClose.TabIndex	 = 0;
			this.symbolButtonClose.Click += new EventHandler(this.symClose_Click);

			// 
			// labelCaption
			// 
			this.labelCaption.AutoSize	     = true;
			this.labelCaption.BackColor		 = System.Drawing.Color.Transparent;
			this.labelCaption.Font			 = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.labelCaption.ForeColor		 = System.Drawing.Color.White;
			this.labelCaption.Location		 = new Point(121, 17);
			this.labelCaption.Name			 = "labelCaption";
			this.labelCaption.Size			 = new Size(0, 16);
			this.labelCaption.TabIndex		 = 1;
		}

		/// <summary>
		/// The caption label auto-sizes, and ResizeForm reads its width, so a new caption only
		/// changes the form width at the next layout.
		/// </summary>
		public string Caption
		{
			get { return this.labelCaption.Text; }
			set { this.labelCaption.Text = value; }
		}

		/// <summary>
		/// Sets both the window text and the body label; the label's TextChanged handler then
		/// measures the text and lays out the form.
		/// </summary>
		public override string Text
		{
			get { return base.Text; }
			set 
			{ 
				base.Text		  = value;
				this.labelText.Text = value; 
			}
		}

		/// <summary>
		/// The platform enum gives Information the same value as Asterisk, Error and Stop the same
		/// as Hand, and Warning the same as Exclamation, so those names reach these branches too;
		/// the last branch catches only values outside the enum.
		/// </summary>
		private void ShowIcon(MessageBoxIcon msgBoxIcon)
		{
			if (msgBoxIcon == MessageBoxIcon.Asterisk) 
			{
				// Information icon.
				this.panelIcon.BackgroundImage = SystemIcons.Information.ToBitmap();
				this.panelIcon.Width		   = SystemIcons.Information.Width;
				this.panelIcon.Height		   = SystemIcons.Information.Height;
				this.panelIcon.Visible		   = true;
			} 
			else if (msgBoxIcon == MessageBoxIcon.Hand) 
			{
				// Error icon.
				this.panelIcon.BackgroundImage = SystemIcons.Error.ToBitmap();
				this.panelIcon.Width		   = SystemIcons.Error.Width;
				this.panelIcon.Height		   = SystemIcons.Error.Height;
				this.panelIcon.Visible		   = true;
			} 
			else if (msgBoxIcon == MessageBoxIcon.Exclamation) 
			{
				// Warning icon.
				this.panelIcon.BackgroundImage = SystemIcons.Warning.ToBitmap();
				this.panelIcon.Width		   = SystemIcons.Warning.Width;
				this.panelIcon.Height		   = SystemIcons.Warning.Height;
				this.panelIcon.Visible		   = true;
			} 
			else if (msgBoxIcon == MessageBoxIcon.None) 
			{
				// No icon.
				this.panelIcon.Visible		   = false;
			} 
			else if (msgBoxIcon == MessageBoxIcon.Question) 
			{
				// Question icon.
				this.panelIcon.BackgroundImage = SystemIcons.Question.ToBitmap(); 
				this.panelIcon.Width		   = SystemIcons.Question.Width;
				this.panelIcon.Height		   = SystemIcons.Question.Height;
				this.panelIcon.Visible		   = true;
			} 
			else 
			{
				// Application icon.
				this.panelIcon.BackgroundImage = SystemIcons.Application.ToBitmap();
				this.panelIcon.Width		   = SystemIcons.Application.Width;
				this.panelIcon.Height		   = SystemIcons.Application.Height;				
				this.panelIcon.Visible		   = true;
			}
			// Aligns the icon's top with the body text, which ResizeForm also places at the title
			// height plus the margin.
			this.panelIcon.Left = ciFrmBorder;
			this.panelIcon.Top	= this.panelTitle.Height + ciFrmBorder;
		}

		/// <summary>
		/// Centres buttons against the current Width and Height, so it must run after the form has
		/// been sized, as it is in ResizeForm.
		/// </summary>
		private void ShowButtons(MessageBoxButtons msgBoxButtons)
		{
			this.buttonAbort.Visible  = false;
			this.buttonCancel.Visible = false;
			this.buttonIgnore.Visible = false;
			this.buttonNo.Visible	  = false;
			this.buttonOK.Visible	  = false;
			this.buttonRetry.Visible  = false;
			this.buttonYes.Visible	  = false;

			// There is no default case, so a value outside the enum leaves every button hidden and
			// button1 to button3 as they were.
			switch (msgBoxButtons) 
			{
				case MessageBoxButtons.OK:
					//				
					// buttonOK
					//
					this.buttonOK.Visible = true;
					// For example, with the form 200 wide, OK sits at (200 - 72) / 2 = 64, and its
					// bottom edge is 10 pixels above the form's bottom.
					this.buttonOK.Left	 = (this.Width - this.buttonOK.Width) / 2;
					this.buttonOK.Top	 = this.Height - ciFrmBorder - this.buttonOK.Height;
					this.button1		 = this.buttonOK;
					this.button2		 = null;
					this.button3		 = null;
					break;
				case MessageBoxButtons.OKCancel:
					//				
					// buttonOK
					// buttonCancel
					//
					this.buttonOK.Visible	 = true;
					this.buttonCancel.Visible = true;
					// Centres the two-button row: at form width 300 the row is 72 + 4 + 72 = 148
					// wide, so OK starts at 76 and Cancel at 76 + 72 + 4 = 152.
					this.buttonOK.Left		 = (this.Width - (this.buttonOK.Width + ciBorder + this.buttonCancel.Width)) / 2;
					this.buttonCancel.Left	 = this.buttonOK.Left + this.buttonOK.Width + ciBorder;
					this.buttonOK.Top		 = this.Height - ciFrmBorder - this.buttonOK.Height;
					this.buttonCancel.Top	 = this.buttonOK.Top;
					this.button1			 = this.buttonOK;
					this.button2			 = this.buttonCancel;
					this.button3			 = null;
					break;
				case MessageBoxButtons.RetryCancel:
					//				
					// buttonRetry
					// buttonCancel
					//
					this.buttonRetry.Visible  = true;
					this.buttonCancel.Visible = true;
					this.buttonRetry.Left	  = (this.Width - (this.buttonRetry.Width + ciBorder + this.buttonCancel.Width)) / 2;
					this.buttonCancel.Left    = this.buttonRetry.Left + this.buttonCancel.Width + ciBorder;
					this.buttonRetry.Top	  = this.Height - ciFrmBorder - this.buttonRetry.Height;
					this.buttonCancel.Top	  = this.buttonRetry.Top;
					this.button1			  = this.buttonRetry;
					this.button2			  = this.buttonCancel;
					this.button3			  = null;
					break;
				case MessageBoxButtons.YesNo:
					//				
					// buttonYes
					// buttonNo
					//
					this.buttonYes.Visible  = true;
					this.buttonNo.Visible	= true;
					this.buttonYes.Left		= (this.Width - (this.buttonYes.Width + ciBorder + this.buttonNo.Width)) / 2;
					this.buttonNo.Left		= this.buttonYes.Left + this.buttonNo.Width + ciBorder;
					this.buttonYes.Top		= this.Height - ciFrmBorder - this.buttonYes.Height;
					this.buttonNo.Top		= this.buttonYes.Top;
					this.button1			= this.buttonYes;
					this.button2			= this.buttonNo;
					this.button3			= null;
					break;
				case MessageBoxButtons.YesNoCancel:
					//				
					// buttonYes
					// buttonNo
					// buttonCancel
					//
					this.buttonYes.Visible    = true;
					this.buttonNo.Visible	  = true;
					this.buttonCancel.Visible = true;
					this.buttonYes.Left		  = (this.Width - (this.buttonYes.Width + ciBorder + this.buttonNo.Width + ciBorder + this.buttonCancel.Width)) / 2;
					this.buttonNo.Left		  = this.buttonYes.Left + this.buttonNo.Width + ciBorder;
					this.buttonCancel.Left    = this.buttonNo.Left + this.buttonCancel.Width + ciBorder;
					this.buttonYes.Top		  = this.Height - ciFrmBorder - this.buttonYes.Height;
					this.buttonNo.Top		  = this.buttonYes.Top;
					this.buttonCancel.Top	  = this.buttonYes.Top;
					this.button1			  = this.buttonYes;
					this.button2			  = this.buttonNo;
					this.button3			  = this.buttonCancel;
					break;
				case MessageBoxButtons.AbortRetryIgnore:
					//				
					// buttonAbort
					// buttonRetry
					// buttonIgnore
					//
					this.buttonAbort.Visible  = true;
					this.buttonRetry.Visible  = true;
					this.buttonIgnore.Visible = true;
					this.buttonAbort.Left	  = (this.Width - (this.buttonAbort.Width + ciBorder + this.buttonRetry.Width + ciBorder + this.buttonCancel.Width)) / 2;
					this.buttonRetry.Left     = this.buttonAbort.Left + this.buttonRetry.Width + ciBorder;
					this.buttonIgnore.Left    = this.buttonRetry.Left + this.buttonCancel.Width + ciBorder;
					this.buttonAbort.Top	  = this.Height - ciFrmBorder - this.buttonRetry.Height;
					this.buttonRetry.Top	  = this.buttonAbort.Top;
					this.buttonIgnore.Top	  = this.buttonAbort.Top;
					this.button1			  = this.buttonAbort;
					this.button2			  = this.buttonRetry;
					this.button3			  = this.buttonIgnore;
					break;
			}
		}

		/// <summary>
		/// Builds the form height from title, margin, content row, margin, button row and margin.
		/// With a 28-pixel title, a 40-pixel label and a 32-pixel icon, that is 28 + 10 + 40 + 10 +
		/// 24 + 10 = 122.
		/// </summary>
		private void ResizeForm()
		{
			int iHeight1    = 0;
			int iHeight     = 0;
			int iWidthTop   = 0;
			int iWidthTitle = 0;
			int iWidthMax   = 0;

			// The icon only counts when one is requested; panelIcon keeps a size from the
			// constructor even while hidden.
			if (this.panelIcon.Height > this.labelText.Height && this.MessageBoxIcon != MessageBoxIcon.None) 
			{
				iHeight1 = this.panelIcon.Height;
			} 
			else 
			{
				iHeight1 = this.labelText.Height;
			}
			iHeight = this.panelTitle.Height + ciFrmBorder + iHeight1 + ciFrmBorder + this.buttonOK.Height + ciFrmBorder;

			// Width of the button row: 72 for one button, 148 for two, 224 for three; a value
			// outside the enum leaves it 0.
			switch (this.Buttons) 
			{
				case MessageBoxButtons.OK:
					iWidthTop = this.buttonOK.Width;
					break;
				case MessageBoxButtons.OKCancel:
				case MessageBoxButtons.YesNo:
				case MessageBoxButtons.RetryCancel:
					iWidthTop = this.buttonYes.Width + ciBorder + this.buttonYes.Width;
					break;
				case MessageBoxButtons.AbortRetryIgnore:
				case MessageBoxButtons.YesNoCancel:
					iWidthTop = this.buttonYes.Width + ciBorder + this.buttonYes.Width + ciBorder + this.buttonCancel.Width;
					break;
			}

			if (this.MessageBoxIcon != MessageBoxIcon.None) 
			{
				iWidthTitle = this.panelIcon.Width + ciBorder + this.labelText.Width;
			} 
			else 
			{
				iWidthTitle = this.labelText.Width;
			}

			iWidthMax = iWidthTitle;
			if (iWidthTop > iWidthMax) 
			{
				iWidthMax = iWidthTop;
			}
			// The title bar must fit the caption, a gap and the close button side by side.
			if (this.labelCaption.Width + ciBorder + this.symbolButtonClose.Width > iWidthMax) 
			{
				iWidthMax = this.labelCaption.Width + ciBorder + this.symbolButtonClose.Width;
			}
			// For example, text 200 wide plus a 32-pixel icon gives 236, larger than two buttons
			// (148), so the form is 236 + 20 = 256 wide.
			iWidthMax += ciFrmBorder + ciFrmBorder;
			this.Size = new Size(iWidthMax, iHeight);

			if (this.MessageBoxIcon == MessageBoxIcon.None) 
			{
				this.labelText.Left = ciFrmBorder;
			} 
			else 
			{
				this.labelText.Left = ciFrmBorder + this.panelIcon.Width + ciBorder;
			}
			this.labelText.Top = this.panelTitle.Height + ciFrmBorder;
			if (this.Options == MessageBoxOptions.RightAlign) 
			{
				this.labelText.TextAlign = ContentAlignment.MiddleRight;
			} 
			else 
			{
				this.labelText.TextAlign = ContentAlignment.MiddleLeft;
			}

			// Buttons and icon are placed only after Size is set, because their positions depend
			// on it.
			this.ShowButtons(this.Buttons);
			this.ShowIcon(this.MessageBoxIcon);			 
		}

		#region Events

		/// <summary>
		/// The title panel is docked to the top, so it resizes with the form's width. This keeps
		/// the close button at the right edge and the caption at the left, both centred vertically.
		/// </summary>
		private void panelTitle_Resize(object sender, EventArgs e)
		{
			this.symbolButtonClose.Left = this.panelTitle.Width - this.symbolButtonClose.Width - ciBorder;
			this.symbolButtonClose.Top	= (this.panelTitle.Height - this.symbolButtonClose.Height) / 2;
			this.labelCaption.Left		= ciBorder;
			this.labelCaption.Top		= (this.panelTitle.Height - this.labelCaption.Height) / 2;
		}

		/// <summary>
		/// The close glyph always reports Cancel, even when only an OK button is shown.
		/// </summary>
		private void symClose_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close(); 
		}

		/// <summary>
		/// Close also ends a form shown without ShowDialog, where setting DialogResult alone would
		/// not.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close(); 
		}

		private void buttonAbort_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Abort;
			this.Close(); 		
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close(); 	
		}

		private void buttonIgnore_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Ignore;
			this.Close(); 
		}

		private void buttonNo_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.No;
			this.Close(); 
		}

		private void buttonRetry_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Retry;
			this.Close(); 
		}

		private void buttonYes_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Yes;
			this.Close(); 
		}

		/// <summary>
		/// Measures the text on a small scratch bitmap, capped at half the primary screen's working
		/// width and 85% of its height. If the text reaches the height cap, it is measured again at
		/// full width so it wraps into fewer lines. On a 1920 by 1040 working area, the first limit
		/// is 960 by 884; text 884 or more tall is remeasured at 1920 wide.
		/// </summary>
		private void lblText_TextChanged(object sender, System.EventArgs e)
		{
			using (Bitmap img = new Bitmap(ciFrmBorder, ciFrmBorder))
			{
				using (Graphics graphic = Graphics.FromImage(img))
				{
					SizeF MaxSize     = new SizeF(Screen.PrimaryScreen.WorkingArea.Width / 2, Screen.PrimaryScreen.WorkingArea.Height * (float)0.85);
					SizeF TextSizeOne = graphic.MeasureString(this.labelText.Text, this.labelText.Font, MaxSize);
					if (TextSizeOne.Height >= MaxSize.Height) 
					{
						MaxSize     = new SizeF(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height * (float)0.85);
						TextSizeOne = graphic.MeasureString(this.labelText.Text, this.labelText.Font, MaxSize);
					}

					// The int cast drops the fraction, so one pixel is added; a measured 37.6
					// becomes 38.
					this.labelText.Height = (int)TextSizeOne.Height + 1;
					this.labelText.Width  = (int)TextSizeOne.Width  + 1;					
					this.ResizeForm();
				}
			}
		}

		/// <summary>
		/// Runs on every visibility change, both showing and hiding. Escape is bound to OK when
		/// only OK is shown, and to Cancel in the other modes that have one.
		/// </summary>
		private void formMessageBox_VisibleChanged(object sender, System.EventArgs e)
		{
			// -------------------------------------------------------
			// Disable the cancel button if MessageBoxButtons is 
			// AbortRetryIgnore or YesNoButtons.
			// -------------------------------------------------------
			switch (this.Buttons) 
			{
				case MessageBoxButtons.AbortRetryIgnore:
				case MessageBoxButtons.YesNo:
					this.CancelButton = null;
					this.symbolButtonClose.Visible = false;
					break;
				case MessageBoxButtons.OK:
					this.CancelButton			   = this.buttonOK;
					this.symbolButtonClose.Visible = true;
					break;
				default:
					this.CancelButton			   = this.buttonCancel;
					this.symbolButtonClose.Visible = true;
					break;
			}

			// ---
			// Define default button
			// ---
			switch (this.DefaultButton) 
			{
				case MessageBoxDefaultButton.Button1:
					switch (this.Buttons) 
					{
						case MessageBoxButtons.OK:
						case MessageBoxButtons.OKCancel:
							this.AcceptButton = this.buttonOK;
							this.buttonOK.Focus();
							break;
						case MessageBoxButtons.YesNoCancel:
						case MessageBoxButtons.YesNo:
							this.AcceptButton = this.buttonYes;
							this.buttonYes.Focus();
							break;
						case MessageBoxButtons.RetryCancel:
							this.AcceptButton = this.buttonRetry;
							this.buttonRetry.Focus();
							break;
						case MessageBoxButtons.AbortRetryIgnore:
							this.AcceptButton = this.buttonAbort;
							this.buttonAbort.Focus();
							break;
						default:
							this.AcceptButton = null;
							break;
					}
					break;
				case MessageBoxDefaultButton.Button2:
					switch (this.Buttons) 
					{
						case MessageBoxButtons.OKCancel:
						case MessageBoxButtons.RetryCancel:
							this.AcceptButton = this.buttonCancel;
							this.buttonCancel.Focus();
							break;
						case MessageBoxButtons.YesNoCancel:
						case MessageBoxButtons.YesNo:
							this.buttonNo.Focus();
							this.AcceptButton = this.buttonNo;
							break;
						case MessageBoxButtons.AbortRetryIgnore:
							this.AcceptButton = this.buttonRetry;
							this.buttonRetry.Focus();
							break;
						default:
							// No second button. We reset the accept button...
							this.AcceptButton = null;
							break;
					}
					break;
				case MessageBoxDefaultButton.Button3:
					switch (this.Buttons) 
					{
						case MessageBoxButtons.AbortRetryIgnore:
							this.AcceptButton = this.buttonIgnore;
							this.buttonIgnore.Focus();
							break;
						case MessageBoxButtons.YesNoCancel:
							this.AcceptButton = this.buttonCancel;
							this.buttonCancel.Focus();
							break;
						default:
							// No third button. We reset the accept button...
							this.AcceptButton = null;
							break;
					}
					break;

			}

			// Lays out again so that Buttons and MessageBoxIcon set after Text still take effect.
			this.ResizeForm();
		}

		/// <summary>
		/// Left and Right move AcceptButton and focus along button1 to button3, wrapping at either
		/// end. With Yes, No and Cancel and No selected, Right selects Cancel, Right again selects
		/// Yes, and Left from Yes selects Cancel. If AcceptButton matches none of the three, for
		/// example when it was reset to null, nothing moves. The object casts force a reference
		/// comparison between a Button and the IButtonControl.
		/// </summary>
		private void formMessageBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode) 
			{
				case Keys.Left:
					if (this.button1 == null) 
					{
						return;
					} 
					else if ((object)this.button1 == (object)this.AcceptButton) 
					{
						if (this.button3 != null) 
						{
							this.button3.Focus();
							this.AcceptButton = this.button3;
						} 
						else if (this.button2 != null) 
						{
							this.button2.Focus();
							this.AcceptButton = this.button2;
						}
					} 
					else if (this.button2 == null) 
					{
						return;
					} 
					else if ((object)this.button2 == (object)this.AcceptButton) 
					{
						if (this.button1 != null) 
						{
							this.button1.Focus();
							this.AcceptButton = this.button1;
						}
					} 
					else if (this.button3 != null && (object)this.button3 == (object)this.AcceptButton) 
					{
						if (this.button2 != null) 
						{
							this.button2.Focus();
							this.AcceptButton = this.button2;
						}
					}
					break;
				// The empty branches ignore the key when there is no button1 or button2 to start
				// from.
				case Keys.Right:
					if (this.button1 == null) 
					{
					} 
					else if ((object)this.button1 == (object)this.AcceptButton) 
					{
						if (this.button2 != null) 
						{
							this.button2.Focus();
							this.AcceptButton = this.button2;
						}
					} 
					else if (this.button2 == null) 
					{
					} 
					else if ((object)this.button2 == (object)this.AcceptButton) 
					{
						if (this.button3 != null) 
						{
							this.button3.Focus();
							this.AcceptButton = this.button3;
						} 
						else if (this.button1 != null) 
						{
							this.button1.Focus();
							this.AcceptButton = this.button1;
						}
					} 
					else if (this.button3 != null && (object)this.button3 == (object)this.AcceptButton) 
					{
						if (this.button1 != null) 
						{
							this.button1.Focus();
							this.AcceptButton = this.button1;
						}
					}
					break;
			}
		}

		/// <summary>
		/// The 2-pixel pen is centred on the rectangle's edge, so insetting by 1 keeps the whole
		/// stroke, 0 to 2 pixels from the edge, inside the visible clip bounds.
		/// </summary>
		private void panelBorder_Paint(object sender, PaintEventArgs e)
		{
			using (Pen P = new Pen(new SolidBrush(OptiClientSchema.ColorMainBarBackLinesEven), 2))
			{
				e.Graphics.DrawRectangle(P,
					(float)e.Graphics.VisibleClipBounds.Left    + 1,
					(float)e.Graphics.VisibleClipBounds.Top	    + 1,
					(float)e.Graphics.VisibleClipBounds.Width   - 2,
					(float)e.Graphics.VisibleClipBounds.Height  - 2);
			}
		}

		/// <summary>
		/// The panel moves with the form, so the press point stays under the cursor. Pressed at
		/// (50,10) and moved to (55,12), the form shifts 5 right and 2 down, and the cursor is
		/// again at (50,10) in panel coordinates.
		/// </summary>
		private void panelTitle_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_bMustMove) 
			{
				this.Left += e.X - m_iLastX;
				this.Top  += e.Y - m_iLastY;
			}
		}

		private void panelTitle_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bMustMove = true;
			m_iLastX	= e.X;
			m_iLastY	= e.Y;
		}

		private void panelTitle_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Ends the drag; later mouse moves no longer shift the form.
			m_bMustMove = false;
		}

		#endregion
	}
}
