/*
 * Posts an invocation message on a native queue and writes diagnostic text to the trace listeners
 * under the "SIP" category.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

internal partial class Module1
{
	internal static unsafe void PostInvocationMessage(Elmerio.Sip.SipThreadInvocationMessageQueu* queue, [MarshalAs(UnmanagedType.U1)] bool sync)
	{
		// A nonzero result is traced as an error. Only a successful asynchronous post increments
		// the integer stored 84 bytes into the queue.
		int error = gsi((m5t.CEventDriven*)queue, sync, 0u, 0);
		if (error != 0)
		{
			Trace.WriteLine($"error '{error}' while posting message in SipThreadInvocationMessageQueu", "SIP");
		}
		else if (!sync)
		{
			*(int*)((nint)queue + 84) = *(int*)((nint)queue + 84) + 1;
		}
	}

	internal static void WriteTrace(string msg)
	{
		Trace.WriteLine(msg, "SIP");
	}

	internal static void WriteTraceFormat(string format, params object[] args)
	{
		// A null or empty argument array writes format verbatim, so braces in it need no escaping
		// and string.Format never sees them.
		if (args == null || args.Length == 0)
		{
			WriteTrace(format);
		}
		else
		{
			WriteTrace(string.Format(format, args));
		}
	}
}
