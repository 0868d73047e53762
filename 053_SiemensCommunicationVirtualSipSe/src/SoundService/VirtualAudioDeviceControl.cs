/*
 * Implements an audio control whose HasMute and HasVolume flags start true and can change only
 * through the internal Change methods, because the overriding properties are read-only. Mute
 * stores whatever is assigned and starts false.
 */
namespace Siemens.Communication.VirtualSipServiceProvider.SoundService
{
	using Siemens.Audio;

	/// <summary>
	/// The virtual audio device control.
	/// </summary>
	internal class VirtualAudioDeviceControl : Control
	{
		#region Private Fields

		private bool _bMute;
		private bool _bHasMute = true;
		private bool _bHasVolume = true;

		#endregion

		internal void ChangeHasMute(bool bValue)
		{		
			this._bHasMute = bValue;
		}

		public override bool HasMute
		{
			get
			{
				return this._bHasMute;
			}
		}

		internal void ChangeHasVolume(bool bValue)
		{
			this._bHasVolume = bValue;
		}

		public override bool HasVolume
		{
			get
			{
				return this._bHasVolume;
			}
		}

		public override bool Mute
		{
			get
			{
				return this._bMute;
			}
			set
			{
			    this._bMute = value;
			}
		}
	}
}
