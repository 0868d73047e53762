/*
 * Shows a bandwidth options page that loads a Bandwidth parameter object into combo boxes for
 * upload and download rate, audio codec priorities, packet length, jitter buffer and video codec
 * priorities. The constructor fills the lists and preselects the stored values. ValidateChanges
 * reports missing selections and rates above the limit. ApplyChanges writes the choices back into
 * the same Bandwidth instance, capping rates and clearing codec priorities that repeat a higher
 * one.
 */
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.SIPFunctional.Params;
using Siemens.Runtime;
using Siemens.Windows.Forms;
using Siemens.Windows.Forms.Items;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Label = Siemens.OptiClient.Forms.Label;
using Combobox = Siemens.OptiClient.Forms.Combobox;
using Frame = Siemens.OptiClient.Forms.Frame;
using Convert = Siemens.Runtime.Convert;

namespace Siemens.OptiClient.SIPFunctional.Options
{
  public class BandwidthOptionControl : OptionControl
  {
    /// <summary>
    /// Upper limit for typed upload and download values; ValidateChanges also uses it plus one as
    /// the parse fallback.
    /// </summary>
    private const int MaxBandwidthValue = 6000000;
    /// <summary>
    /// Set from the registry in the constructor; decides whether H264 is offered in both video
    /// lists.
    /// </summary>
    private bool bSs2Available;
    private Frame frameAudio;
    private Combobox comboboxAudioFirst;
    private Label labelAudioPaketLength;
    private Label labelAudioSecond;
    private Label labelAudioFirst;
    private Combobox comboboxAudioSecond;
    private Combobox comboboxAudioPaketLength;
    private Frame frameBandwidth;
    private Combobox comboboxBandwidthUpload;
    private Label labelBandwidthUpload;
    private Combobox comboboxBandwidthDownload;
    private Label labelBandwidthDownload;
    private Frame frameVideo;
    private Combobox comboboxVideoSecond;
    private Combobox comboboxVideoFirst;
    private Label labelVideoSecond;
    private Label labelVideoFirst;
    private Combobox comboboxJitter;
    private Label labelJitter;
    private Combobox comboboxAudioThird;
    private Label labelAudioThird;
    private readonly string l_sMsgboxCodecPrio1Required = Siemens.Runtime.Lng.GetString("BandwidthOptionControl", "msgboxCodecPrio1Required", "Bitte wählen Sie einen Codec für die Priorität 1 aus.");
    private readonly string l_sMsgboxCodecPrio2Required = Siemens.Runtime.Lng.GetString("BandwidthOptionControl", "msgboxCodecPrio2Required", "Bitte wählen Sie einen Codec für die Priorität 2 aus.");
    private readonly string l_sMsgboxCodecPrio3Required = Siemens.Runtime.Lng.GetString("BandwidthOptionControl", "msgboxCodecPrio3Required", "Bitte wählen Sie einen Codec für die Priorität 3 aus.");
    private readonly string l_sMsgboxPaketlengthRequired = Siemens.Runtime.Lng.GetString("BandwidthOptionControl", "msgboxPaketLengthRequired", "Bitte wählen Sie die Paketlänge aus.");
    private readonly string l_sMsgboxUploadBandwidthExceeded = Siemens.Runtime.Lng.GetString("BandwidthOptionControl", "msgboxUploadBandwidthExceeded", "The upload bandwidth exceeds the maximum bandwidth allowed.");
    private readonly string l_sMsgboxDownloadBandwidthExceeded = Siemens.Runtime.Lng.GetString("BandwidthOptionControl", "msgboxDownloadBandwidthExceeded", "The download bandwidth exceeds the maximum bandwidth allowed.");
    private readonly string ProfileBandwidthFilename = string.Concat(System.Windows.Forms.Application.StartupPath, @"\ProfileBandWidth.xml");
    private bool m_bRuntime;
    /// <summary>
    /// The Bandwidth object shared by all methods: read in the constructor and written in place by
    /// ApplyChanges.
    /// </summary>
    private Bandwidth m_param;
    private IContainer components;

    public BandwidthOptionControl(Bandwidth param, bool bRuntime)
    {
      // Must run first, because every following line uses controls created there.
      this.InitializeComponent();
      // With VDI the video frame is hidden and the outer frame shrinks from 364 to 280 px, just
      // below the audio frame's bottom edge (108 + 164 = 272).
      if (OptiClient.Runtime.Application.IsVDISupported)
      {
        this.frameVideo.Visible = false;
        this.frameBandwidth.Height = 280;
      }
      this.m_param = param;
      this.m_bRuntime = bRuntime;
      // A missing value defaults to 1, so H264 stays enabled unless the registry sets another
      // value.
      bSs2Available = Siemens.Runtime.Registry.ReadInt32(Siemens.Runtime.Registry.RegistryRoots.LocalMachine, @"SOFTWARE\Siemens\OpenScape", "H264Enabled", 1, false) == 1;

      // Presets in kBit/s; both boxes use DropDown style, so the user may also type other values.
      comboboxBandwidthDownload.Items.Add("350");
      comboboxBandwidthDownload.Items.Add("512");
      comboboxBandwidthDownload.Items.Add("768");
      comboboxBandwidthDownload.Items.Add("1024");
      comboboxBandwidthDownload.Items.Add("2048");
      comboboxBandwidthDownload.Items.Add("3072");
      comboboxBandwidthDownload.Items.Add("5120");

      comboboxBandwidthUpload.Items.Add("350");
      comboboxBandwidthUpload.Items.Add("512");
      comboboxBandwidthUpload.Items.Add("768");
      comboboxBandwidthUpload.Items.Add("1024");
      comboboxBandwidthUpload.Items.Add("2048");
      comboboxBandwidthUpload.Items.Add("3072");
      comboboxBandwidthUpload.Items.Add("5120");

      // Setting Text instead of SelectedIndex lets a stored rate that is not a preset, such as
      // 4000, still show.
      comboboxBandwidthDownload.Text = m_param.Download.ToString();
      comboboxBandwidthUpload.Text = m_param.Upload.ToString();
      // Priority 1 skips None so it always names a real codec, while priorities 2 and 3 include
      // None. Count - 1 selects the item just added. A stored value matching no item leaves the
      // box unselected, which ValidateChanges then reports.
      foreach (CodecsAudio.CodecTypes oType in Enum.GetValues(typeof(CodecsAudio.CodecTypes)))
      {
        if (oType != CodecsAudio.CodecTypes.None)
        {
          comboboxAudioFirst.Items.Add(new IntItem((int)oType, oType.ToString()));
          if (m_param.Audio.Codecs.First == oType)
            comboboxAudioFirst.SelectedIndex = comboboxAudioFirst.Items.Count - 1;
        }
        comboboxAudioSecond.Items.Add(new IntItem((int)oType, oType.ToString()));
        if (m_param.Audio.Codecs.Second == oType)
          comboboxAudioSecond.SelectedIndex = comboboxAudioSecond.Items.Count - 1;

        comboboxAudioThird.Items.Add(new IntItem((int)oType, oType.ToString()));
        if (m_param.Audio.Codecs.Third == oType)
          comboboxAudioThird.SelectedIndex = comboboxAudioThird.Items.Count - 1;
      }

      // Indexes 0, 1 and 2 map to 0 (Auto), 10 and 20 ms; ApplyChanges relies on the same mapping.
      // Any stored length other than 10 or 20 shows as Auto.
      comboboxAudioPaketLength.Items.Add(new IntItem(0, "Auto"));
      comboboxAudioPaketLength.Items.Add(new IntItem(10, "10"));
      comboboxAudioPaketLength.Items.Add(new IntItem(20, "20"));
      switch (m_param.Audio.Codecs.PacketLength)
      {
        case 10:
          comboboxAudioPaketLength.SelectedIndex = 1;
          break;
        case 20:
          comboboxAudioPaketLength.SelectedIndex = 2;
          break;
        default:
          comboboxAudioPaketLength.SelectedIndex = 0;
          break;
      }

      // Counter runs from 2 to 19, giving 20 to 190 ms in steps of 10. A stored value such as 65
      // or 200 selects nothing.
      for (int Counter = 2; Counter < 20; Counter++)
      {
        comboboxJitter.Items.Add((Counter * 10).ToString());
        if (Counter * 10 == m_param.Audio.Codecs.JitterBuffer)
          comboboxJitter.SelectedIndex = comboboxJitter.Items.Count - 1;
      }

      // None goes only into the second video list, and H264 is added to both lists only when
      // enabled in the registry.
      foreach (CodecsVideo.CodecTypes oType in Enum.GetValues(typeof(CodecsVideo.CodecTypes)))
      {
        switch (oType)
        {
          case CodecsVideo.CodecTypes.None:
            comboboxVideoSecond.Items.Add(new IntItem((int)oType, oType.ToString()));
            break;

          case CodecsVideo.CodecTypes.H264:
            if (bSs2Available)
            {
              comboboxVideoFirst.Items.Add(new IntItem((int)oType, oType.ToString()));
              comboboxVideoSecond.Items.Add(new IntItem((int)oType, oType.ToString()));
            }
            break;

          default:
            comboboxVideoFirst.Items.Add(new IntItem((int)oType, oType.ToString()));
            comboboxVideoSecond.Items.Add(new IntItem((int)oType, oType.ToString()));
            break;
        }

        if (m_param.Video.Codecs.First == oType)
          comboboxVideoFirst.SelectedIndex = comboboxVideoFirst.Items.Count - 1;
        if (m_param.Video.Codecs.Second == oType)
          comboboxVideoSecond.SelectedIndex = comboboxVideoSecond.Items.Count - 1;
      }
    }

    /// <summary>
    /// Disposes the designer container only on explicit disposal, then lets the base class release
    /// the rest.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (this.components != null)
          this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Nests the audio and video frames inside the bandwidth frame, with layout suspended until
    /// every control is added.
    /// </summary>
    private void InitializeComponent()
    {
      this.frameAudio = new Frame();
      this.comboboxJitter = new Combobox();
      this.labelJitter = new Label();
      this.comboboxAudioPaketLength = new Combobox();
      this.comboboxAudioThird = new Combobox();
      this.comboboxAudioSecond = new Combobox();
      this.comboboxAudioFirst = new Combobox();
      this.labelAudioThird = new Label();
      this.labelAudioPaketLength = new Label();
      this.labelAudioSecond = new Label();
      this.labelAudioFirst = new Label();
      this.frameBandwidth = new Frame();
      this.frameVideo = new Frame();
      this.comboboxVideoSecond = new Combobox();
      this.comboboxVideoFirst = new Combobox();
      this.labelVideoSecond = new Label();
      this.labelVideoFirst = new Label();
      this.comboboxBandwidthUpload = new Combobox();
      this.labelBandwidthUpload = new Label();
      this.comboboxBandwidthDownload = new Combobox();
      this.labelBandwidthDownload = new Label();
      this.frameAudio.SuspendLayout();
      this.frameBandwidth.SuspendLayout();
      this.frameVideo.SuspendLayout();
      this.SuspendLayout();
      this.frameAudio.Controls.Add((Control)this.comboboxJitter);
      this.frameAudio.Controls.Add((Control)this.labelJitter);
      this.frameAudio.Controls.Add((Control)this.comboboxAudioPaketLength);
      this.frameAudio.Controls.Add((Control)this.comboboxAudioThird);
      this.frameAudio.Controls.Add((Control)this.comboboxAudioSecond);
      this.frameAudio.Controls.Add((Control)this.comboboxAudioFirst);
      this.frameAudio.Controls.Add((Control)this.labelAudioThird);
      this.frameAudio.Controls.Add((Control)this.labelAudioPaketLength);
      this.frameAudio.Controls.Add((Control)this.labelAudioSecond);
      this.frameAudio.Controls.Add((Control)this.labelAudioFirst);
      this.frameAudio.Location = new Point(8, 108);
      this.frameAudio.Name = "frameAudio";
      this.frameAudio.Size = new Size(408, 164);
      this.frameAudio.TabIndex = 5;
      this.frameAudio.TabStop = false;
      this.frameAudio.Text = "Audio-Codecs";
      this.comboboxJitter.Location = new Point(280, 132);
      this.comboboxJitter.Name = "comboboxJitter";
      this.comboboxJitter.Size = new Size(120, 21);
      this.comboboxJitter.TabIndex = 4;
      this.labelJitter.Location = new Point(8, 132);
      this.labelJitter.Name = "labelJitter";
      this.labelJitter.Size = new Size(265, 20);
      this.labelJitter.TabIndex = 9;
      this.labelJitter.Text = "Jitter-Buffer (ms):";
      this.comboboxAudioPaketLength.Location = new Point(280, 104);
      this.comboboxAudioPaketLength.Name = "comboboxAudioPaketLength";
      this.comboboxAudioPaketLength.Size = new Size(120, 21);
      this.comboboxAudioPaketLength.TabIndex = 3;
      this.comboboxAudioThird.Location = new Point(280, 76);
      this.comboboxAudioThird.Name = "comboboxAudioThird";
      this.comboboxAudioThird.Size = new Size(120, 21);
      this.comboboxAudioThird.TabIndex = 2;
      this.comboboxAudioSecond.Location = new Point(280, 48);
      this.comboboxAudioSecond.Name = "comboboxAudioSecond";
      this.comboboxAudioSecond.Size = new Size(120, 21);
      this.comboboxAudioSecond.TabIndex = 1;
      this.comboboxAudioFirst.Location = new Point(280, 20);
      this.comboboxAudioFirst.Name = "comboboxAudioFirst";
      this.comboboxAudioFirst.Size = new Size(120, 21);
      this.comboboxAudioFirst.TabIndex = 0;
      this.labelAudioThird.Location = new Point(8, 76);
      this.labelAudioThird.Name = "labelAudioThird";
      this.labelAudioThird.Size = new Size(265, 20);
      this.labelAudioThird.TabIndex = 7;
      this.labelAudioThird.Text = "Priorität 3:";
      this.labelAudioPaketLength.Location = new Point(8, 104);
      this.labelAudioPaketLength.Name = "labelAudioPaketLength";
      this.labelAudioPaketLength.Size = new Size(265, 20);
      this.labelAudioPaketLength.TabIndex = 8;
      this.labelAudioPaketLength.Text = "Paketlänge (ms):";
      this.labelAudioSecond.Location = new Point(8, 48);
      this.labelAudioSecond.Name = "labelAudioSecond";
      this.labelAudioSecond.Size = new Size(265, 20);
      this.labelAudioSecond.TabIndex = 6;
      this.labelAudioSecond.Text = "Priorität 2:";
      this.labelAudioFirst.Location = new Point(8, 20);
      this.labelAudioFirst.Name = "labelAudioFirst";
      this.labelAudioFirst.Size = new Size(265, 20);
      this.labelAudioFirst.TabIndex = 5;
      this.labelAudioFirst.Text = "Priorität 1:";
      this.frameBandwidth.Controls.Add((Control)this.frameVideo);
      this.frameBandwidth.Controls.Add((Control)this.comboboxBandwidthUpload);
      this.frameBandwidth.Controls.Add((Control)this.frameAudio);
      this.frameBandwidth.Controls.Add((Control)this.labelBandwidthUpload);
      this.frameBandwidth.Controls.Add((Control)this.comboboxBandwidthDownload);
      this.frameBandwidth.Controls.Add((Control)this.labelBandwidthDownload);
      this.frameBandwidth.Location = new Point(8, 8);
      this.frameBandwidth.Name = "frameBandwidth";
      this.frameBandwidth.Size = new Size(424, 364);
      this.frameBandwidth.TabIndex = 0;
      this.frameBandwidth.TabStop = false;
      this.frameBandwidth.Text = "Netzwerkanbindung";
      this.frameVideo.Controls.Add((Control)this.comboboxVideoSecond);
      this.frameVideo.Controls.Add((Control)this.comboboxVideoFirst);
      this.frameVideo.Controls.Add((Control)this.labelVideoSecond);
      this.frameVideo.Controls.Add((Control)this.labelVideoFirst);
      this.frameVideo.Location = new Point(8, 276);
      this.frameVideo.Name = "frameVideo";
      this.frameVideo.Size = new Size(408, 80);
      this.frameVideo.TabIndex = 6;
      this.frameVideo.TabStop = false;
      this.frameVideo.Text = "Video-Codecs";
      this.comboboxVideoSecond.Location = new Point(280, 48);
      this.comboboxVideoSecond.Name = "comboboxVideoSecond";
      this.comboboxVideoSecond.Size = new Size(120, 21);
      this.comboboxVideoSecond.TabIndex = 1;
      this.comboboxVideoFirst.Location = new Point(280, 20);
      this.comboboxVideoFirst.Name = "comboboxVideoFirst";
      this.comboboxVideoFirst.Size = new Size(120, 21);
      this.comboboxVideoFirst.TabIndex = 0;
      this.labelVideoSecond.Location = new Point(8, 48);
      this.labelVideoSecond.Name = "labelVideoSecond";
      this.labelVideoSecond.Size = new Size(265, 20);
      this.labelVideoSecond.TabIndex = 3;
      this.labelVideoSecond.Text = "Priorität 2:";
      this.labelVideoFirst.Location = new Point(8, 20);
      this.labelVideoFirst.Name = "labelVideoFirst";
      this.labelVideoFirst.Size = new Size(265, 20);
      this.labelVideoFirst.TabIndex = 2;
      this.labelVideoFirst.Text = "Priorität 1:";
      this.comboboxBandwidthUpload.DropDownStyle = ComboBoxStyle.DropDown;
      this.comboboxBandwidthUpload.Location = new Point(296, 49);
      this.comboboxBandwidthUpload.Name = "comboboxBandwidthUpload";
      this.comboboxBandwidthUpload.Size = new Size(120, 21);
      this.comboboxBandwidthUpload.TabIndex = 1;
      this.labelBandwidthUpload.Location = new Point(8, 48);
      this.labelBandwidthUpload.Name = "labelBandwidthUpload";
      this.labelBandwidthUpload.Size = new Size(256, 20);
      this.labelBandwidthUpload.TabIndex = 4;
      this.labelBandwidthUpload.Text = "Upload (kBit/s):";
      this.comboboxBandwidthDownload.DropDownStyle = ComboBoxStyle.DropDown;
      this.comboboxBandwidthDownload.Location = new Point(296, 21);
      this.comboboxBandwidthDownload.Name = "comboboxBandwidthDownload";
      this.comboboxBandwidthDownload.Size = new Size(120, 21);
      this.comboboxBandwidthDownload.TabIndex = 0;
      this.labelBandwidthDownload.Location = new Point(8, 20);
      this.labelBandwidthDownload.Name = "labelBandwidthDownload";
      this.labelBandwidthDownload.Size = new Size(256, 20);
      this.labelBandwidthDownload.TabIndex = 3;
      this.labelBandwidthDownload.Text = "Download (kBit/s):";
      this.Controls.Add((Control)this.frameBandwidth);
      this.HelpContextId = 38290;
      this.Name = "BandwidthOptionControl";
      this.Size = new Size(440, 380);
      this.Text = "Bandbreite";
      this.Controls.SetChildIndex((Control)this.labelWarning, 0);
      this.Controls.SetChildIndex((Control)this.labelAttention, 0);
      this.Controls.SetChildIndex((Control)this.frameBandwidth, 0);
      this.frameAudio.ResumeLayout(false);
      this.frameBandwidth.ResumeLayout(false);
      this.frameVideo.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// Collects every problem instead of stopping at the first one; the video checks reuse the
    /// audio priority messages.
    /// </summary>
    public override void ValidateChanges(ValidateInformation validateInformation)
    {
      if (comboboxAudioFirst.SelectedIndex < 0)
        validateInformation.AddErrorMessage(l_sMsgboxCodecPrio1Required);
      if (comboboxAudioSecond.SelectedIndex < 0)
        validateInformation.AddErrorMessage(l_sMsgboxCodecPrio2Required);
      if (comboboxAudioThird.SelectedIndex < 0)
        validateInformation.AddErrorMessage(l_sMsgboxCodecPrio3Required);
      if (comboboxAudioPaketLength.SelectedIndex < 0)
        validateInformation.AddErrorMessage(l_sMsgboxPaketlengthRequired);

      if (comboboxVideoFirst.SelectedIndex < 0)
        validateInformation.AddErrorMessage(l_sMsgboxCodecPrio1Required);
      if (comboboxVideoSecond.SelectedIndex < 0)
        validateInformation.AddErrorMessage(l_sMsgboxCodecPrio2Required);

      // The fallback of MaxBandwidthValue + 1 makes unparsable text such as "abc" count as over
      // the limit (6000001 > 6000000), so it is reported.
      if (Convert.ToInt(comboboxBandwidthUpload.Text, MaxBandwidthValue + 1) > MaxBandwidthValue)
        validateInformation.AddErrorMessage(l_sMsgboxUploadBandwidthExceeded);

      if (Convert.ToInt(comboboxBandwidthDownload.Text, MaxBandwidthValue + 1) > MaxBandwidthValue)
        validateInformation.AddErrorMessage(l_sMsgboxDownloadBandwidthExceeded);

      // The base class runs its own checks after this page's checks.
      base.ValidateChanges(validateInformation);
    }

    /// <summary>
    /// Expects ValidateChanges to have run first, although each codec step below still skips a box
    /// with nothing selected.
    /// </summary>
    public override void ApplyChanges()
    {
      // Unparsable text falls back to 1024 for download and 128 for upload. A value over the
      // limit, for example 7000000, becomes 5120, the largest preset.
      int iDownload = Convert.ToInt(this.comboboxBandwidthDownload.Text, 1024);
      if (iDownload > MaxBandwidthValue) iDownload = 5120;

      int iUpload = Convert.ToInt(this.comboboxBandwidthUpload.Text, 128);
      if (iUpload > MaxBandwidthValue) iUpload = 5120;

      m_param.DownloadBandwidthValueUpgraded = true;
      m_param.Download = iDownload;

      m_param.UploadBandwidthValueUpgraded = true;
      m_param.Upload = iUpload;
      // Priorities are written in order, so each duplicate check compares against values already
      // stored for higher priorities.
      if (this.comboboxAudioFirst.SelectedIndex > -1)
      {
        IntItem intitm = (IntItem)this.comboboxAudioFirst.SelectedItem;
        m_param.Audio.Codecs.First = (CodecsAudio.CodecTypes)intitm.Value;
      }
      if (this.comboboxAudioSecond.SelectedIndex > -1)
      {
        IntItem intitm = (IntItem)this.comboboxAudioSecond.SelectedItem;
        m_param.Audio.Codecs.Second = (CodecsAudio.CodecTypes)intitm.Value;
        // For example, G711 chosen for both priority 1 and 2 leaves priority 2 as None.
        if(m_param.Audio.Codecs.First == m_param.Audio.Codecs.Second)
        {
          m_param.Audio.Codecs.Second = CodecsAudio.CodecTypes.None;
        }
      }
      if (this.comboboxAudioThird.SelectedIndex > -1)
      {
        IntItem intitm = (IntItem)this.comboboxAudioThird.SelectedItem;
        m_param.Audio.Codecs.Third = (CodecsAudio.CodecTypes)intitm.Value;
        // Priority 3 is cleared if it repeats either priority 1 or the already adjusted priority
        // 2.
        if (m_param.Audio.Codecs.First == m_param.Audio.Codecs.Third ||m_param.Audio.Codecs.Second == m_param.Audio.Codecs.Third)
        {
          m_param.Audio.Codecs.Third = CodecsAudio.CodecTypes.None;
        }
      }
      // Reverses the constructor's index mapping; no selection (-1) falls to the default and
      // stores 0 (Auto).
      switch (comboboxAudioPaketLength.SelectedIndex)
      {
        case 1:
          m_param.Audio.Codecs.PacketLength = 10;
          break;

        case 2:
          m_param.Audio.Codecs.PacketLength = 20;
          break;

        default:
          m_param.Audio.Codecs.PacketLength = 0;
          break;
      }

      // Reads the box's text rather than its index, with 60 as the fallback when the text does not
      // parse.
      m_param.Audio.Codecs.JitterBuffer = Convert.ToInt(comboboxJitter.Text, 60);

      // Video follows the audio pattern, but with only two priorities; priority 2 becomes None
      // when it repeats priority 1.
      if (this.comboboxVideoFirst.SelectedIndex > -1)
      {
        IntItem intitm = (IntItem)this.comboboxVideoFirst.SelectedItem;
        m_param.Video.Codecs.First = (CodecsVideo.CodecTypes)intitm.Value;
      }
      if (this.comboboxVideoSecond.SelectedIndex > -1)
      {
        IntItem intitm = (IntItem)this.comboboxVideoSecond.SelectedItem;
        m_param.Video.Codecs.Second = (CodecsVideo.CodecTypes)intitm.Value;
        if (m_param.Video.Codecs.First == m_param.Video.Codecs.Second)
        {
          m_param.Video.Codecs.Second = CodecsVideo.CodecTypes.None;
        }
      }
    }

  }
}
