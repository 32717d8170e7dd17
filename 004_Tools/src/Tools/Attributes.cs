/*
 * Holds one process-wide font family slot that any code may read or assign.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Tools
{
    public class Attributes
    {
        public static FontFamily defaultFontFamily;
    }
}
