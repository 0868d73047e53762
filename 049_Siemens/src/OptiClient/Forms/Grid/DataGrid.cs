namespace Siemens.OptiClient.Forms.Grid
{
	/// <summary>
	/// DataGrid of the client. Once shown it is as high as its header and rows, at most
	/// MaximumSize.Height.
	/// </summary>
	public class DataGrid : System.Windows.Forms.DataGrid
	{
		protected override void OnVisibleChanged(System.EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible && DataSource != null && BindingContext != null)
			{
				int iRows = BindingContext[DataSource, DataMember].Count;
				Height = (ColumnHeadersVisible ? PreferredRowHeight : 0) + iRows * PreferredRowHeight + 4;
			}
		}
	}
}
