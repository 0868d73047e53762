/*
 * Wraps a NotificationContent in EventArgs so event handlers receive the instance passed to the
 * constructor.
 */
using System;

namespace Siemens.OptiClient.TellMeWhenService
{
	public class NotificationArgs : EventArgs
	{
		private NotificationContent notificationContent;
		
		public NotificationArgs(NotificationContent notificationContent) {
			this.notificationContent = notificationContent;
		}
		
		public NotificationContent NotificationContent { get { return notificationContent; } }
	}
}
