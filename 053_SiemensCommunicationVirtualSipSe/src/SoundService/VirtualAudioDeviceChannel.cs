/*
 * Implements an audio channel whose capability flags and mute and volume state are plain fields.
 * HasMute, HasMux and HasVolume start true and are read-only properties, so only the internal
 * Change methods can switch them. Mute and Volume store whatever is assigned.
 */
namespace Siemens.Communication.VirtualSipServiceProvider.SoundService
{
	using Siemens.Audio;

	/// <summary>
	/// The virtual audio device channel.
	/// </summary>
	internal class VirtualAudioDeviceChannel : Channel
	{
		#region Private Fields

		private bool _bHasMute = true;
		private bool _bMute;
		private bool _bHasMux = true;
		private bool _bHasVolume = true;
		private int _iVolume;

		#endregion

		#region Constructors

		public VirtualAudioDeviceChannel()
		{
			// Starts from the inherited DefaultVolume rather than zero.
			this._iVolume = this.DefaultVolume;
		}

		#endregion

		#region Properties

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

		internal void ChangeHasMux(bool bValue)
		{
			this._bHasMux = bValue;
		}

		public override bool HasMux
		{
			get
			{
				return this._bHasMux;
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

		public override int Volume
		{
			get
			{
				return this._iVolume;
			}
			set
			{
			    // No clamping happens here, so any int is stored as given.
			    this._iVolume = value;
			}
		}

		#endregion
	}
}
