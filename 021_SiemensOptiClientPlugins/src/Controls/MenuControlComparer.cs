using System;
using System.Collections;


namespace Siemens.OptiClient.Plugins.Controls
{
    /// <summary>
    /// IComparer for sorting of <see cref="MenuControl"/>.
    /// </summary>
	public class MenuControlComparer : IComparer
	{
        /// <summary>
        /// Initialize a new instance of this class.
        /// </summary>
		public MenuControlComparer () 
		{
		}


        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other. 
        /// </summary>
		public int Compare (object a, object b) 
		{
            // Exact type match only: subclasses of MenuControl and mixed pairs compare as equal. A
            // null argument throws.
            if (a.GetType() == typeof(MenuControl) && b.GetType() == typeof(MenuControl))
            {
                return Compare((MenuControl)a, (MenuControl)b);            
            }

			return 0;
		}

		private static int Compare (MenuControl a, MenuControl b) 
		{
			// Case-insensitive ordering by Text using the current culture's upper casing. For
			// example, "apple" sorts before "Banana".
			return a.Text.ToUpper().CompareTo (b.Text.ToUpper());
		}
	}
}
