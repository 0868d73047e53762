namespace Siemens.OptiClient.Forms.Grid
{
	/// <summary>
	/// DataGrid of the client.
	/// </summary>
	public class DataGrid : System.Windows.Forms.DataGrid
	{
	}
}
