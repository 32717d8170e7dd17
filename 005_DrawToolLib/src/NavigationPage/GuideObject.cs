/*
 * Holds the settings for one guide step: the control it points at, a button index, title and text,
 * location, size, position and scale. Location and size are stored as given and divided by
 * GuideScale each time they are read, so GuideScale has to be set before either getter is used.
 */
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DrawToolLib.NavigationPage
{
    public class GuideObject
    {
        private Control guideControl;

        private string guideContent;

        private string guideTitle;

        private Point point;

        private Size size;

        private int position;

        private float scale;

        /// <summary>
        /// Starts at -1 until GuideButtonIndex is assigned.
        /// </summary>
        private int buttonIndex = -1;

        public Control GuideControl
        {
            get
            {
                return this.guideControl;
            }
            set
            {
                this.guideControl = value;
            }
        }

        public int GuideButtonIndex
        {
            get
            {
                return this.buttonIndex;
            }
            set
            {
                this.buttonIndex = value;
            }
        }

        public string GuideContent
        {
            get
            {
                return this.guideContent;
            }
            set
            {
                // The literal two-character sequence "/n" (a forward slash, not an escape) is
                // turned into a CRLF line break, e.g. "Step 1/nStep 2" becomes "Step 1\r\nStep 2".
                // The Contains check is case-sensitive, but the split ignores case.
                if (value.Contains("/n"))
                {
                    string[] array = Regex.Split(value, "/n", RegexOptions.IgnoreCase);
                    value = array[0];
                    for (int i = 1; i < array.Length; i++)
                    {
                        value = value + "\r\n" + array[i];
                    }
                }
                this.guideContent = value;
            }
        }

        public string GuideTitle
        {
            get
            {
                return this.guideTitle;
            }
            set
            {
                this.guideTitle = value;
            }
        }

        public Point GuideLocation
        {
            get
            {
                // The getter divides by the scale and truncates toward zero: a stored point (201,
                // 100) at scale 2 reads back as (100, 50).
                int x = (int)((float)this.point.X / this.scale);
                int y = (int)((float)this.point.Y / this.scale);
                return new Point(x, y);
            }
            set
            {
                this.point = value;
            }
        }

        public Size GuideSize
        {
            get
            {
                // The size is scaled the same way as the location, e.g. stored 300x150 at scale
                // 1.5 reads back as 200x100.
                int width = (int)((float)this.size.Width / this.scale);
                int height = (int)((float)this.size.Height / this.scale);
                return new Size(width, height);
            }
            set
            {
                this.size = value;
            }
        }

        public int GuidePosition
        {
            get
            {
                return this.position;
            }
            set
            {
                this.position = value;
            }
        }

        public float GuideScale
        {
            get
            {
                return this.scale;
            }
            set
            {
                this.scale = value;
            }
        }
    }
}
