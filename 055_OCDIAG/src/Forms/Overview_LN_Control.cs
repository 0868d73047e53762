/*
 * Fills a read-only summary of the plugin installation. Each call first resets all six fields to
 * their labels and placeholder text, so values from an earlier call never linger. Real values from
 * LotusNotesRegistry and LotusNotesConfiguration are filled in only when an installation is found.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OCDIAG.Data;

namespace OCDIAG.Forms
{
  public partial class Overview_LN_Control : UserControl, IOverviewCtrl
  {
    #region Construction and Finalization
    public Overview_LN_Control()
    {
      InitializeComponent();
    }
    #endregion

    #region IOverviewCtrl Members
    public void showOverview()
    {
      LotusNotesRegistry lnReg = LotusNotesRegistry.getInstance();
      LotusNotesConfiguration lnConf = LotusNotesConfiguration.getInstance();

      LNOverviewInstall.setLabel("Installation: ");
      LNOverviewInstall.setText("not found");

      LNOverviewInstallPath.setLabel("Installation path: ");
      LNOverviewInstallPath.setText(" ");

      LNOverviewDataPath.setLabel("Data path: ");
      LNOverviewDataPath.setText(" ");

      LNOverviewMultiUser.setLabel("MultiUser: ");
      LNOverviewMultiUser.setText(" ");

      LNOverviewVersion.setLabel("Version: ");
      LNOverviewVersion.setText(" ");

      LNOverviewPluginVersion.setLabel("Plugin Version: ");
      LNOverviewPluginVersion.setText(" ");

      // Only this branch replaces the placeholders; the registry values for program folder,
      // version and multi-user come from LotusNotesRegistry.
      if (lnConf.isInstalled())
      {
        LNOverviewInstall.setText("found");

        LNOverviewInstallPath.setText(lnReg.get(LotusNotesRegistry.PARAM_PROGDIR));
        LNOverviewVersion.setText(Data.LotusNotesRegistry.getInstance().get(LotusNotesRegistry.PARAM_NOTESVERSION));
        LNOverviewMultiUser.setText(Data.LotusNotesRegistry.getInstance().get(LotusNotesRegistry.PARAM_MULTIUSER));
        LNOverviewDataPath.setText(OCDIAG.Data.LotusNotesConfiguration.getInstance().getNotesDataPath());
        LNOverviewPluginVersion.setText(lnConf.getPluginVersion());
      }
      else
      {
        // Without an installation, the "not found" text from above is painted red and the other
        // fields stay blank.
        LNOverviewInstall.setTextColor(Color.Red);
      }
    }
    #endregion
  }
}
