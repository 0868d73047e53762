using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// Arranges a set of windows in the layout the user picks in WindowOrganizerForm.
    /// </summary>
    public static class WindowOrganizer
    {
        private static readonly object s_lock = new object();
        private static Form[] s_forms = new Form[0];
        private static Screen s_screen;

        /// <summary>
        /// Offers the layouts for the windows on the screen of the first one; the windows are
        /// arranged when the user picks a layout.
        /// </summary>
        public static void ShowArrangeOptions(Form[] forms)
        {
            if (forms == null || forms.Length == 0)
            {
                return;
            }
            lock (s_lock)
            {
                s_forms = forms;
                s_screen = Screen.FromRectangle(forms[0].Bounds);
            }
            WindowOrganizerForm.ShowArrangeOptions(s_screen, forms.Length, Screen.AllScreens.Length);
        }

        /// <summary>
        /// Moves the windows into the layout, each on the thread that owns it.
        /// </summary>
        public static void Arrange(ArrangeLayout eLayout)
        {
            Form[] forms;
            Screen screen;
            lock (s_lock)
            {
                forms = s_forms;
                screen = s_screen;
            }
            if (forms.Length == 0)
            {
                return;
            }
            Rectangle rectOther = screen.WorkingArea;
            foreach (Screen other in Screen.AllScreens)
            {
                if (!other.Equals(screen))
                {
                    rectOther = other.WorkingArea;
                    break;
                }
            }
            Rectangle[] bounds = GetBounds(eLayout, forms.Length, screen.WorkingArea, rectOther);
            for (int i = 0; i < forms.Length; i++)
            {
                Form form = forms[i];
                Rectangle rect = bounds[i];
                if (form.IsDisposed)
                {
                    continue;
                }
                form.BeginInvoke(new MethodInvoker(delegate
                {
                    form.WindowState = FormWindowState.Normal;
                    form.Bounds = rect;
                    form.BringToFront();
                }));
            }
        }

        /// <summary>
        /// Forgets the windows; WindowOrganizerForm calls it when it closes.
        /// </summary>
        public static void Exit()
        {
            lock (s_lock)
            {
                s_forms = new Form[0];
            }
        }

        /// <summary>
        /// The bounds of iCount windows in the layout on the working area rect, with rectOther the
        /// working area of the second monitor. For example, Two_divided70 on 0,0,1000,800 gives
        /// 0,0,700,800 and 700,0,300,800. Windows a layout has no place for are cascaded.
        /// </summary>
        public static Rectangle[] GetBounds(ArrangeLayout eLayout, int iCount, Rectangle rect, Rectangle rectOther)
        {
            Rectangle[] bounds = new Rectangle[iCount];
            int iPlaced = 0;
            int iHalf = rect.Width / 2;
            switch (eLayout)
            {
                case ArrangeLayout.One_single:
                    iPlaced = Place(bounds, rect);
                    break;
                case ArrangeLayout.Two_divided50:
                case ArrangeLayout.Two_divided70:
                    int iLeft = eLayout == ArrangeLayout.Two_divided50 ? iHalf : rect.Width * 7 / 10;
                    iPlaced = Place(bounds, new Rectangle(rect.X, rect.Y, iLeft, rect.Height),
                                            new Rectangle(rect.X + iLeft, rect.Y, rect.Width - iLeft, rect.Height));
                    break;
                case ArrangeLayout.Two_2Monitors:
                    iPlaced = Place(bounds, rect, rectOther);
                    break;
                case ArrangeLayout.Three_SideBySide:
                    int iThird = rect.Width / 3;
                    iPlaced = Place(bounds, new Rectangle(rect.X, rect.Y, iThird, rect.Height),
                                            new Rectangle(rect.X + iThird, rect.Y, iThird, rect.Height),
                                            new Rectangle(rect.X + 2 * iThird, rect.Y, rect.Width - 2 * iThird, rect.Height));
                    break;
                case ArrangeLayout.Three_Grid:
                    int iTop = rect.Height / 2;
                    iPlaced = Place(bounds, new Rectangle(rect.X, rect.Y, iHalf, rect.Height),
                                            new Rectangle(rect.X + iHalf, rect.Y, rect.Width - iHalf, iTop),
                                            new Rectangle(rect.X + iHalf, rect.Y + iTop, rect.Width - iHalf, rect.Height - iTop));
                    break;
                case ArrangeLayout.Three_2Monitors:
                    int iOtherHalf = rectOther.Width / 2;
                    iPlaced = Place(bounds, rect,
                                            new Rectangle(rectOther.X, rectOther.Y, iOtherHalf, rectOther.Height),
                                            new Rectangle(rectOther.X + iOtherHalf, rectOther.Y, rectOther.Width - iOtherHalf, rectOther.Height));
                    break;
            }
            // Cascade: two thirds of the area, each window 30 pixels further right and down.
            for (int i = iPlaced; i < iCount; i++)
            {
                int iStep = (i - iPlaced) * 30;
                bounds[i] = new Rectangle(rect.X + iStep, rect.Y + iStep, rect.Width * 2 / 3, rect.Height * 2 / 3);
            }
            return bounds;
        }

        private static int Place(Rectangle[] bounds, params Rectangle[] places)
        {
            int iPlaced = Math.Min(bounds.Length, places.Length);
            Array.Copy(places, bounds, iPlaced);
            return iPlaced;
        }
    }
}
