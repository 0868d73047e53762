namespace Siemens.OptiClient.Plugins.Controls
{
	/// <summary>
	/// collects BarControls
	/// </summary>
	public class BarControlCollection : PluginControlCollection
	{
		public BarControlCollection()
		{
		}

		/// <summary>
		/// These overloads fix the reason to ApplicationRuntime. The base overloads that take an
		/// explicit reason remain callable.
		/// </summary>
		public void Add(BarControl barControl)
		{
			// we overwrite this method, to add the correct reason
			this.Add(barControl, PluginControlReason.ApplicationRuntime);
		}

		public void Remove(BarControl barControl)
		{
			// we overwrite this method, to add the correct reason
			this.Remove(barControl, PluginControlReason.ApplicationRuntime);
		}

		public bool Contains(BarControl barControl)
		{
			return base.Contains(barControl);
		}
	}
}
