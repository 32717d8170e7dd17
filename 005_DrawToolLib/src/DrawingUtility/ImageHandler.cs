using DrawToolLib.DrawObjects;
using System.Windows.Forms;
using DrawToolLib.Hepler;
using System.Drawing.Drawing2D;
using DrawToolLib;
using DrawToolLib.DrawObjects.DrawEllipse;
using ExpandMethod;
using PublicTool;
namespace DrawToolLib.DrawingUtility
{
    /// <summary>
    /// 图像处理
    /// </summary>
    public class ImageHandler
    {
      
    }
}
