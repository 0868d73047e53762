/*
 * Holds string keys for conference delegate exceptions. The schedule key is the base key followed
 * by ".ScheduleConference".
 */
using System;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.Conference
{
    class ConferenceDelegateExceptions
    {
        internal const String CONFERENCE_DELEGATE_EXCEPTION = "Conference.ConferenceDelegateException";
        internal const String SCHEDULE_CONFERENCE_DELEGATE_EXCEPTION = CONFERENCE_DELEGATE_EXCEPTION + ".ScheduleConference";
    }
}
