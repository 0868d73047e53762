/*
 * Shows one audio schema as a WinForms panel: a title row, plus caption and value rows for the
 * voice-in, voice-out, second-set, ringer and controller devices and the echo-cancelling settings.
 * Assigning the Schema property fills every value label and colours it green or red by
 * availability. ShowAsBestSchema can later switch the title to bold with an "in use" suffix. Every
 * caption and value label passes its click and mouse events on to this control, so handlers
 * attached to the item fire wherever inside it the user clicks.
 */
using System.Drawing;
using System.Windows.Forms;
using Siemens.Diagnostics;
using Siemens.OptiClient.Forms;
using Siemens.Runtime;
using Label = Siemens.OptiClient.Forms.Label;
using Panel = System.Windows.Forms.Panel;
namespace Siemens.OptiClient.SoundService.Audio
{
  public class SchemaItem : UserControl
  {
    /// <summary>
    /// Backing store for the Schema property. The setter assigns it and ShowAsBestSchema reads it,
    /// so that method needs Schema to have been set; the constructor always sets it.
    /// </summary>
    private Schema m_schemaControl;

    /// <summary>
    /// These localized texts are read once per instance, when the object is created, because field
    /// initializers run before the constructor body.
    /// </summary>
    private readonly string l_sNotAvailable =
      Siemens.Runtime.Lng.GetString("Schema", "globalNotAvailable", "(nicht verfügbar)");
    private readonly string l_sNotConfigured =
      Siemens.Runtime.Lng.GetString("Schema", "globalNotConfigured", "(nicht konfiguriert)");
    private readonly string l_sIsUsed =
      Siemens.Runtime.Lng.GetString("Schema", "globalIsUsed", "(wird verwendet)");
    private readonly string l_sEnabled =
      Siemens.Runtime.Lng.GetString("Schema", "globalEnabled", "Enabled");
    private readonly string l_sDisabled =
      Siemens.Runtime.Lng.GetString("Schema", "globalDisabled", "Disabled");

    /// <summary>
    /// Thin coloured strips docked at the top (1 px) and bottom (4 px) of the item; the Schema
    /// setter tints both with the selected-tab colour to frame the item.
    /// </summary>
    private Panel panelTop;
    private Panel panelBottom;
    /// <summary>
    /// Caption labels sit in the left column (x = 8, width 202), and the matching SimpleLabelex
    /// value labels sit in the right column (x = 216) at the same y, in rows 20 px apart.
    /// </summary>
    private Label labelVoiceInDevice;
    private Label labelVoiceOutDevice;
    private Label labelSecondsetDevice;
    private Label labelRingerDevice;
    private Label labelController;
    /// <summary>
    /// Title row at the top of the item, showing the schema's ToString text; its font, colour and
    /// tooltip carry the schema's state.
    /// </summary>
    private SimpleLabelex labelexText;
    private SimpleLabelex labelexVoiceInDevice;
    private SimpleLabelex labelexVoiceOutDevice;
    private SimpleLabelex labelexSecondsetDevice;
    private SimpleLabelex labelexRingerDevice;
    private SimpleLabelex labelexController;
    /// <summary>
    /// Warning icon in the top-right corner; the Schema setter shows it only while the schema is
    /// not available.
    /// </summary>
    private Panel panelAttention;
    private Label labelEchoCancelling;
    private SimpleLabelex labelexEchoCancelling;
    private Label labelEchoCancellingDelay;
    private SimpleLabelex labelexEchoCancellingDelay;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public SchemaItem(Schema schemaControl)
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      // Added to support transparency
      SetStyle(ControlStyles.SupportsTransparentBackColor, true);
      // Color.Transparent is accepted only after SupportsTransparentBackColor has been enabled;
      // otherwise the BackColor setter throws ArgumentException.
      BackColor = Color.Transparent;

      // Must run after InitializeComponent, because the Schema setter writes straight into the
      // labels created there and would hit null references before that.
      Schema = schemaControl;

      // The same four handlers are attached to every caption and value label, so the item behaves
      // as one clickable surface. The handlers named after labelexText are reused for all the
      // labels.
      labelexText.Click += Labels_Click;
      labelexText.MouseDown += Labels_MouseDown;
      labelexText.MouseMove += labelexText_MouseMove;
      labelexText.MouseUp += labelexText_MouseUp;

      labelVoiceInDevice.Click += Labels_Click;
      labelVoiceInDevice.MouseDown += Labels_MouseDown;
      labelVoiceInDevice.MouseMove += labelexText_MouseMove;
      labelVoiceInDevice.MouseUp += labelexText_MouseUp;

      labelVoiceOutDevice.Click += Labels_Click;
      labelVoiceOutDevice.MouseDown += Labels_MouseDown;
      labelVoiceOutDevice.MouseMove += labelexText_MouseMove;
      labelVoiceOutDevice.MouseUp += labelexText_MouseUp;

      labelSecondsetDevice.Click += Labels_Click;
      labelSecondsetDevice.MouseDown += Labels_MouseDown;
      labelSecondsetDevice.MouseMove += labelexText_MouseMove;
      labelSecondsetDevice.MouseUp += labelexText_MouseUp;

      labelexRingerDevice.Click += Labels_Click;
      labelexRingerDevice.MouseDown += Labels_MouseDown;
      labelexRingerDevice.MouseMove += labelexText_MouseMove;
      labelexRingerDevice.MouseUp += labelexText_MouseUp;

      labelRingerDevice.Click += Labels_Click;
      labelRingerDevice.MouseDown += Labels_MouseDown;
      labelRingerDevice.MouseMove += labelexText_MouseMove;
      labelRingerDevice.MouseUp += labelexText_MouseUp;

      labelexVoiceInDevice.Click += Labels_Click;
      labelexVoiceInDevice.MouseDown += Labels_MouseDown;
      labelexVoiceInDevice.MouseMove += labelexText_MouseMove;
      labelexVoiceInDevice.MouseUp += labelexText_MouseUp;

      labelexVoiceOutDevice.Click += Labels_Click;
      labelexVoiceOutDevice.MouseDown += Labels_MouseDown;
      labelexVoiceOutDevice.MouseMove += labelexText_MouseMove;
      labelexVoiceOutDevice.MouseUp += labelexText_MouseUp;

      labelexSecondsetDevice.Click += Labels_Click;
      labelexSecondsetDevice.MouseDown += Labels_MouseDown;
      labelexSecondsetDevice.MouseMove += labelexText_MouseMove;
      labelexSecondsetDevice.MouseUp += labelexText_MouseUp;

      labelController.Click += Labels_Click;
      labelController.MouseDown += Labels_MouseDown;
      labelController.MouseMove += labelexText_MouseMove;
      labelController.MouseUp += labelexText_MouseUp;

      labelexController.Click += Labels_Click;
      labelexController.MouseDown += Labels_MouseDown;
      labelexController.MouseMove += labelexText_MouseMove;
      labelexController.MouseUp += labelexText_MouseUp;

      labelEchoCancelling.Click += Labels_Click;
      labelEchoCancelling.MouseDown += Labels_MouseDown;
      labelEchoCancelling.MouseMove += labelexText_MouseMove;
      labelEchoCancelling.MouseUp += labelexText_MouseUp;

      labelexEchoCancelling.Click += Labels_Click;
      labelexEchoCancelling.MouseDown += Labels_MouseDown;
      labelexEchoCancelling.MouseMove += labelexText_MouseMove;
      labelexEchoCancelling.MouseUp += labelexText_MouseUp;

      labelEchoCancellingDelay.Click += Labels_Click;
      labelEchoCancellingDelay.MouseDown += Labels_MouseDown;
      labelEchoCancellingDelay.MouseMove += labelexText_MouseMove;
      labelEchoCancellingDelay.MouseUp += labelexText_MouseUp;

      labelexEchoCancellingDelay.Click += Labels_Click;
      labelexEchoCancellingDelay.MouseDown += Labels_MouseDown;
      labelexEchoCancellingDelay.MouseMove += labelexText_MouseMove;
      labelexEchoCancellingDelay.MouseUp += labelexText_MouseUp;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.panelTop = new System.Windows.Forms.Panel();
      this.panelBottom = new System.Windows.Forms.Panel();
      this.labelVoiceInDevice = new Siemens.OptiClient.Forms.Label();
      this.labelVoiceOutDevice = new Siemens.OptiClient.Forms.Label();
      this.labelSecondsetDevice = new Siemens.OptiClient.Forms.Label();
      this.labelRingerDevice = new Siemens.OptiClient.Forms.Label();
      this.labelController = new Siemens.OptiClient.Forms.Label();
      this.labelEchoCancelling = new Siemens.OptiClient.Forms.Label();
      this.labelEchoCancellingDelay = new Siemens.OptiClient.Forms.Label();
      this.panelAttention = new System.Windows.Forms.Panel();
      this.labelexText = new SimpleLabelex();
      this.labelexVoiceInDevice = new SimpleLabelex();
      this.labelexVoiceOutDevice = new SimpleLabelex();
      this.labelexSecondsetDevice = new SimpleLabelex();
      this.labelexRingerDevice = new SimpleLabelex();
      this.labelexController = new SimpleLabelex();
      this.labelexEchoCancelling = new SimpleLabelex();
      this.labelexEchoCancellingDelay = new SimpleLabelex();
      this.SuspendLayout();
      // 
      // panelTop
      // 
      this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelTop.Location = new System.Drawing.Point(0, 0);
      this.panelTop.Name = "panelTop";
      this.panelTop.Size = new System.Drawing.Size(428, 1);
      this.panelTop.TabIndex = 0;
      // 
      // panelBottom
      // 
      this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panelBottom.Location = new System.Drawing.Point(0, 128);
      this.panelBottom.Name = "panelBottom";
      this.panelBottom.Size = new System.Drawing.Size(428, 4);
      this.panelBottom.TabIndex = 1;
      // 
      // labelVoiceInDevice
      // 
      this.labelVoiceInDevice.CompressType = Siemens.Windows.Forms.CompressTypes.Component;
      this.labelVoiceInDevice.Location = new System.Drawing.Point(8, 20);
      this.labelVoiceInDevice.Name = "labelVoiceInDevice";
      this.labelVoiceInDevice.Size = new System.Drawing.Size(202, 20);
      this.labelVoiceInDevice.TabIndex = 3;
      this.labelVoiceInDevice.Text = "Sprachaufnahme:";
      // 
      // labelVoiceOutDevice
      // 
      this.labelVoiceOutDevice.CompressType = Siemens.Windows.Forms.CompressTypes.Component;
      this.labelVoiceOutDevice.Location = new System.Drawing.Point(8, 40);
      this.labelVoiceOutDevice.Name = "labelVoiceOutDevice";
      this.labelVoiceOutDevice.Size = new System.Drawing.Size(202, 20);
      this.labelVoiceOutDevice.TabIndex = 5;
      this.labelVoiceOutDevice.Text = "Sprachausgabe:";
      // 
      // labelSecondsetDevice
      // 
      this.labelSecondsetDevice.CompressType = Siemens.Windows.Forms.CompressTypes.Component;
      this.labelSecondsetDevice.Location = new System.Drawing.Point(8, 60);
      this.labelSecondsetDevice.Name = "labelSecondsetDevice";
      this.labelSecondsetDevice.Size = new System.Drawing.Size(202, 20);
      this.labelSecondsetDevice.TabIndex = 7;
      this.labelSecondsetDevice.Text = "Zusatzlautsprecher:";
      // 
      // labelRingerDevice
      // 
      this.labelRingerDevice.CompressType = Siemens.Windows.Forms.CompressTypes.Component;
      this.labelRingerDevice.Location = new System.Drawing.Point(8, 80);
      this.labelRingerDevice.Name = "labelRingerDevice";
      this.labelRingerDevice.Size = new System.Drawing.Size(202, 20);
      this.labelRingerDevice.TabIndex = 9;
      this.labelRingerDevice.Text = "Signalausgabe:";
      // 
      // labelController
      // 
      this.labelController.CompressType = Siemens.Windows.Forms.CompressTypes.Component;
      this.labelController.Location = new System.Drawing.Point(8, 100);
      this.labelController.Name = "labelController";
      this.labelController.Size = new System.Drawing.Size(202, 20);
      this.labelController.TabIndex = 11;
      this.labelController.Text = "Steuerung:";
      // 
      // labelEchoCancelling
      // 
      this.labelEchoCancelling.CompressType = Siemens.Windows.Forms.CompressTypes.Component;
      this.labelEchoCancelling.Location = new System.Drawing.Point(8, 120);
      this.labelEchoCancelling.Name = "labelEchoCancelling";
      this.labelEchoCancelling.Size = new System.Drawing.Size(202, 20);
      this.labelEchoCancelling.TabIndex = 13;
      this.labelEchoCancelling.Text = "Echo cancelling:";
      // 
      // labelEchoCancellingDelay
      // 
      this.labelEchoCancellingDelay.CompressType = Siemens.Windows.Forms.CompressTypes.Component;
      this.labelEchoCancellingDelay.Location = new System.Drawing.Point(8, 140);
      this.labelEchoCancellingDelay.Name = "labelEchoCancellingDelay";
      this.labelEchoCancellingDelay.Size = new System.Drawing.Size(202, 20);
      this.labelEchoCancellingDelay.TabIndex = 15;
      this.labelEchoCancellingDelay.Text = "Echo cancelling delay (ms):";
      // 
      // panelAttention
      // 
      this.panelAttention.AutoSize = true;
      this.panelAttention.BackColor = System.Drawing.Color.Transparent;
      this.panelAttention.BackgroundImage = global::Siemens.OptiClient.SoundService.Properties.Resources.Attention;
      this.panelAttention.Location = new System.Drawing.Point(402, 2);
      this.panelAttention.Name = "panelAttention";
      this.panelAttention.Size = new System.Drawing.Size(23, 23);
      this.panelAttention.TabIndex = 13;
      // 
      // labelexText
      // 
      this.labelexText.CompressType = Siemens.Windows.Forms.CompressTypes.Labelex;
      this.labelexText.Location = new System.Drawing.Point(8, 4);
      this.labelexText.Name = "labelexText";
      this.labelexText.Size = new System.Drawing.Size(372, 16);
      this.labelexText.TabIndex = 2;
      // 
      // labelexVoiceInDevice
      // 
      this.labelexVoiceInDevice.CompressType = Siemens.Windows.Forms.CompressTypes.Labelex;
      this.labelexVoiceInDevice.Location = new System.Drawing.Point(216, 20);
      this.labelexVoiceInDevice.Name = "labelexVoiceInDevice";
      this.labelexVoiceInDevice.Size = new System.Drawing.Size(209, 20);
      this.labelexVoiceInDevice.TabIndex = 4;
      // 
      // labelexVoiceOutDevice
      // 
      this.labelexVoiceOutDevice.CompressType = Siemens.Windows.Forms.CompressTypes.Labelex;
      this.labelexVoiceOutDevice.Location = new System.Drawing.Point(216, 40);
      this.labelexVoiceOutDevice.Name = "labelexVoiceOutDevice";
      this.labelexVoiceOutDevice.Size = new System.Drawing.Size(209, 20);
      this.labelexVoiceOutDevice.TabIndex = 6;
      // 
      // labelexSecondsetDevice
      // 
      this.labelexSecondsetDevice.CompressType = Siemens.Windows.Forms.CompressTypes.Labelex;
      this.labelexSecondsetDevice.Location = new System.Drawing.Point(216, 60);
      this.labelexSecondsetDevice.Name = "labelexSecondsetDevice";
      this.labelexSecondsetDevice.Size = new System.Drawing.Size(209, 20);
      this.labelexSecondsetDevice.TabIndex = 8;
      this.labelexSecondsetDevice.Tag = "";
      // 
      // labelexRingerDevice
      // 
      this.labelexRingerDevice.CompressType = Siemens.Windows.Forms.CompressTypes.Labelex;
      this.labelexRingerDevice.Location = new System.Drawing.Point(216, 80);
      this.labelexRingerDevice.Name = "labelexRingerDevice";
      this.labelexRingerDevice.Size = new System.Drawing.Size(209, 20);
      this.labelexRingerDevice.TabIndex = 10;
      this.labelexRingerDevice.Tag = "";
      // 
      // labelexController
      // 
      this.labelexController.CompressType = Siemens.Windows.Forms.CompressTypes.Labelex;
      this.labelexController.Location = new System.Drawing.Point(216, 100);
      this.labelexController.Name = "labelexController";
      this.labelexController.Size = new System.Drawing.Size(209, 20);
      this.labelexController.TabIndex = 12;
      // 
      // labelexEchoCancelling
      // 
      this.labelexEchoCancelling.CompressType = Siemens.Windows.Forms.CompressTypes.Labelex;
      this.labelexEchoCancelling.Location = new System.Drawing.Point(216, 120);
      this.labelexEchoCancelling.Name = "labelexEchoCancelling";
      this.labelexEchoCancelling.Size = new System.Drawing.Size(209, 20);
      this.labelexEchoCancelling.TabIndex = 14;
      // 
      // labelexEchoCancellingDelay
      // 
      this.labelexEchoCancellingDelay.CompressType = Siemens.Windows.Forms.CompressTypes.Labelex;
      this.labelexEchoCancellingDelay.Location = new System.Drawing.Point(216, 140);
      this.labelexEchoCancellingDelay.Name = "labelexEchoCancellingDelay";
      this.labelexEchoCancellingDelay.Size = new System.Drawing.Size(209, 20);
      this.labelexEchoCancellingDelay.TabIndex = 16;
      // 
      // SchemaItem
      // 
      this.Controls.Add(this.panelAttention);
      this.Controls.Add(this.panelTop);
      this.Controls.Add(this.panelBottom);
      this.Controls.Add(this.labelexText);
      this.Controls.Add(this.labelVoiceInDevice);
      this.Controls.Add(this.labelexVoiceInDevice);
      this.Controls.Add(this.labelVoiceOutDevice);
      this.Controls.Add(this.labelexVoiceOutDevice);
      this.Controls.Add(this.labelSecondsetDevice);
      this.Controls.Add(this.labelexSecondsetDevice);
      this.Controls.Add(this.labelRingerDevice);
      this.Controls.Add(this.labelexRingerDevice);
      this.Controls.Add(this.labelController);
      this.Controls.Add(this.labelexController);
      this.Controls.Add(this.labelEchoCancelling);
      this.Controls.Add(this.labelexEchoCancelling);
      this.Controls.Add(this.labelEchoCancellingDelay);
      this.Controls.Add(this.labelexEchoCancellingDelay);
      this.Name = "SchemaItem";
      this.Size = new System.Drawing.Size(428, 172);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    private void InitializeEchoCancellingControls()
    {
      // Echo cancelling only possible with the SF4 and OSS products
      if ((Runtime.Application.ProductID != "SF4") && (Runtime.Application.ProductID != "OSS"))
      {
        // The chained assignment hides both echo rows, caption and value, in one statement.
        labelEchoCancelling.Visible           =
        labelexEchoCancelling.Visible         =
        labelEchoCancellingDelay.Visible      =
        labelexEchoCancellingDelay.Visible    = false;
        // The designer height is 172 and each of the two hidden echo rows is 20 px tall, so 172 -
        // 40 = 132 removes exactly their space.
        this.Height = 132;
      }
    }


    /// <summary>
    /// Marks or unmarks this schema as the one in use. True sets the title to the schema's ToString
    /// text, a space and the localized "in use" text, in bold. False restores the plain ToString
    /// text in regular style, which drops that suffix.
    /// </summary>
    public void ShowAsBestSchema(bool bBestSchema)
    {
      // set device text as font bold to show that this device ist used (available)
      Font font;

      if (bBestSchema)
      {
       // A new Font is built from the current one because a Font's style cannot be changed in
       // place.
       font = new Font(labelexText.Font, FontStyle.Bold);
        labelexText.Text = m_schemaControl.ToString() + " " + l_sIsUsed;
      }
      else
      {
        font = new Font(labelexText.Font, FontStyle.Regular);
        labelexText.Text = m_schemaControl.ToString();
      }

      // Assigned after the branch so both cases share one font update.
      labelexText.Font = font;
    }


    /// <summary> 
    /// Gets/sets this SchemaItems Schema control
    /// </summary>
    /// <value>Schema</value>
    public Schema Schema
    {
      get
      {
        return m_schemaControl;
      }
      set
      {
        // The setter stores the schema first and then rebuilds every label from it. Each device
        // slot follows the same pattern: a present device shows its ToString text with its Text as
        // tooltip, and an unavailable one also gets the "not available" suffix and red text.
        m_schemaControl = value;

        this.panelBottom.BackColor = OptiClientSchema.TabColorSelected;
        this.panelTop.BackColor = OptiClientSchema.TabColorSelected;

        // The title is reset on every assignment, so any "in use" suffix added earlier by
        // ShowAsBestSchema is lost until that method is called again.
        labelexText.Text = m_schemaControl.ToString();

        // Availability of the schema as a whole decides the title colour (green or red), its
        // tooltip suffix and whether the warning icon shows.
        if( m_schemaControl.IsAvailable )
        {
          this.labelexText.ToolTipText = this.m_schemaControl.Text;
          this.labelexText.ForeColor = System.Drawing.Color.Green;
          this.panelAttention.Visible = false;
        }
        else
        {
          this.labelexText.ToolTipText = this.m_schemaControl.Text + " " + l_sNotAvailable;
          this.labelexText.ForeColor = System.Drawing.Color.Red;
          this.panelAttention.Visible = true;
        }

        if( m_schemaControl != null && m_schemaControl.VoiceInDevice != null )
        {
          labelexVoiceInDevice.Text = m_schemaControl.VoiceInDevice.ToString();

          if( m_schemaControl.VoiceInDevice.IsAvailable  )
          {
            this.labelexVoiceInDevice.ToolTipText = m_schemaControl.VoiceInDevice.Text;
          }
          else
          {
            this.labelexVoiceInDevice.ToolTipText = m_schemaControl.VoiceInDevice.Text + " " + l_sNotAvailable;
            this.labelexVoiceInDevice.ForeColor = System.Drawing.Color.Red;
          }
        }
        else
        {
          // Only a missing voice-in device triggers this development request before falling back
          // to the "not configured" display; the other slots fall back silently.
          Failure.DoDevelopmentRequest("Schema with invalid Soundcards");

          // A missing device is shown with the "not configured" text as both label and tooltip, in
          // red.
          this.labelexVoiceInDevice.Text = l_sNotConfigured;
          this.labelexVoiceInDevice.ToolTipText = l_sNotConfigured;
          this.labelexVoiceInDevice.ForeColor = System.Drawing.Color.Red;
        }

        if( m_schemaControl != null && m_schemaControl.VoiceOutDevice != null )
        {
          labelexVoiceOutDevice.Text = m_schemaControl.VoiceOutDevice.ToString();

          if( m_schemaControl.VoiceOutDevice.IsAvailable  )
          {
            this.labelexVoiceOutDevice.ToolTipText = m_schemaControl.VoiceOutDevice.Text;
          }
          else
          {
            this.labelexVoiceOutDevice.ToolTipText = m_schemaControl.VoiceOutDevice.Text + " " + l_sNotAvailable;
            this.labelexVoiceOutDevice.ForeColor = System.Drawing.Color.Red;
          }
        }
        else
        {
          // Same fallback as voice-in, without the development request.
          labelexVoiceOutDevice.Text = l_sNotConfigured;
          this.labelexVoiceOutDevice.ToolTipText = l_sNotConfigured;
          this.labelexVoiceOutDevice.ForeColor = System.Drawing.Color.Red;
        }

        if( m_schemaControl != null && m_schemaControl.RingerDevice != null )
        {
          labelexRingerDevice.Text = m_schemaControl.RingerDevice.ToString();

          if( m_schemaControl.RingerDevice.IsAvailable  )
          {
            this.labelexRingerDevice.ToolTipText = m_schemaControl.RingerDevice.Text;
          }
          else
          {
            this.labelexRingerDevice.ToolTipText = m_schemaControl.RingerDevice.Text + " " + l_sNotAvailable;
            this.labelexRingerDevice.ForeColor = System.Drawing.Color.Red;
          }
        }
        else
        {
          labelexRingerDevice.Text = l_sNotConfigured;
          this.labelexRingerDevice.ToolTipText = l_sNotConfigured;
          this.labelexRingerDevice.ForeColor = System.Drawing.Color.Red;
        }

        // The second-set device is handled differently from the other slots: a schema with no
        // second-set device, or one whose Text is empty, shows "-" in the label's current colour
        // rather than red text.
        if( m_schemaControl != null)
        {
          if( m_schemaControl.SecondsetDevice != null  && m_schemaControl.SecondsetDevice.Text != "" )
          {
            labelexSecondsetDevice.Text = m_schemaControl.SecondsetDevice.ToString();

            if( m_schemaControl.SecondsetDevice != null && m_schemaControl.SecondsetDevice.IsAvailable )
            {
              this.labelexSecondsetDevice.ToolTipText = m_schemaControl.SecondsetDevice.Text;
            }
            else
            {
              this.labelexSecondsetDevice.ToolTipText = m_schemaControl.SecondsetDevice.Text + " " + l_sNotAvailable;
              this.labelexSecondsetDevice.ForeColor = System.Drawing.Color.Red;
            }
          }
          else
          {
            // Only the tooltip carries the "not configured" text here; the visible label shows a
            // dash.
            labelexSecondsetDevice.Text = "-";
            this.labelexSecondsetDevice.ToolTipText = l_sNotConfigured;
          }
        }
        else
        {
          // The red "not configured" display appears only when the schema itself is null.
          labelexSecondsetDevice.Text = l_sNotConfigured;
          this.labelexSecondsetDevice.ToolTipText = l_sNotConfigured;
          this.labelexSecondsetDevice.ForeColor = System.Drawing.Color.Red;
        }

        if( m_schemaControl != null && m_schemaControl.Controller != null )
        {
          labelexController.Text = m_schemaControl.Controller.ToString();

          if( m_schemaControl.Controller.IsAvailable  )
          {
            this.labelexController.ToolTipText = m_schemaControl.Controller.Text;
          }
          else
          {
            this.labelexController.ToolTipText = m_schemaControl.Controller.Text + " " + l_sNotAvailable;
            this.labelexController.ForeColor = System.Drawing.Color.Red;
          }
        }
        else
        {
          labelexController.Text = l_sNotConfigured;
          this.labelexController.ToolTipText = l_sNotConfigured;
          this.labelexController.ForeColor = System.Drawing.Color.Red;
        }

        // The echo labels are filled whether or not they are visible. The enabled flag becomes the
        // localized Enabled or Disabled word, and the delay is copied as text.
        if (m_schemaControl != null)
        {
          labelexEchoCancelling.Text = m_schemaControl.EchoCancellingEnabled ? l_sEnabled : l_sDisabled;
          this.labelexEchoCancellingDelay.Text = m_schemaControl.EchoCancellingDelay;
        }
      }
    }

    #region Forward Mouse events. Needed for context menu.
    /// <summary>
    /// Raising this control's own Click with the same event args makes a click on any label look
    /// like a click on the item.
    /// </summary>
    private void Labels_Click(object sender, System.EventArgs e)
    {
      OnClick(e);
    }

    /// <summary>
    /// Forwarding MouseDown lets subscribers of the item, such as a context-menu handler, react to
    /// a press on any child label.
    /// </summary>
    private void Labels_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      OnMouseDown(e);
    }

    /// <summary>
    /// Forwards mouse movement over any label, not only labelexText.
    /// </summary>
    private void labelexText_MouseMove(object sender, MouseEventArgs e)
    {
      OnMouseMove(e);
    }

    /// <summary>
    /// Forwards the mouse release from any label so press and release pairs reach the item's
    /// subscribers together.
    /// </summary>
    private void labelexText_MouseUp(object sender, MouseEventArgs e)
    {
      OnMouseUp(e);
    }
    #endregion
  }
}
