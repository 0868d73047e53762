/*
 * Shows the plugin's trace settings, a read-only configuration path and an INFO/DEBUG log-level
 * list, and writes changes back to the shared LotusNotesLog4j singleton. If
 * LotusNotesConfiguration reports no installation, the list is disabled. Otherwise the control
 * registers itself with TraceConfigurationInformer, which then drives it through the
 * ITraceConfigUI methods. Each path change (folder dialog, default button, trace-root
 * notifications) first updates the singleton and then calls refreshLotusNotesLoggingControl. That
 * method repaints the control from the singleton and asks TraceConfigurationInformer to refresh
 * every registered view.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using OCDIAG.Data;
using OCDIAG.Utils;
using Ionic.Zip;

namespace OCDIAG.Forms
{
  public partial class LotusNotesLoggingControl : UserControl, ITraceConfigUI
  {
    #region  data...attributes
    private IConfiguration _config;
    private LotusNotesLog4j _lnLog4j;
    /// <summary>
    /// Holds only the last value passed to traceOnOff; isTraceOn reads it back.
    /// </summary>
    private bool bTraceOn = false;
    #endregion

    #region Construction and Finalization
    public LotusNotesLoggingControl()
    {
      InitializeComponent();
      _lnLog4j = Data.LotusNotesLog4j.getInstance();
      _config = ConfigurationFactory.getConfiguration();
      if (!OCDIAG.Data.LotusNotesConfiguration.getInstance().isInstalled())
      {
        LNComboBoxLogLevel.Enabled = false;
      }
      else
      {
        OCDIAG.Data.TraceConfigurationInformer.getInstance().add(this);
      }
    }
    #endregion

    #region  interface for UI
    private void LNButtonSetConfigPath_Click(object sender, EventArgs e)
    {
      string oldConfigPath = _lnLog4j.getConfigurationPath();
      SetFolderDialog dlg = new SetFolderDialog();
      bool bOK = dlg.show(oldConfigPath, "Select the folder with the logging configuration \ndata for OpenScape Lotus Notes Plugin...", false);
      if (bOK)
      {
        System.Console.WriteLine(" " + dlg.getSelectedFolder());
        string newConfigPath = dlg.getSelectedFolder();
        // The singleton is updated before the refresh because refreshLotusNotesLoggingControl
        // reads the path back from it.
        _lnLog4j.setConfigurationPath(newConfigPath);
        refreshLotusNotesLoggingControl(_lnLog4j, true);
        _config.Common.NotesTraceConfigurationRoot = newConfigPath;
      }
    }

    private void LNComboBoxLogLevel_SelectedIndexChanged(object sender, EventArgs e)
    {
      ComboBox comboBox = (ComboBox)sender;
      // Items are strings, so the cast is safe; with no selection it yields null, and null is
      // passed on to setLoggingLevel.
      String sSelectedLogLevel = (String)comboBox.SelectedItem;
      LotusNotesLog4j lnLog4j = LotusNotesLog4j.getInstance();
      lnLog4j.setLoggingLevel(sSelectedLogLevel);
    }
    #endregion

    /// <summary>
    /// refills the Control according to the config-file:
    /// - show the configPath
    /// - show the DebugLevel
    /// - recognize changes in the configurationfile
    /// </summary>
    /// <returns> false : if the Lotus Notes folder can not be found</returns>
    public bool refreshLotusNotesLoggingControl(LotusNotesLog4j lnLog4j, bool showWarning)
    {
      // Stays false when lnLog4j is null or its file path check fails.
      bool sts = false;

      if (lnLog4j == null)
      {
        LNComboBoxLogLevel.Enabled = false;
        // This early return also skips the TraceConfigurationInformer refresh at the end.
        return sts;
      }

      if (lnLog4j.checkFilePath())
      {
        string configPath = lnLog4j.getConfigurationPath();
        LNTextBoxLogConfPath.Text = configPath;
        System.Console.WriteLine("LNTextBoxLogConfPath = " + configPath);
        LNComboBoxLogLevel.Enabled = true;
        string logLevel = lnLog4j.getLoggingLevel();
        // Assigning SelectedItem raises SelectedIndexChanged when the index changes, so the level
        // read here is written back through LNComboBoxLogLevel_SelectedIndexChanged.
        LNComboBoxLogLevel.SelectedItem = logLevel;
        System.Console.WriteLine("LNComboBoxLogLevel = " + logLevel);
        string tracepath = lnLog4j.getLoggingPath();
        SetFilePaths setFilePaths = new SetFilePaths(_config.Common);
        string defTracepath = setFilePaths.getNotesTracePath();
        defTracepath = LotusNotesLog4j.normalizePath(defTracepath);

        LNTextBoxLogConfPath.Text = configPath;
        bool validPath = lnLog4j.checkFilePath();
        if (!validPath)
        {
          LNLabelLogConf.BackColor = Color.Red; //invalid path
        }
        System.Console.WriteLine("LNTextBoxLogPath = " + tracepath);

        sts = true;
      }
      else
      {
        LNTextBoxLogConfPath.Text = lnLog4j.getConfigurationPath();
        LNLabelLogConf.BackColor = Color.Red;
        LNComboBoxLogLevel.Enabled = false;
        sts = false;
      }
      // Runs after both branches, so views registered with TraceConfigurationInformer repaint
      // after every non-null refresh.
      OCDIAG.Data.TraceConfigurationInformer.getInstance().refreshContent();
      return sts;
    }

    public void refreshContent()
    {
    }

    #region < writing >
    private void traceOn()
    {
    }
    private void traceOff()
    {
    }
    public void setDefaultTraceSettings()
    {
    }
    public void adjustTraceSettings()
    {
    }
    #endregion

    #region ITraceConfigUI Members
    public void traceOnOff(bool on)
    {
      bTraceOn = on;
      if (on)
      {
        traceOn();
      }
      else
      {
        traceOff();
      }
    }
    public bool isTraceOn()
    {
      return bTraceOn;
    }

    public void traceRootChanged() 
    {
      try
      {
        // Only creates the trace folder and refreshes when the current configuration path passes
        // checkFilePath.
        if (_lnLog4j.checkFilePath())
        {
          SetFilePaths setFilePaths = new SetFilePaths(_config.Common);
          string path = setFilePaths.getTracePath(OCDIAG.Data.Defaults.APLICATION.NOTES);
          // CreateDirectory also creates missing parent folders and does nothing if the folder
          // already exists.
          System.IO.Directory.CreateDirectory(path);
          this.refreshLotusNotesLoggingControl(_lnLog4j, false);
        }
      }
      catch (Exception)
      {
      }
    }
    #endregion //ITraceConfigUI

    #region < Monitoring >
    /// <summary>
    /// the handler of the monitor button creates a new TraceMonitor window
    /// </summary>
    void LNButtonTraceMonitor_Click(object sender, EventArgs e)
    {
      TraceMonitor tm = new TraceMonitor();
      tm.Activate();
      tm.Show(this);
    }
    /// <summary>
    /// handler the set default Path Button
    /// </summary>
    void LNButtonSetDefaultConfigPath_Click(object sender, EventArgs e)
    {
      //by clicking button
      LotusNotesLog4j lnLog4j = OCDIAG.Data.LotusNotesLog4j.getInstance();
      // Plain concatenation with no separator, so the data path must end in a backslash:
      // "C:\Data\" becomes "C:\Data\SEN\resources".
      string configurationPath = OCDIAG.Data.LotusNotesConfiguration.getInstance().getNotesDataPath() + "SEN\\resources";
      lnLog4j.setConfigurationPath(configurationPath);
      // Here the stored root is updated before the refresh, the reverse of the order in the
      // folder-dialog handler.
      _config.Common.NotesTraceConfigurationRoot = configurationPath;
      refreshLotusNotesLoggingControl(lnLog4j, true);
    }
    public void traceRootChanged(string path) 
    {
      var lnLog4j = LotusNotesLog4j.getInstance();
      // Changes the logging output path, not the configuration path, then repaints without a
      // warning.
      lnLog4j.setLoggingPath(path);
      this.refreshLotusNotesLoggingControl(lnLog4j, false);
    }

    public string getLogFilePath()
    {
      var lnLog4j = LotusNotesLog4j.getInstance();
      string path = lnLog4j.getLoggingPath();
      return path;
    }
    #endregion
  }
}
