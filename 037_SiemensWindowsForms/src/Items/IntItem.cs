namespace Siemens.Windows.Forms.Items
{
	/// <summary>
	/// A list or combo box entry that shows a text and carries a number.
	/// </summary>
	public class IntItem
	{
		private int m_iValue;
		private string m_sText;

		public IntItem(int iValue, string sText)
		{
			m_iValue = iValue;
			m_sText = sText;
		}

		public int Value
		{
			get { return m_iValue; }
		}

		/// <summary>
		/// The text the list shows.
		/// </summary>
		public override string ToString()
		{
			return m_sText;
		}
	}
}
