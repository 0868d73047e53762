/*
 * An indicator service that is started and stopped by string id.
 */
using System;
using Siemens.PluginModel;

namespace Siemens.OptiClient.Plugins
{
	/// <summary>
	/// Flags values combine bitwise; for example, Error | Info is 3, and None is 0.
	/// </summary>
	[Flags]
	public enum IndicatorType
	{
		None  = 0x00, 
		Error = 0x01,
		Info  = 0x02
	}

	/// <summary>
	/// Represents the Indicator service
	/// </summary>
	public interface IIndicator : IService
	{
		void Start( string sId, string sText, string sTooltipText );
		void Start( string sId, string sText, string sTooltipText, IndicatorType indicatorType );
		void Stop( string sId );
	}
}
