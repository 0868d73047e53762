/*
 * Exposes service info items split into infos, warnings and errors, all service infos, and an
 * item-count change event.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Platform.Services
{
	public interface IServiceInfoManager
	{
		event EventHandler ServiceInfoItemCountChanged;

		ServiceInfoItem[] Infos { get; }
		ServiceInfoItem[] Warnings { get; }
		ServiceInfoItem[] Errors { get; }

		IEnumerable<ServiceInfo> ServiceInfos { get; }
	}
}
