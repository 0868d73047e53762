/*
 * Draws the screen-saver preview into a window given by its handle, until that window goes away.
 * Run waits for the window to become visible. It then clears the window every 250 ms and
 * word-wraps the application name plus "Screen-Saver" to the client width. Finally it exits the
 * Windows Forms application.
 */
using System;

using Microsoft.Win32;
using System.Threading;
using Siemens.OptiClient.Forms;

namespace Siemens.OptiClient.ScreenSaver
{
    /// <summary>
	/// Summary description for ScreenSaverPreview.
	/// </summary>
	public class ScreenSaverPreview
	{
		private IntPtr parentWindow;

		/// <summary>
		/// A zero handle is never a window, so Run on an instance built with this constructor skips
		/// drawing and exits at once.
		/// </summary>
		public ScreenSaverPreview():this((IntPtr)0)
        {
		}

		public ScreenSaverPreview(IntPtr parent)
		{
            parentWindow = parent;
		}

		public void Run()
		{
            string Txt = Siemens.OptiClient.Runtime.Application.GetApplicationName() + "\nScreen-Saver";

            // Polls every 50 ms until the window is shown or destroyed.
            while ((Win32.IsWindow(parentWindow) && !Win32.IsWindowVisible(parentWindow)))
				System.Threading.Thread.Sleep(50);

            if (Win32.IsWindow(parentWindow))
            {
                try
                    {
                    Win32.RECT rc;

                    rc =new Win32.RECT();
                    // The client rect is read once, so later resizing of the window does not
                    // change the wrap width.
                    if (Win32.GetClientRect(parentWindow,ref rc))
                    {
                        // The loop ends when the window is hidden or destroyed. The empty catch
                        // below also ends it if drawing throws, e.g. when the handle dies between
                        // the checks.
                        while ((Win32.IsWindow(parentWindow) && Win32.IsWindowVisible(parentWindow)))
                        {
                            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(parentWindow))
                            {
                                if (g != null)
                                    {
                                    g.Clear(Forms.OptiClientSchema.ColorMainBarBackLinesEven);

                                    char[] szBlank = { ' ', '\n' };
                                    string Source,strSrc, strTmp,strTmp1;
                                    int iPos;
                                    Source =Txt ;
                                    strSrc = "";
                                    strTmp = "";
                                    iPos = -1;
                                    // Text starts a quarter of the way down, e.g. Bottom 200 gives
                                    // y 50; the integer division happens before the conversion to
                                    // float.
                                    float posy = rc.Bottom / 4;
                                    System.Drawing.SizeF tx_size= new System.Drawing.SizeF(0, 0);

                                    while (Source.Length >0)
                                        {
                                        tx_size.Width=0;
                                        // Word wrap: tokens end after a space or newline and keep
                                        // that character. Each pass appends the previous token to
                                        // the line and measures the line plus the next token. When
                                        // that passes the width minus the 6 px left margin, or the
                                        // text runs out, the line is drawn. The token that was
                                        // measured but not yet added then starts the next line,
                                        // and the DrawString after the outer loop draws the last
                                        // token.
                                        while ((tx_size.Width+6 < rc.Width)  && Source.Length > 0)
                                            {
                                            strTmp += strSrc;
                                            iPos = Source.IndexOfAny(szBlank, 0);
                                            if (iPos >= 0)
                                                {
                                                strSrc = Source.Substring(0, iPos + 1);
                                                }
                                            else
                                                {
                                                strSrc = Source;
                                                Source = "";
                                                }
                                            tx_size= g.MeasureString(strTmp+strSrc, new System.Drawing.Font("Tahoma", 8, System.Drawing.FontStyle.Bold)) ;
                                            // With no separator found, iPos is -1, so Substring(0)
                                            // of the now empty Source keeps it empty.
                                            Source = Source.Substring(iPos + 1);
                                            }
                                        g.DrawString(strTmp  , new System.Drawing.Font("Tahoma", 8, System.Drawing.FontStyle.Bold),
                                            new System.Drawing.SolidBrush(Forms.OptiClientSchema.ButtonForeColorEnabled),
                                            new System.Drawing.Point(6, (int)posy),System.Drawing.StringFormat.GenericDefault);
                                        // Advances by the height of the last measured string,
                                        // which includes the token carried over to the next line.
                                        posy += tx_size.Height;
                                        strTmp = "";
                                        }
                                    g.DrawString(strSrc, new System.Drawing.Font("Tahoma", 8, System.Drawing.FontStyle.Bold),
                                            new System.Drawing.SolidBrush(Forms.OptiClientSchema.ButtonForeColorEnabled),
                                            new System.Drawing.Point(6, (int)posy),System.Drawing.StringFormat.GenericDefault);
                                    }
                            }
                            System.Threading.Thread.Sleep(250);
                        }
                    }
                }
                catch{}
            }
            // Reached when the preview window is gone or never existed; this ends the message loop
            // of the process.
            System.Windows.Forms.Application.Exit();
        }
    }
}
