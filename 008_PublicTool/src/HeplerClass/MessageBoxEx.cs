using System.Windows.Forms;

namespace PublicTool.HeplerClass
{
    /// <summary>
    /// The program's message box: a MessageBox over the owner window, with the program's name as
    /// the caption when none is given.
    /// </summary>
    public static class MessageBoxEx
    {
        /// <summary>The icon of the form Show(text, icon, caption).</summary>
        public enum IconConstants
        {
            /// <summary>
            /// None is 0, so default(IconConstants) shows no icon.
            /// </summary>
            None,
            Information,
            Warning,
            Error,
            Question
        }

        public static DialogResult Show(IWin32Window owner, string text)
        {
            // With no caption given, the caption is Default.CustomerCode, and the box stays modal
            // to owner.
            return Show(owner, text, MultiLingual.Default.CustomerCode);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }

        /// <summary>
        /// This overload takes no owner, so the box is placed over whatever window is active.
        /// </summary>
        public static DialogResult Show(string text, IconConstants icon, string caption)
        {
            MessageBoxIcon boxIcon;
            switch (icon)
            {
                case IconConstants.Information: boxIcon = MessageBoxIcon.Information; break;
                case IconConstants.Warning: boxIcon = MessageBoxIcon.Warning; break;
                case IconConstants.Error: boxIcon = MessageBoxIcon.Error; break;
                case IconConstants.Question: boxIcon = MessageBoxIcon.Question; break;
                // None and any value outside the enum both show no icon.
                default: boxIcon = MessageBoxIcon.None; break;
            }
            return MessageBox.Show(text, caption, MessageBoxButtons.OK, boxIcon);
        }
    }
}
