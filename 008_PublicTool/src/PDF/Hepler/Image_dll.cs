using System.Runtime.InteropServices;

namespace PublicTool.PDF.Hepler
{
    /// <summary>
    /// StdCall wrappers over ImageProcessDll.dll. The DLL is resolved on first call, so a missing
    /// file surfaces then as DllNotFoundException.
    /// </summary>
    public class Image_dll
    {
        /// <summary>
        /// Shared by all imports. Paths are converted to the system ANSI code page, so characters
        /// outside it do not arrive intact. bool marshals as a 4-byte Win32 BOOL.
        /// </summary>
        public const CharSet charSet = CharSet.Ansi;   //字符类型

        /// <summary>
        /// 黑白两型图像处理
        /// </summary>
        /// <param name="strPath">原图片地址</param>
        /// <param name="strDestPath">处理图片后的地址</param>
        /// <param name="isCrop">是否切割，当为trun,切割空白，图片切割至内容</param>
        /// <param name="processType">处理黑白图片的类型 1：ordered 2:FloydSteinberg 3:threshold</param>
        /// <param name="threshold">黑白两色转化的阈值</param>
        /// <returns>0 ok;-1 getimage error; -2 convert error </returns>
        [DllImport("ImageProcessDll.dll", CharSet = charSet, EntryPoint = "ImageCropBinaryDitherProcess", CallingConvention = CallingConvention.StdCall)]
        public static extern int ImageCropBinaryDitherProcess(string strPath, string strDestPath, bool isCrop, int processType, int threshold);

        /// <summary>
        /// 图像色彩处理
        /// </summary>
        /// <param name="strPath">原图片地址</param>
        /// <param name="strDestPath">处理图片后的地址 </param>
        /// <param name="threshold">黑白两色转化的阈值 单位：厘米</param>
        /// <returns>0 ok;-1 getimage error; -2 convert error</returns>
        [DllImport("ImageProcessDll.dll", CharSet = charSet, EntryPoint = "ImageProcessColor", CallingConvention = CallingConvention.StdCall)]
        public static extern int ImageProcessColor(string strPath, string strDestPath, double threshold);

        /// <summary>
        /// 图像重力处理
        /// </summary>
        /// <param name="strPath">原图片地址</param>
        /// <param name="strDestPath">处理图片后的地址 </param>
        /// <param name="canvasWidth">画布宽度，单位：厘米</param>
        /// <param name="canvasHeight">画布高度，单位：厘米</param>
        /// <param name="type">重力类型：1 左上（默认）2 右上 3 左下 4 右下 5 居中 </param>
        /// <returns>0 ok;-1 getimage error; -2 convert error </returns>
        [DllImport("ImageProcessDll.dll", CharSet = charSet, EntryPoint = "ImageSortProcess", CallingConvention = CallingConvention.StdCall)]
        public static extern int ImageSortProcess(string strPath, string strDestPath, int canvasWidth, int canvasHeight, int type);
    }
}
