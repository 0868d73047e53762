/*
 * Builds a clickable menu row from text, an optional left icon, a right check or submenu arrow,
 * and a top separator. Clicking the text, either picture or the row raises ClickEvent with the
 * action given at construction. Hovering grays the row and leaving restores white.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.PhoneControls;
using System.Resources;

namespace Siemens.OptiClient.PhoneControls
{
    public partial class ActionButtonEx : UserControl
    {
        public event ActionButtonEventHandler ClickEvent;
        private ActionButtonType _action;

        protected virtual void OnClickEvent(ActionButtonEventArgs e)
        {
            if(ClickEvent != null)
            {
                ClickEvent(e);
            }
        }

        public ActionButtonEx(ActionButtonType action, String description, Image LeftImg, bool check, bool addSeparator = false, bool submenu = false)
        {
            InitializeComponent();
            _action = action;
            ActionName.Text = description;
            ActionName.AccessibleName = ActionName.Name;
            ActionName.AccessibleDescription = description;

            // Without an icon the picture is hidden and the left padding drops from the designer's
            // 33 to 5, so the text starts near the edge.
            if (LeftImg == null)
            {
                pictureLeft.Visible = false;
                ActionName.Padding = new Padding(5,0,22,0);
            } else pictureLeft.BackgroundImage = LeftImg;

            if (check)
                pictureRight.Visible = true;

            if (!addSeparator)
                separator.Visible = false;


            // This runs after the check step, so the arrow image replaces the check image when
            // both are set.
            if(submenu)
            {
                pictureRight.Visible = true;
                pictureRight.BackgroundImage = Properties.Resources.ExpandArrow;
            }
            Utils.getInstance().EnableAccessibility(this);
        }


        private void UserButton_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("receive UserButton_Click");
            // Reports the stored action, so every clickable part yields the same result.
            OnClickEvent(new ActionButtonEventArgs(_action));
        }

        private void UserButton_MouseHover(object sender, EventArgs e)
        {

            this.BackColor = Color.Gainsboro;
        }

        private void UserButton_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = Color.White;
        }
    }
}
