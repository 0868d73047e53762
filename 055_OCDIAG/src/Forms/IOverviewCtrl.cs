namespace OCDIAG.Forms
{
    /// <summary>
    /// A control that shows what is installed of one application.
    /// </summary>
    public interface IOverviewCtrl
    {
        void showOverview();
    }
}
