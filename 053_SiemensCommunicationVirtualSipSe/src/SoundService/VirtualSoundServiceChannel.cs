/*
 * A sound service channel whose microphone count comes from a value set through the internal
 * SetNumberMicrophones method instead of from the base class. NumberMicrophones returns that
 * value, which is 0 until it is set.
 */
using Siemens.OptiClient.SoundService;
using Siemens.OptiClient.SoundService.Audio;



namespace Siemens.Communication.VirtualSipServiceProvider.SoundService
{
    internal class VirtualSoundServiceChannel : Channel
    {
        private int _iNumberMicrophones = 0;

        public VirtualSoundServiceChannel(ChannelTypes channelType, string sText, Siemens.Audio.Channel channelControlled)
            : base(channelType, sText, channelControlled)
        {
        }

        internal void SetNumberMicrophones(int iNumberMicrophones)
        {
            // There is no range check, so any int, including a negative one, is reported as given.
            _iNumberMicrophones = iNumberMicrophones;
        }

        public override int NumberMicrophones
        {
            get
            {
                return _iNumberMicrophones;
            }          
        }
    }
}
