namespace Siemens.OptiClient.WorkgroupUtils
{
    /// <summary>
    /// The help topics of the dialogs of this library.
    /// </summary>
    public enum HelpContextIDs
    {
        ConferenceCreateDlg,
        ConferenceEditDlg
    }
}
