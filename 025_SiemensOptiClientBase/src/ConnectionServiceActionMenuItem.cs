/*
 * Wraps a ConnectionServiceAction as a menu item: text, checked and enabled state are copied when
 * the item is built, then kept in step through the action's change events until disposal, and a
 * click invokes the action before the usual click handling.
 */
using System;
using System.Drawing;
using Siemens.OptiClient.Forms;

namespace Siemens.OptiClient.Base
{
	public class ConnectionServiceActionMenuItem : MenuItem
	{
		private ConnectionServiceAction serviceLayerActionItem;

		public ConnectionServiceAction Action
		{
			get
			{
				return serviceLayerActionItem;
			}
		}

		public ConnectionServiceActionMenuItem(ConnectionServiceAction serviceLayerActionItem)
		{
			this.serviceLayerActionItem = serviceLayerActionItem;
			Text = serviceLayerActionItem.Text;
			Checked = serviceLayerActionItem.Checked;
			Enabled = serviceLayerActionItem.Enabled;
			if (serviceLayerActionItem.Image != null)
			{
				// Any image is redrawn, scaled to 16x16 pixels whatever its source size.
				Bitmap bitmap = new System.Drawing.Bitmap(16, 16);
				Graphics graphics = Graphics.FromImage(bitmap);
				graphics.DrawImage(serviceLayerActionItem.Image, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
				base.Image = bitmap;
				graphics.Dispose();
			}
			serviceLayerActionItem.EnabledChanged += serviceLayerActionItem_EnabledChanged;
			serviceLayerActionItem.CheckedChanged += serviceLayerActionItem_CheckedChanged;
			serviceLayerActionItem.TextChanged += serviceLayerActionItem_TextChanged;
		}

		protected override void Dispose(bool disposing)
		{
			// The action's events hold references to this item, so without unsubscribing a
			// disposed item would stay reachable and keep getting updates.
			serviceLayerActionItem.EnabledChanged -= serviceLayerActionItem_EnabledChanged;
			serviceLayerActionItem.CheckedChanged -= serviceLayerActionItem_CheckedChanged;
			serviceLayerActionItem.TextChanged -= serviceLayerActionItem_TextChanged;
			base.Dispose(disposing);
		}

		protected override void OnClick(EventArgs e)
		{
			// Runs the action before the base Click event reaches other handlers.
			serviceLayerActionItem.Invoke();
			base.OnClick(e);
		}

		public void PerformPopup()
		{
			// Forwards to the action; the item itself does nothing more here.
			serviceLayerActionItem.PerformPopup();
		}

		private void serviceLayerActionItem_EnabledChanged(object sender, EventArgs e)
		{
			Enabled = serviceLayerActionItem.Enabled;
		}

		private void serviceLayerActionItem_CheckedChanged(object sender, EventArgs e)
		{
			Checked = serviceLayerActionItem.Checked;
		}

		private void serviceLayerActionItem_TextChanged(object sender, EventArgs e)
		{
			Text = serviceLayerActionItem.Text;
		}
	}
}
