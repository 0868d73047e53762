/*
 * Event arguments holding an array of TellMeWhenInfo, so handlers read single and multiple alerts
 * the same way.
 */
using System;

namespace Siemens.OptiClient.TellMeWhenService
{
	public class TellMeWhenListEventArgs : EventArgs
	{
		private		TellMeWhenInfo[]				tellMeWhenList;

		public TellMeWhenListEventArgs(TellMeWhenInfo [] tellmeWhenListVal)
		{
			tellMeWhenList = tellmeWhenListVal;
		}

		public TellMeWhenListEventArgs(TellMeWhenInfo tellMeWhen)
		{
			// Wraps one alert in a one-element array.
			tellMeWhenList = new TellMeWhenInfo[1];
			tellMeWhenList[0] = tellMeWhen;
		}
		
		public TellMeWhenInfo[] TellMeWhenList
		{
			get {return tellMeWhenList;}
			set {tellMeWhenList=value;}
		}
	}
}
