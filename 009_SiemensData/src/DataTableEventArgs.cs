using System;

namespace Siemens.Data
{
	/// <summary>
	/// Event arguments carrying a <see cref="Siemens.Data.DataTable"/>.
	/// </summary>
	public class DataTableEventArgs : System.EventArgs
	{
		/// <summary>
		/// Holds the table passed in, which may be null.
		/// </summary>
		DataTable m_datatable;

		public DataTableEventArgs(DataTable datatable)
		{
			m_datatable = datatable;
		}

		public DataTable DataTable
		{
			get
			{
				return m_datatable;
			}
		}
	}
}
