/*
 * Shows installation details read from a fixed registry key under the current user's hive. Each
 * showOverview call reads the values again through RegistryUtils and writes them into labelled
 * text fields. The language code is extended with a readable name when one is present.
 */
using System;
using System.Windows.Forms;
using OCDIAG.Data;
using OCDIAG.Utils;
using Siemens.Diagnostics.Logging;

namespace OCDIAG.Forms
{
  public partial class Overview_ODC_Control : UserControl, IOverviewCtrl
  {
    #region < internal >
    private const string rootKey = "SOFTWARE\\Siemens\\OpenScape";
    private static ILogger log = LoggerFactory.GetCurrentClassLogger();
    #endregion

    #region Construction and Finalization
    public Overview_ODC_Control()
    {
      InitializeComponent();
    }
    #endregion

    #region  ...implementation of interface
    public void showOverview()
    {
      // "CurrentUser" selects the hive that RegistryUtils reads from.
      RegistryUtils regUtils = new RegistryUtils("CurrentUser");

      InfoVersion_ctrl.setLabel("InfoVersion: ");
      InfoVersion_ctrl.setText(regUtils.Read(rootKey, "InfoVersion"));

      InstallTime_ctrl.setLabel("InstallTime: ");
      InstallTime_ctrl.setText(regUtils.Read(rootKey, "InstallTime"));

      InfoEdition_ctrl.setLabel("InfoEdition: ");
      InfoEdition_ctrl.setText(regUtils.Read(rootKey, "InfoEdition"));

      string lang = regUtils.Read(rootKey, "ProductLanguage");
      // Null or empty codes are shown as they are; otherwise a code such as "1033" becomes "1033 :
      // " followed by the name LanguageUtils returns.
      if (!(String.IsNullOrEmpty(lang)))
      {
        lang = lang + " : " + LanguageUtils.getLanguageByID(lang);
      }
      ProductLanguage_ctrl.setLabel("ProductLanguage: ");
      ProductLanguage_ctrl.setText(lang);

      // Only the label is set; the SharedService field gets no value here.
      sharedService_ctrl.setLabel("SharedService: ");
    }
    #endregion

    private void sharedService_Ctrl_Load(object sender, EventArgs e)
    {

    }
  }
}
