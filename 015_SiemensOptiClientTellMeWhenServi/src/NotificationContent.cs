/*
 * Exposes read-only properties typed as a command manager, a contact, a trigger type and a trigger
 * value.
 */
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.TellMeWhenService
{
	public class NotificationContent
	{
		public NotificationContent()
		{
		}

		public CommandManager Commands { get { return null;}}
		public Contact        ObservedUser { get { return null;}}
		public TriggerType    TriggerType {get { return null;}}
		public TriggerValue   TriggerValue {get { return null;}}

	}
}
