/*
 * Turns office documents, text files, PDFs and images into bitmaps for preview and printing, and
 * adds pixel-level helpers for cropping, black-and-white conversion and dithering. Non-PDF
 * documents are first uploaded to the server's fileToPdf endpoint by PDFPath. EnsurePdfFilePath
 * remembers the last source-to-PDF pair, so repeated page requests skip the upload. GetPDFPage
 * renders pages at 600 dpi through the PDFRender4NET file kept in PDFFile. GetPrintImage can use
 * that renderer or the PdfiumViewer document in PDFDoc, then runs the page through
 * EnhanceFontQuality and the external Image_dll step in AftertreatmentBitmap. All documents and
 * paths live in static fields, so callers share one open document per renderer, and FWaitingMethod
 * runs slow loading work behind a modal waiting form.
 */
using O2S.Components.PDFRender4NET;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PublicTool.PDF.Hepler
{
    public class PDFHepler
    {
        /// <summary>
        /// Opened only by the PdfiumViewer branch of GetPrintImage and reused while PdfiumPath
        /// still equals the requested path.
        /// </summary>
        private static PdfiumViewer.PdfDocument PDFDoc;//加载文档
        /// <summary>
        /// Opened by GetPDFPage and by the non-Pdfium branch of GetPrintImage, and reused while
        /// Path still equals the requested path.
        /// </summary>
        private static O2S.Components.PDFRender4NET.PDFFile PDFFile;//加载文档
        /// <summary>
        /// One-entry conversion cache: the source document last converted, compared
        /// case-insensitively, and the downloaded PDF in TmpPDFPath. Both are set together and only
        /// after a conversion succeeds.
        /// </summary>
        private static string TmpPath = string.Empty;
        private static string TmpPDFPath = string.Empty;
        /// <summary>
        /// Starts empty, so the first page request for any file always opens it.
        /// </summary>
        private static string Path = string.Empty;
        private static string PdfiumPath = string.Empty;

        #region PDF渲染打印
        /// <summary>
        /// Accepts either a bare extension or a full path and returns true for the document types
        /// that can end up as a PDF, including .pdf itself.
        /// </summary>
        public static bool IsConvertibleDocument(string pathOrExtension)
        {
            var ext = pathOrExtension;
            // Text with a dot that does not start with a dot is treated as a path, so
            // "report.DOCX" becomes ".DOCX". Text without any dot, such as "pdf", is kept as it is
            // and then fails every comparison.
            if (!string.IsNullOrEmpty(ext) && ext.IndexOf('.') >= 0 && !ext.StartsWith(".", StringComparison.Ordinal))
                ext = System.IO.Path.GetExtension(ext);
            // A null or empty input becomes "" and returns false. Lower-casing makes ".PDF" and
            // ".pdf" match alike.
            ext = (ext ?? string.Empty).ToLowerInvariant();

            return ext == ".txt" || ext == ".pptx" || ext == ".ppt" || ext == ".pdf" || ext == ".doc" || ext == ".docx"
                || ext == ".xls" || ext == ".xlsx";
        }

        /// <summary>
        /// On success, rewrites path to a local PDF file and returns true. It returns false when
        /// the file is missing, has an unsupported type, or its conversion fails; in those cases
        /// path is left as it was.
        /// </summary>
        public static bool EnsurePdfFilePath(ref string path)
        {
            if (string.IsNullOrWhiteSpace(path) || !System.IO.File.Exists(path))
                return false;

            var ext = System.IO.Path.GetExtension(path).ToLowerInvariant();
            if (ext == ".pdf")
                return true;

            if (!IsConvertibleDocument(ext))
                return false;

            // Reuses the earlier download only while it still exists on disk. A deleted cache file
            // falls through to a fresh upload.
            if (string.Equals(TmpPath, path, StringComparison.OrdinalIgnoreCase)
                && !string.IsNullOrEmpty(TmpPDFPath)
                && System.IO.File.Exists(TmpPDFPath))
            {
                path = TmpPDFPath;
                return true;
            }

            var sourcePath = path;
            // PDFPath returns an empty string on failure, and on some exceptions it can return a
            // partly built path. The File.Exists check here rejects both.
            var pdfPath = PDFPath(sourcePath);
            if (string.IsNullOrEmpty(pdfPath) || !System.IO.File.Exists(pdfPath))
                return false;

            // Overwrites the single cache entry, so alternating between two documents converts
            // each one again every time.
            TmpPath = sourcePath;
            TmpPDFPath = pdfPath;
            path = pdfPath;
            return true;
        }
        #endregion

        #region 渲染图片
        //渲染图片
        public static Bitmap GetPDFPage(ref string path, int inx, ref int pageCount, int pDFOption = 0, bool usePdfiumViewer = true)
        {
            // Outcome is reported through the return value and the refs: path may be rewritten to
            // the converted PDF, and pageCount is set only on success. Any failure returns null
            // and leaves pageCount unchanged.
            int dpi = 600;//分辨率
            Bitmap returnValue = null;
            try
            {
                string fileExtension = System.IO.Path.GetExtension(path).ToLower();
                if (IsConvertibleDocument(fileExtension))
                {
                    // Callers get the PDF path back through the ref, so later calls with that
                    // value go straight to the .pdf branch of EnsurePdfFilePath.
                    if (!EnsurePdfFilePath(ref path))
                        return returnValue;

                    // The file is reopened only when the resolved path changes. Path tracks only
                    // the document held in PDFFile; the PdfiumViewer branch of GetPrintImage keeps
                    // its own path.
                    if (Path != path || PDFFile == null)
                    {
                        if (!System.IO.File.Exists(path))
                        {
                            return returnValue;
                        }
                        try
                        {
                            // When opening fails, Path keeps its old value, so the next call with
                            // the same path tries to open the file again rather than reusing the
                            // old document.
                            PDFFile = PDFFile.Open(path);
                            Path = path;
                        }
                        catch (Exception ex)
                        {
                            Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                            System.Windows.Forms.MessageBox.Show(MultiLingual.PublicLanguage._FileError, MultiLingual.PublicLanguage._Prompt, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                            return returnValue;
                        }
                    }
                    // The page is cloned so the returned bitmap stays valid after the renderer's
                    // image is disposed. inx is passed unchanged, and GetPrintImage passes it the
                    // same way to both renderers.
                    using (var bitmap = PDFFile.GetPageImage(inx, dpi))
                    {
                        returnValue = (Bitmap)bitmap.Clone();
                    }
                    // The page count is read after each render, so callers can learn the document
                    // length from the first page request.
                    pageCount = PDFFile.PageCount;
                }
                else
                {
                    try
                    {
                        // Other extensions are loaded directly as a single-page image. A Bitmap
                        // built from a file keeps that file open until the Bitmap is disposed, and
                        // ownership passes to the caller.
                        returnValue = new Bitmap(path);
                        pageCount = 1;
                    }
                    catch (Exception ex)
                    {
                        Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                        // Picks the message with a substring test against ".bmp.jpg.png": those
                        // image types get the generic file-error text, and other extensions are
                        // put in place of "xxx" in the unsupported-format text.
                        if (".bmp.jpg.png".Contains(fileExtension))
                        {
                            System.Windows.Forms.MessageBox.Show(MultiLingual.PublicLanguage._FileError, MultiLingual.PublicLanguage._Prompt, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                        }
                        else
                            System.Windows.Forms.MessageBox.Show(MultiLingual.PublicLanguage._Fwsacns.Replace("xxx", fileExtension), MultiLingual.PublicLanguage._Prompt, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers rendering and cloning errors. These are only logged, with no message box,
                // and null is returned.
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            }
            return returnValue;
        }
        /// <summary>
        /// Returns the first name that File.Delete accepts. File.Delete does not throw for a
        /// missing file, so an unused name is returned at once. Each failed delete, such as of a
        /// locked file, adds the suffix s once more and tries again.
        /// </summary>
        private static string GetPath(string tpaths, string s)
        {
            try
            {
                System.IO.File.Delete(tpaths);
                return tpaths;
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                // Example: "C:\app\pdftemp\3k.png" with s = "k" is retried as
                // "C:\app\pdftemp\3kk.png", then "3kkk.png", and so on.
                return GetPath(System.IO.Path.GetDirectoryName(tpaths) + "\\" + System.IO.Path.GetFileNameWithoutExtension(tpaths) + s + ".png", s);
            }
        }
        public static Bitmap GetPrintImage(string path, int inx, int pDFOption, int printingEffect, int definition = 255, bool usePdfiumViewer = true)
        {
            // Produces the image that is sent to the printer. The document page or image is
            // rendered, darkened by EnhanceFontQuality, then handed to AftertreatmentBitmap. null
            // is returned when any stage fails, including when the external processing step
            // reports failure.
            int dpi = 600;//分辨率
            Bitmap returnValue = null;
            try
            {
                string fileExtension = System.IO.Path.GetExtension(path).ToLower();
                if (IsConvertibleDocument(fileExtension))
                {
                    // path is only a local copy here, so the converted PDF path is not returned to
                    // the caller, but the cache in EnsurePdfFilePath still avoids a second upload.
                    if (!EnsurePdfFilePath(ref path))
                        return returnValue;
                    Bitmap img = null;
                    if (usePdfiumViewer)
                    {
                        // 使用PdfiumViewer渲染（更好的文本质量）
                        if (PdfiumPath != path || PDFDoc == null)
                        {
                            // The old document is released before another file is loaded, so only
                            // one Pdfium document stays open.
                            if (PDFDoc != null)
                            {
                                PDFDoc.Dispose();
                            }
                            PDFDoc = PdfiumViewer.PdfDocument.Load(path);
                            PdfiumPath = path;
                        }

                        // 渲染指定页
                        SizeF size = PDFDoc.PageSizes[inx];
                        // Page sizes are in points, 72 to the inch. An A4 page of 595 x 842 points
                        // at 600 dpi gives (int)(595*600/72.0) = 4958 by (int)(842*600/72.0) =
                        // 7016 pixels.
                        int width = (int)(size.Width * dpi / 72.0);
                        int height = (int)(size.Height * dpi / 72.0);

                        // Renders at exactly the computed pixel size with no rotation. The print
                        // flag asks the library for output meant for printing rather than for the
                        // screen.
                        var pdfiumImage = PDFDoc.Render(inx, width, height, dpi, dpi,
                            PdfiumViewer.PdfRotation.Rotate0, PdfiumViewer.PdfRenderFlags.ForPrinting);
                        // Copies the rendered image into a Bitmap owned here and frees the
                        // library's image right away, because these full-page bitmaps are large.
                        img = new Bitmap(pdfiumImage);
                        pdfiumImage.Dispose();
                    }
                    else
                    {
                        // 使用原来的渲染器
                        if (Path != path || PDFFile == null)
                        {
                            // This branch has no local try, so an open failure reaches the outer
                            // catch: it is logged and null is returned, with no message box as
                            // GetPDFPage would show.
                            PDFFile = PDFFile.Open(path);
                            Path = path;
                        }
                        using (var pageImage = PDFFile.GetPageImage(inx, dpi))
                        {
                            img = (Bitmap)pageImage.Clone();
                        }
                    }

                    // img is only null if neither branch produced a page. A render exception skips
                    // this block entirely.
                    if (img != null)
                    {

                        // 字体后处理,不然打印出来比较淡
                        Bitmap returnValue1 = EnhanceFontQuality(img);
                        // img may only be disposed after EnhanceFontQuality has read it. The
                        // enhanced copy is disposed as soon as AftertreatmentBitmap has written
                        // its own temporary file.
                        img.Dispose();
                        // May return null when the external processing fails, and that null is
                        // passed on to the caller.
                        returnValue = AftertreatmentBitmap(returnValue1, inx, pDFOption, printingEffect, definition);
                        returnValue1.Dispose();
                    }
                }
                else
                {
                    try
                    {
                        // Image files skip rendering and get the same enhancement and processing.
                        // The using statement releases the source file once processing is done.
                        using (Bitmap srcBitmap = new Bitmap(path))
                        {
                            // 图像增强
                            Bitmap returnValue1 = EnhanceFontQuality(srcBitmap);
                            // The message-box handling below mirrors GetPDFPage. Errors thrown
                            // inside EnhanceFontQuality never get here, because that method
                            // catches its own errors and returns a copy of its input.
                            returnValue = AftertreatmentBitmap(returnValue1, inx, pDFOption, printingEffect, definition);
                        }
                    }
                    catch (Exception ex)
                    {
                        Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                        if (".bmp.jpg.png".Contains(fileExtension))
                        {
                            MessageBox.Show(MultiLingual.PublicLanguage._FileError, MultiLingual.PublicLanguage._Prompt, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        }
                        else
                            MessageBox.Show(MultiLingual.PublicLanguage._Fwsacns.Replace("xxx", fileExtension), MultiLingual.PublicLanguage._Prompt, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs and returns whatever returnValue holds, which is null unless the failure
                // happened after processing finished.
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            }
            return returnValue;
        }
        /// <summary>
        /// 图片处理
        /// </summary>
        /// <param name="img"></param>
        /// <param name="inx">序号</param>
        /// <param name="pDFOption">是否彩色打印</param>
        /// <param name="printingEffect">打印效果</param>
        /// <param name="definition">阈值</param>
        /// <returns></returns>
        private static string AftertreatmentPath(Bitmap img, int inx, int pDFOption, int printingEffect, int definition)
        {
            // Writes the image to a file in pdftemp and returns the path of the processed output
            // file, named from the page index inx. The external call's result is not checked, so
            // the returned path may not exist.
            string PrintDirectory = Application.StartupPath + "\\pdftemp\\";//照片缓存路径
            if (!System.IO.Directory.Exists(PrintDirectory))
            {
                System.IO.Directory.CreateDirectory(PrintDirectory);
            }

            // Gives the source file for inx = 3 the name "3k.png". GetPath clears an old copy, or
            // moves to a suffixed name if the old file cannot be deleted.
            var paths = PrintDirectory + string.Format("{0}k.png", inx);
            paths = GetPath(paths, "k");
            img.Save(paths);

            var paths1 = PrintDirectory + string.Format("{0}ks.png", inx);
            // The destination file is also extended with "k", so its fallback names are
            // "3ksk.png", "3kskk.png", and so on.
            paths1 = GetPath(paths1, "k");

            var path = paths;
            var path1 = paths1;
            // Any non-zero pDFOption counts as type 1. The call below passes true only when
            // pDFOption is 0.
            var type = pDFOption == 0 ? 0 : 1;
            // 调用图像切边和二值化朝上算法
            var Count = Image_dll.ImageCropBinaryDitherProcess(path, path1, type == 0,printingEffect, definition);

            // The source file written above is not deleted here.
            return paths1;
        }

        /// <summary>
        /// 应用图片算法处理
        /// </summary>
        /// <param name="img"></param>
        /// <param name="inx">序号</param>
        /// <param name="pDFOption">是否彩色打印</param>
        /// <param name="printingEffect">打印效果</param>
        /// <param name="definition">阈值</param>
        /// <returns>处理后的Bitmap，失败时返回null</returns>
        private static Bitmap AftertreatmentBitmap(Bitmap img, int inx, int pDFOption, int printingEffect, int definition)
        {
            // Runs the external Image_dll step through temporary files in pdftemp and returns a
            // new Bitmap of its output, or null on failure. The caller owns the returned bitmap
            // and still owns img.
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                ms.Position = 0; // 重置流位置

                // 创建临时文件名（仅为了调用现有的图像处理API）
                string PrintDirectory = Application.StartupPath + "\\pdftemp\\";
                if (!System.IO.Directory.Exists(PrintDirectory))
                {
                    System.IO.Directory.CreateDirectory(PrintDirectory);
                }

                // Temporary names depend only on inx, so two calls for the same page index at once
                // would use the same files.
                string tempSourcePath = PrintDirectory + string.Format("{0}_temp.png", inx);

                try
                {
                    // 保存临时文件（处理完成后会自动删除）
                    img.Save(tempSourcePath, System.Drawing.Imaging.ImageFormat.Png);

                    // 调用图像处理API
                    string tempDestPath = PrintDirectory + string.Format("{0}_processed.png", inx);
                    var path = tempSourcePath;
                    var path1 = tempDestPath;
                    var type = pDFOption == 0 ? 0 : 1;
                    // Same flag mapping as AftertreatmentPath: true when pDFOption is 0, false for
                    // any other value.
                    var result = Image_dll.ImageCropBinaryDitherProcess(path, path1, type == 0, printingEffect, definition);

                    // Success needs both a zero return code and an output file. A zero code
                    // without a file still returns null.
                    if (result == 0 && System.IO.File.Exists(tempDestPath))
                    {
                        // 读取处理后的图片
                        Bitmap processedImage = new Bitmap(tempDestPath);
                        // The finally block still runs after this return and deletes the temporary
                        // files.
                        return processedImage;
                    }

                    return null; // 处理失败
                }
                finally
                {
                    // 清理临时文件
                    if (System.IO.File.Exists(tempSourcePath))
                    {
                        // Deletes are best-effort: a file that is in use is left behind instead of
                        // throwing out of the finally and replacing the result.
                        try { System.IO.File.Delete(tempSourcePath); } catch { }
                    }
                    // The destination name is built again because the variable from the try block
                    // is not in scope here.
                    string tempDestPath = PrintDirectory + string.Format("{0}_processed.png", inx);
                    if (System.IO.File.Exists(tempDestPath))
                    {
                        try { System.IO.File.Delete(tempDestPath); } catch { }
                    }
                }
            }
        }

        /// <summary>
        /// 字体增强处理 - 轻度版本，避免过度处理
        /// </summary>
        /// <param name="source">原始图像</param>
        /// <returns>增强后的图像</returns>
        private static Bitmap EnhanceFontQuality(Bitmap source)
        {
            // Returns a new bitmap of the same size and format. Dark pixels with at least one dark
            // neighbour are darkened slightly, and all other pixels are copied unchanged. On any
            // exception it returns a plain copy of source instead.
            try
            {
                // 创建同尺寸的结果图像
                Bitmap result = new Bitmap(source.Width, source.Height, source.PixelFormat);

                // 使用LockBits提高性能
                System.Drawing.Imaging.BitmapData sourceData = source.LockBits(
                    new System.Drawing.Rectangle(0, 0, source.Width, source.Height),
                    System.Drawing.Imaging.ImageLockMode.ReadOnly,
                    source.PixelFormat);

                System.Drawing.Imaging.BitmapData resultData = result.LockBits(
                    new System.Drawing.Rectangle(0, 0, result.Width, result.Height),
                    System.Drawing.Imaging.ImageLockMode.WriteOnly,
                    result.PixelFormat);

                int stride = Math.Abs(sourceData.Stride);
                // The loop reads blue, green and red as three bytes per pixel, so it assumes a 24-
                // or 32-bit format.
                int bytesPerPixel = Image.GetPixelFormatSize(source.PixelFormat) / 8;
                byte[] sourceBuffer = new byte[stride * source.Height];
                // Both bitmaps have the same size and format, so they share the source stride.
                // Padding bytes past the last pixel of a row are never written and stay zero.
                byte[] resultBuffer = new byte[stride * result.Height];

                // Copies the whole locked area, padding included, so pixelIndex can be used
                // directly as a buffer offset.
                System.Runtime.InteropServices.Marshal.Copy(sourceData.Scan0, sourceBuffer, 0, stride * source.Height);

                // 轻度增强处理
                int kernelSize = 1; // 更小的核，最小化处理
                // Brightness is the integer average of B, G and R. Pixels at 128 or brighter never
                // change.
                int threshold = 128; // 更高的阈值，只处理真正暗的区域

                for (int y = 0; y < source.Height; y++)
                {
                    for (int x = 0; x < source.Width; x++)
                    {
                        // The offset uses the bytes per pixel of the source format; alpha is
                        // copied only when a fourth byte exists.
                        int pixelIndex = (y * sourceData.Stride) + (x * bytesPerPixel);

                        // 计算原始像素的亮度
                        int originalBrightness = (sourceBuffer[pixelIndex + 2] + sourceBuffer[pixelIndex + 1] + sourceBuffer[pixelIndex]) / 3;

                        // 只对很暗的像素进行处理
                        if (originalBrightness < threshold)
                        {
                            // 检查是否是文字边缘
                            bool isEdge = false;
                            // Scans the 3x3 window around the pixel and stops at the first dark
                            // neighbour. Neighbours outside the image are skipped, so a border
                            // pixel needs a dark neighbour inside the image.
                            for (int dy = -kernelSize; dy <= kernelSize && !isEdge; dy++)
                            {
                                for (int dx = -kernelSize; dx <= kernelSize && !isEdge; dx++)
                                {
                                    if (dx == 0 && dy == 0) continue;

                                    int nx = x + dx;
                                    int ny = y + dy;

                                    if (nx >= 0 && nx < source.Width && ny >= 0 && ny < source.Height)
                                    {
                                        int neighborIndex = (ny * sourceData.Stride) + (nx * bytesPerPixel);
                                        int neighborBrightness = (sourceBuffer[neighborIndex + 2] + sourceBuffer[neighborIndex + 1] + sourceBuffer[neighborIndex]) / 3;

                                        if (neighborBrightness < threshold)
                                        {
                                            isEdge = true;
                                        }
                                    }
                                }
                            }

                            // Example: a pixel of (100,100,100) next to another dark pixel becomes
                            // (80,80,80). A channel of 15 is clamped to 0 rather than wrapping
                            // around.
                            if (isEdge)
                            {
                                // 边缘像素轻微变暗（减少增强强度）
                                resultBuffer[pixelIndex] = (byte)Math.Max(0, sourceBuffer[pixelIndex] - 20);   // Blue
                                // Green and red get the same reduction of 20 as blue. Alpha is
                                // copied as it is, so transparency does not change.
                                resultBuffer[pixelIndex + 1] = (byte)Math.Max(0, sourceBuffer[pixelIndex + 1] - 20); // Green
                                resultBuffer[pixelIndex + 2] = (byte)Math.Max(0, sourceBuffer[pixelIndex + 2] - 20); // Red
                                if (bytesPerPixel == 4)
                                    resultBuffer[pixelIndex + 3] = sourceBuffer[pixelIndex + 3]; // Alpha
                            }
                            else
                            {
                                // A dark pixel with no dark neighbour, such as an isolated dot, is
                                // copied unchanged.
                                resultBuffer[pixelIndex] = sourceBuffer[pixelIndex];
                                resultBuffer[pixelIndex + 1] = sourceBuffer[pixelIndex + 1];
                                resultBuffer[pixelIndex + 2] = sourceBuffer[pixelIndex + 2];
                                if (bytesPerPixel == 4)
                                    resultBuffer[pixelIndex + 3] = sourceBuffer[pixelIndex + 3];
                            }
                        }
                        else
                        {
                            // 非文字区域直接复制，不处理
                            resultBuffer[pixelIndex] = sourceBuffer[pixelIndex];
                            resultBuffer[pixelIndex + 1] = sourceBuffer[pixelIndex + 1];
                            resultBuffer[pixelIndex + 2] = sourceBuffer[pixelIndex + 2];
                            if (bytesPerPixel == 4)
                                resultBuffer[pixelIndex + 3] = sourceBuffer[pixelIndex + 3];
                        }
                    }
                }

                // The whole buffer is written back at once, and both bitmaps are unlocked only
                // after that, because Scan0 is valid only while a bitmap is locked.
                System.Runtime.InteropServices.Marshal.Copy(resultBuffer, 0, resultData.Scan0, stride * result.Height);

                source.UnlockBits(sourceData);
                result.UnlockBits(resultData);

                return result;
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("字体增强处理异常", ex.Message);
                // The fallback is a fresh copy, so callers can dispose source in either case.
                return new Bitmap(source); // 发生异常时返回原图
            }
        }
        #endregion

        #region 切边
        /// <summary>
        /// 图片切条（成功）
        /// </summary>
        /// <param name="image"></param> 
        /// <returns></returns>
        public static Bitmap CropImage(Image image, int definition = 255)
        {
            //转换成位图，方便我们算边界坐标，
            var bitmap = new Bitmap(image);
            //最大宽度
            var maxWidth = bitmap.Width;
            //最大高度
            var maxHeight = bitmap.Height;

            // top and left start past the far edge and can only shrink toward content. bottom and
            // right start at 0 and only grow.
            int top = bitmap.Height, left = bitmap.Width, bottom = 0,
            right = 0;
            //先横着扫
            for (var row = 0; row < maxHeight; ++row)
            {
                // Any pixel that is not opaque white counts as content. Its row and column update
                // the bounding box.
                for (var col = 0; col < maxWidth; ++col)
                {
                    // GetPixel is slow and is called once for each pixel, so large page images
                    // take a long time here.
                    if (!IsTransparent(bitmap.GetPixel(col, row)))
                    {//判断颜色退出邻居判定,颜色要和透明区分开
                        if (row < top)
                        {
                            top = row;//获得顶部坐标
                        }
                        if (row > bottom)
                        {
                            bottom = row;//获得底部坐标
                        }
                        // left only moves when col + 1 is inside the image, so content in the last
                        // column never sets the left edge.
                        if (col < left)
                        {
                            //定位左边时判断下邻居
                            if (IsInsideImage(bitmap, col + 1, row))
                                left = col;//获得左边坐标，找非白色，挨着的邻居，必须不是白色
                        }
                        // right only moves when row + 1 is inside the image, so content found only
                        // in the bottom row never sets the right edge. An all-white image leaves
                        // top = Height and right = 0, and the final rectangle is then invalid.
                        if (col > right)
                        {
                            if (IsInsideImage(bitmap, col, row + 1))
                                right = col;//获得右边坐标
                        }
                    }
                }
            }
            /*底部区域操作去掉，截断内容图片区域，但是这时数组名单、合计小金额填补空白*/
            // 裁剪区域
            Rectangle rectangle = Rectangle.FromLTRB(left, top, right, bottom);
            //按矩形裁剪
            var bmp1Scale = bitmap.Clone(rectangle, bitmap.PixelFormat);
            //如果这里是个空白，那么报错了.尝试（0,0,1,1）
            return bmp1Scale;
        }
        /// <summary>
        /// 图片切条（修复生成黑色图片的问题,效果不好）
        /// </summary>
        /// <param name="bitmap"></param> 
        /// <returns></returns>
        public static Bitmap CropImage1(Bitmap bitmap, int definition = 255)
        {
            // 保留原图像
            Bitmap originalCopy = bitmap.Clone(new Rectangle(0, 0, bitmap.Width, bitmap.Height), bitmap.PixelFormat);

            // Binarizes the bitmap it was given in place and then returns a cropped clone. The
            // caller's bitmap is changed as well.
            System.Drawing.Imaging.BitmapData bmData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
               System.Drawing.Imaging.ImageLockMode.WriteOnly, bitmap.PixelFormat);



            // The absolute stride sizes the buffer, and the signed stride is used for offsets
            // below.
            int stride = Math.Abs(bmData.Stride);
            byte[] pixelBuffer = new byte[stride * bitmap.Height];

            // The buffer is filled once. Bytes that are not overwritten keep whatever this copy
            // put there when the buffer is written back.
            System.Runtime.InteropServices.Marshal.Copy(bmData.Scan0, pixelBuffer, 0, stride * bitmap.Height);


            // Same bounding-box start as CropImage: top and left begin past the far edge, and
            // bottom and right begin at 0.
            int maxWidth = bitmap.Width;
            int maxHeight = bitmap.Height;
            int top = bitmap.Height;
            int left = bitmap.Width;
            int bottom = 0;
            int right = 0;

            //先横着扫
            for (var row = 0; row < maxHeight; ++row)
            {
                for (var col = 0; col < maxWidth; ++col)
                {
                    // Colors are read from the untouched copy, so the white test and the threshold
                    // always see original values and never the black or white already written.
                    Color color = originalCopy.GetPixel(col, row);//不适合用于锁定位模式的高效顺序像素访问，SetPixel和GetPixel函数专门用来访问单个的像素值，不需要顺序访问连续的像素；(ARGB)
                    // The bounding box uses the original colors, before thresholding, so pixels
                    // that are whitened below can still widen the crop.
                    if (!IsTransparent(color))
                    {//判断颜色退出邻居判定,颜色要和透明区分开
                        if (row < top)
                        {
                            top = row;//获得顶部坐标
                        }
                        if (row > bottom)
                        {
                            bottom = row;//获得底部坐标
                        }
                        // Same edge rules as CropImage: left needs col + 1 inside the image, and
                        // right needs row + 1 inside the image.
                        if (col < left)
                        {
                            //定位左边时判断下邻居
                            if (IsInsideImage(bitmap, col + 1, row))
                                left = col;//获得左边坐标，找非白色，挨着的邻居，必须不是白色
                        }
                        if (col > right)
                        {
                            if (IsInsideImage(bitmap, col, row + 1))
                                right = col;//获得右边坐标
                        }
                    }
                    // Only bytes 0 to 2 are written, so a 32-bit alpha byte keeps its original
                    // value.
                    int offset = row * bmData.Stride + col * (Image.GetPixelFormatSize(bitmap.PixelFormat) / 8);
                    // The weights add up to 1.0, so a grey of (200,200,200) has luminance 200.
                    // With the default definition of 255, every pixel that is not pure white turns
                    // black. A definition of 0 makes every pixel white.
                    if (definition != 0 && (color.R * 0.29891f + color.G * 0.58661f + color.B * 0.11448) < definition)
                    {
                        // 黑色，原本的颜色330000109，AARRGGBB
                        pixelBuffer[offset] = 0;
                        pixelBuffer[offset + 1] = 0;
                        pixelBuffer[offset + 2] = 0;
                    }
                    else
                    {
                        // 白色，原本的颜色
                        pixelBuffer[offset] = 255;
                        pixelBuffer[offset + 1] = 255;
                        pixelBuffer[offset + 2] = 255;
                    }
                }
            }

            // The binarized pixels are written back before cropping, so the clone below holds
            // black-and-white data.
            System.Runtime.InteropServices.Marshal.Copy(pixelBuffer, 0, bmData.Scan0, stride * bitmap.Height);
            bitmap.UnlockBits(bmData);



            /*底部区域操作去掉，截断内容图片区域，但是这时数组名单、合计小金额填补空白*/
            // 裁剪区域
            Rectangle rectangle = Rectangle.FromLTRB(left, top, right, bottom);
            //按矩形裁剪
            var bmp1Scale = bitmap.Clone(rectangle, bitmap.PixelFormat);
            //如果这里是个空白，那么报错了.尝试（0,0,1,1）
            return bmp1Scale;
        }
        /// <summary>
        /// 判断颜色是不是透明的
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        private static bool IsTransparent(Color color)
        {
            // Color.Name of a pixel read from a bitmap is its ARGB value in hex. Only fully opaque
            // white (A, R, G and B all 255) matches, so near-white pixels count as content.
            return color.Name == "ffffffff";
        }
        /// <summary>
        /// Bounds check used by the crop methods to limit edge updates. x and y must lie within [0,
        /// Width) and [0, Height).
        /// </summary>
        private static bool IsInsideImage(Bitmap bmp, int x, int y)
        {
            // A negative index or one equal to the size is outside. For a 100-pixel-wide image, x
            // = 99 is inside and x = 100 is not.
            if (x >= 0 && x < bmp.Width && y >= 0 && y < bmp.Height)
                return true;
            return false;
        }
        public static void SetPixelFast(Bitmap bitmap, int x, int y, Color color)
        {
            // Locks and copies the whole bitmap to change one pixel, so every call costs a full
            // image copy in both directions.
            System.Drawing.Imaging.BitmapData bmData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                System.Drawing.Imaging.ImageLockMode.WriteOnly, bitmap.PixelFormat);
            //bmData.Scan0 是内存中bitmap数组的开始处。分配奇数宽度bitmap的时候，可能在扫描线（scan line）末尾有额外的空间。Format32BppRgb y多少倍b的图像没有额外的空间。有额外空间时内存中bitmap的宽度可能大于图像的宽度。如果有额外空间，扫描线的宽度可能是图像宽度的4（int）的倍数
            int stride = Math.Abs(bmData.Stride);
            byte[] pixelBuffer = new byte[stride * bitmap.Height];

            System.Runtime.InteropServices.Marshal.Copy(bmData.Scan0, pixelBuffer, 0, stride * bitmap.Height);
            // Example for a 24-bit image 101 pixels wide: the stride is 304 (303 bytes rounded up
            // to a multiple of 4), so pixel (10,2) starts at 2*304 + 10*3 = 638.
            int offset = y * bmData.Stride + x * (Image.GetPixelFormatSize(bitmap.PixelFormat) / 8);
            // Bytes are stored in blue, green, red (and alpha) order. Other pixel formats are
            // copied back unchanged.
            if (bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
            {
                pixelBuffer[offset] = color.B;
                pixelBuffer[offset + 1] = color.G;
                pixelBuffer[offset + 2] = color.R;
            }
            else if (bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                pixelBuffer[offset] = color.B;
                pixelBuffer[offset + 1] = color.G;
                pixelBuffer[offset + 2] = color.R;
                pixelBuffer[offset + 3] = color.A;
            }

            // The whole buffer is written back, which also rewrites the untouched pixels with
            // their own values.
            System.Runtime.InteropServices.Marshal.Copy(pixelBuffer, 0, bmData.Scan0, stride * bitmap.Height);
            bitmap.UnlockBits(bmData);
        }
        #endregion

        #region 图片黑白
        //获取图片黑
        public static Bitmap GetImage(Image image, int definition = 255)
        {
            // Works on a new copy with GetPixel and SetPixel, so the input image is left
            // unchanged.
            var bitmap = new Bitmap(image);

            //最大宽度
            int width = bitmap.Width;
            //最大高度
            int maxHeight = bitmap.Height;
            for (var row = 0; row < maxHeight; ++row)
            {
                for (var col = 0; col < width; ++col)
                {
                    Color color = bitmap.GetPixel(col, row);//不适合用于锁定位模式的高效顺序像素访问，SetPixel和GetPixel函数专门用来访问单个的像素值，不需要顺序访问连续的像素；(ARGB)
                    // Same luminance rule as CropImage1: with the default of 255, only pure white
                    // stays white.
                    if (definition != 0 && (color.R * 0.29891f + color.G * 0.58661f + color.B * 0.11448) < definition)
                    {
                        // FromArgb with three values sets alpha to 255, so transparent pixels
                        // become opaque black or white.
                        bitmap.SetPixel(col, row, Color.FromArgb(0, 0, 0));
                    }
                    else
                    {
                        bitmap.SetPixel(col, row, Color.FromArgb(255, 255, 255));
                    }
                }
            }
            return bitmap;
        }
        //获取图片黑(验证效率比较高)
        public static Bitmap GetImage1(Bitmap bitmap, int definition = 255)
        {
            // 保留原图像
            Bitmap originalCopy = bitmap.Clone(new Rectangle(0, 0, bitmap.Width, bitmap.Height), bitmap.PixelFormat);

            // Faster form of GetImage that works on the locked buffer. It changes the caller's
            // bitmap in place and returns a separate clone of the result.
            System.Drawing.Imaging.BitmapData bmData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
               System.Drawing.Imaging.ImageLockMode.WriteOnly, bitmap.PixelFormat);
            //bmData.Scan0 是内存中bitmap数组的开始处。分配奇数宽度bitmap的时候，可能在扫描线（scan line）末尾有额外的空间。Format32BppRgb y多少倍b的图像没有额外的空间。有额外空间时内存中bitmap的宽度可能大于图像的宽度。如果有额外空间，扫描线的宽度可能是图像宽度的4（int）的倍数
            int stride = Math.Abs(bmData.Stride);
            byte[] pixelBuffer = new byte[stride * bitmap.Height];

            System.Runtime.InteropServices.Marshal.Copy(bmData.Scan0, pixelBuffer, 0, stride * bitmap.Height);

            //最大宽度
            int width = bitmap.Width;
            //最大高度
            int maxHeight = bitmap.Height;
            for (var row = 0; row < maxHeight; ++row)
            {
                for (var col = 0; col < width; ++col)
                {
                    // Reads from the copy taken before locking, since the original bitmap is
                    // locked while its bytes are rewritten.
                    Color color = originalCopy.GetPixel(col, row);//不适合用于锁定位模式的高效顺序像素访问，SetPixel和GetPixel函数专门用来访问单个的像素值，不需要顺序访问连续的像素；(ARGB)
                    int offset = row * bmData.Stride + col * (Image.GetPixelFormatSize(bitmap.PixelFormat) / 8);
                    // Same threshold rule and byte layout as CropImage1. Alpha bytes of 32-bit
                    // images are not touched.
                    if (definition != 0 && (color.R * 0.29891f + color.G * 0.58661f + color.B * 0.11448) < definition)
                    {
                        // 黑色，原本的颜色330000109，AARRGGBB
                        pixelBuffer[offset] = 0;
                        pixelBuffer[offset + 1] = 0;
                        pixelBuffer[offset + 2] = 0;
                    }
                    else
                    {
                        // 白色，原本的颜色
                        pixelBuffer[offset] = 255;
                        pixelBuffer[offset + 1] = 255;
                        pixelBuffer[offset + 2] = 255;
                    }
                }
            }

            // The changes must be written back and the bitmap unlocked before Clone, because a
            // locked bitmap cannot be cloned.
            System.Runtime.InteropServices.Marshal.Copy(pixelBuffer, 0, bmData.Scan0, stride * bitmap.Height);
            bitmap.UnlockBits(bmData);
            // The returned clone is independent of the input, though both now hold the same
            // black-and-white pixels.
            Bitmap bmp1Scale = bitmap.Clone(new Rectangle(0, 0, bitmap.Width, bitmap.Height), bitmap.PixelFormat);
            return bmp1Scale;
        }


        /// <summary>
        /// 高质量抖动算法 - 专门优化打印效果
        /// </summary>
        /// <param name="source">原始图像</param>
        /// <returns>打印优化后的图像</returns>
        public static Bitmap ApplyFloydSteinberg(Bitmap source)
        {
            // Error diffusion on a copy. Each pixel becomes pure black or white, and its rounding
            // error is added to neighbours that have not been visited yet.
            int width = source.Width;
            int height = source.Height;
            // The input is left unchanged. Neighbours that receive error are rewritten as grey by
            // ColorFromError before their turn to be thresholded.
            Bitmap result = new Bitmap(source);

            // Floyd-Steinberg误差扩散算法（优化打印）
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Reads from result, so the value already includes error passed on from
                    // earlier pixels.
                    Color originalColor = result.GetPixel(x, y);
                    // A gray of exactly 128 is not above the threshold and becomes black.
                    int gray = (int)(originalColor.R * 0.3 + originalColor.G * 0.59 + originalColor.B * 0.11);

                    // 阈值改为128，更适合打印
                    int threshold = 128;
                    int error = 0;

                    if (gray > threshold)
                    {
                        result.SetPixel(x, y, Color.White);
                        // Example: gray 200 becomes white with error -55. The right neighbour then
                        // gets -55*7/16, which integer division truncates to -24.
                        error = gray - 255;
                    }
                    else
                    {
                        result.SetPixel(x, y, Color.Black);
                        error = gray;
                    }

                    // 误差扩散到相邻像素
                    if (x < width - 1)
                        result.SetPixel(x + 1, y, ColorFromError(result.GetPixel(x + 1, y), error * 7 / 16));
                    // The 7/16, 3/16, 5/16 and 1/16 shares go right, down-left, down and
                    // down-right. Each is applied only when that neighbour exists, so error at the
                    // borders is dropped.
                    if (x > 0 && y < height - 1)
                        result.SetPixel(x - 1, y + 1, ColorFromError(result.GetPixel(x - 1, y + 1), error * 3 / 16));
                    if (y < height - 1)
                        result.SetPixel(x, y + 1, ColorFromError(result.GetPixel(x, y + 1), error * 5 / 16));
                    if (x < width - 1 && y < height - 1)
                        result.SetPixel(x + 1, y + 1, ColorFromError(result.GetPixel(x + 1, y + 1), error * 1 / 16));
                }
            }

            return result;
        }

        /// <summary>
        /// Turns a color into grey, adds the error and clamps to 0..255. Example: neighbour gray
        /// 250 plus error 20 gives 270, which is clamped to 255.
        /// </summary>
        private static Color ColorFromError(Color originalColor, int error)
        {
            // 根据误差调整颜色
            int newGray = (int)(originalColor.R * 0.3 + originalColor.G * 0.59 + originalColor.B * 0.11);
            newGray += error;

            // Clamping keeps the values valid for FromArgb, which throws for components outside
            // 0..255.
            newGray = Math.Max(0, Math.Min(255, newGray));
            return Color.FromArgb(newGray, newGray, newGray);
        }
        #endregion
        /// <summary>
        /// Office文件转pdf格式
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private static string PDFPath(string filePath)
        {
                // Uploads filePath as a multipart form and downloads the returned PDF into the
                // document folder. It returns the local path, or an empty string when the server
                // or the download fails.
                string FilePath = string.Empty;
            try
            {
                // The endpoint is built from the configured server address.
                string requestUrl = MultiLingual.Default.ServerUrl+"/api/tem.app_public/fileToPdf";
                var time_stamp = Tools.UploadToQiniuCloud.GettimeStamp(DateTime.Now);
                // The signature is derived from the app id, this timestamp and the app key. The
                // same timestamp is sent in the form so the two values belong together.
                var signature = PublicTool.HeplerClass.Post.SHA(PublicTool.HeplerClass.Post.GetStringMd5(PublicTool.HeplerClass.Post.appID, time_stamp, PublicTool.HeplerClass.Post.appKey));
                var appid = PublicTool.HeplerClass.Post.appID;
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(requestUrl);
                request.Method = "POST";
                // The boundary comes from the current tick count in hex, so it differs between
                // requests. It must not appear inside the file bytes.
                var boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                request.Headers.Add("platform", "windows");
                request.Headers.Add("language", "cn");
                request.Headers.Add("token", "123");

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.AppendLine("--" + boundary);
                sb.AppendLine("Content-Disposition: form-data; name=\"time_stamp\"");
                sb.AppendLine();
                sb.AppendLine(time_stamp);

                sb.AppendLine("--" + boundary);
                sb.AppendLine("Content-Disposition: form-data; name=\"signature\"");
                sb.AppendLine();
                sb.AppendLine(signature);

                sb.AppendLine("--" + boundary);
                sb.AppendLine("Content-Disposition: form-data; name=\"appid\"");
                sb.AppendLine();
                sb.AppendLine(appid);

                sb.AppendLine("--" + boundary);
                // Only the file name is sent, not the folder. The file's bytes follow right after
                // the blank line this part ends with.
                sb.AppendLine("Content-Disposition: form-data; name=\"file\"; filename=\"" + System.IO.Path.GetFileName(filePath) + "\"");
                sb.AppendLine("Content-Type: application/octet-stream");
                sb.AppendLine();

                // AppendLine uses the platform line ending, which is \r\n on Windows, as multipart
                // bodies require.
                byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(sb.ToString());
                byte[] fileBytes = System.IO.File.ReadAllBytes(filePath);
                // The leading \r\n ends the file part, and the trailing "--" closes the form.
                byte[] boundaryBytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");

                // The length must be exact, since the body is written in three pieces with no
                // chunking.
                request.ContentLength = postBytes.Length + fileBytes.Length + boundaryBytes.Length;

                // Header, file and trailer are written in that order, and disposing the stream
                // completes the request body.
                using (var requestStream = request.GetRequestStream())
                {
                    requestStream.Write(postBytes, 0, postBytes.Length);
                    requestStream.Write(fileBytes, 0, fileBytes.Length);
                    requestStream.Write(boundaryBytes, 0, boundaryBytes.Length);
                }
                using (var response = (System.Net.HttpWebResponse)request.GetResponse())
                {
                    using (System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream()))
                    {
                        string result = reader.ReadToEnd();
                        // The reply is expected as JSON with a code and data.url. A reply that
                        // cannot be parsed throws and is logged by the catch below.
                        var jsonData = Newtonsoft.Json.JsonConvert.DeserializeObject<PublicTool.HeplerClass.Post.ToPdfRoot>(result);
                        // Only code 200 leads to a download. Any other code shows a load-failure
                        // message and returns an empty string.
                        if (jsonData.code == 200)
                        {
                            // Downloaded files go to a document folder beside the executable.
                            FilePath = System.Windows.Forms.Application.StartupPath + "\\document\\";//照片缓存路径
                            if (!System.IO.Directory.Exists(FilePath))
                                System.IO.Directory.CreateDirectory(FilePath);
                            else
                            {
                                // An existing folder is handed to FileOperation.DelectDir before
                                // the new file is saved. A new folder is just created.
                                PublicTool.HeplerClass.FileOperation.DelectDir(FilePath);
                            }

                            // The local name is the last part of the returned URL.
                            FilePath = FilePath + System.IO.Path.GetFileName(jsonData.data.url);
                            // A failed download clears the result, so EnsurePdfFilePath reports
                            // failure.
                            if (!PublicTool.HeplerClass.HttpDown.HttpDownload(jsonData.data.url, FilePath))
                            {
                                FilePath = string.Empty;
                            }
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(MultiLingual.PublicLanguage._LoadFail, MultiLingual.PublicLanguage._Prompt, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                        }                       
                    }
                }
            }
            catch (Exception ex)
            {
                // Network, file and parse errors are only logged. FilePath may already hold a
                // folder or file path, and the caller's File.Exists check rejects it when nothing
                // was saved.
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            }
            return FilePath;
        }

        #region 等待PDF加载中
        /// <summary>   
        /// 等待框，过程
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="beforeaction"></param>
        /// <param name="afteraction"></param>
        /// <param name="intPtr"></param>
        public static void FWaitingMethod(System.Windows.Forms.IWin32Window owner, Func<bool> beforeaction, Action<IAsyncResult> afteraction, IntPtr intPtr)
        {
            // Shows a modal waiting form over a screenshot of the window behind intPtr while
            // beforeaction runs on a background thread. The form closes after afteraction has run.
            // Any exception is swallowed, including one from capturing the screen.
            try
            {
                using (Administration.Forms.FWaiting frm = new Administration.Forms.FWaiting(owner, MultiLingual.PublicLanguage._Loading))
                {
                    // The form takes the capture's size and uses it as its background, so it
                    // covers the captured window.
                    var img2 = ScreenCapture.CaptureActiveWindow(intPtr);
                    frm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                    frm.Size = img2.Size;
                    // Example: a 1000 x 800 capture gives the point ((1000-677)/2+26,
                    // (800-431)/2+80) = (187, 264) with integer division.
                    frm.SetPoint = new System.Drawing.Point((img2.Width - 357 - 320) / 2 + 26, (img2.Height - 205 - 226) / 2 + 80);
                    frm.SetBg = img2;

                    // Delegate BeginInvoke runs the work on a thread-pool thread. Any exception
                    // from beforeaction is turned into a false result.
                    new Func<bool>(() =>
                    {
                        try
                        {
                            return beforeaction.Invoke();
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                    }
                    ).BeginInvoke(new AsyncCallback(ar =>
                    {
                        // afteraction gets the IAsyncResult, whose AsyncState is the waiting form
                        // passed as the last BeginInvoke argument.
                        afteraction.Invoke(ar);
                        //等待进度条走完，才关闭等待框
                        System.Threading.Thread.Sleep(500);
                        (ar.AsyncState as Administration.Forms.FWaiting).DialogResult = System.Windows.Forms.DialogResult.OK;
                    }), frm);
                    // Blocks the calling thread until the callback sets DialogResult. The using
                    // statement then disposes the form.
                    frm.ShowDialog();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>   
        /// 等待框，过程
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="beforeaction"></param>
        /// <param name="afteraction"></param>
        /// <param name="intPtr"></param>
        public static void FWaitingMethod1(System.Windows.Forms.IWin32Window owner, Func<bool> beforeaction, Action<IAsyncResult> afteraction, IntPtr intPtr)
        {
            // Same flow as FWaitingMethod; only the point passed to SetPoint is different.
            try
            {
                using (Administration.Forms.FWaiting frm = new Administration.Forms.FWaiting(owner, MultiLingual.PublicLanguage._Loading))
                {
                    var img2 = ScreenCapture.CaptureActiveWindow(intPtr);
                    frm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                    frm.Size = img2.Size;
                    // Uses the offsets that would centre a span 320 wide and 226 tall. Example: a
                    // 1000 x 800 capture gives (340, 287).
                    frm.SetPoint = new System.Drawing.Point((img2.Width - 320) / 2, (img2.Height - 226) / 2);

                    frm.SetBg = img2;

                    // beforeaction runs on a thread-pool thread, and any exception from it becomes
                    // a false result.
                    new Func<bool>(() =>
                    {
                        try
                        {
                            return beforeaction.Invoke();
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                    }
                    ).BeginInvoke(new AsyncCallback(ar =>
                    {
                        afteraction.Invoke(ar);
                        //等待进度条走完，才关闭等待框
                        System.Threading.Thread.Sleep(500);
                        (ar.AsyncState as Administration.Forms.FWaiting).DialogResult = System.Windows.Forms.DialogResult.OK;
                    }), frm);
                    // Returns only after the callback has run afteraction, waited 500 ms and set
                    // DialogResult.
                    frm.ShowDialog();
                }
            }
            catch (Exception)
            {
            }
        }


        #endregion
    }
}
