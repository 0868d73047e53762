/*
 * Holds two flags fixed at construction, shown and checked; the string constructor treats only the
 * exact text "1" as checked.
 */
using System;

namespace OCDIAG.Data
{
	public class ApplicationChoose
	{

		private bool _show = false;

		private bool _checked = false;
		
		public ApplicationChoose(bool toShow, bool isChecked)
		{
			_show = toShow;
			_checked = isChecked;
		}
		
		
		public ApplicationChoose(bool toShow, string isChecked)
		{
			_show = toShow;
			_checked = false;
			if (isChecked.Equals("1"))
			{
				_checked = true;
			}
		}
		
		
		public bool toShow()
		{
			return _show;
		}
		
		public bool isChecked()
		{
			return _checked;
		}
		
		
	}
}
