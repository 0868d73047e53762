namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// The corner of the screen a toast opens in.
    /// </summary>
    public enum ToastLocationEnum
    {
        BottomLeft
    }

    /// <summary>
    /// Where the next toast opens: at its original position in the corner ToastLocationEnum names.
    /// </summary>
    public class ToastHandler
    {
        private static readonly ToastHandler _instance = new ToastHandler();

        public static ToastHandler Instance
        {
            get { return _instance; }
        }

        public bool ToastOpenOriginalPosition { get; set; }

        public ToastLocationEnum ToastLocationEnum { get; set; }
    }
}
