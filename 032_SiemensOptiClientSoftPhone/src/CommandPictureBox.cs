namespace Siemens.OptiClient.SoftPhone
{
    /// <summary>
    /// The picture box of a sound command's key; the soft phone shows it and sets its image
    /// after the command.
    /// </summary>
    public class CommandPictureBox : System.Windows.Forms.PictureBox
    {
    }
}
