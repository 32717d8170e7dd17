using Tools.Forms;
using PublicTool;

namespace DrawToolLib.Hepler
{
    /// <summary>
    /// Static bounds for drawing the label image. The origin is boundary_x, boundary_y, and the
    /// right and lower edges are 53 and 30.
    /// </summary>
    public class Parameter
    {
        #region 画出标签图片时初始坐标和最大长宽
        /// <summary>
        /// X轴的原点
        /// </summary>
        public static int boundary_x = 0;

        /// <summary>
        /// Y轴的原点
        /// </summary>
        public static int boundary_y = 0;

        /// <summary>
        /// X轴右边界
        /// </summary>
        public static decimal boundary_right = 53;

        /// <summary>
        /// Y轴下边界
        /// </summary>
        public static decimal boundary_lower = 30;
        #endregion

    }
}
