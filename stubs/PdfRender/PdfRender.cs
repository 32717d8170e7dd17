// Stand-ins for the PDF renderers O2S.Components.PDFRender4NET (PDFFile) and PdfiumViewer
// (PdfDocument), which no registry serves. Only the members that PublicTool calls; the pages are
// rendered by Docnet.Core, which wraps PDFium.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Models;
using Docnet.Core.Readers;

namespace PdfRender
{
    /// <summary>Renders pages of one PDF file through Docnet.Core.</summary>
    internal sealed class DocnetFile
    {
        private readonly byte[] file;

        /// <summary>
        /// The file is read through the managed file API, which takes a path written with '\'
        /// under Mono (MONO_IOMAP); PDFium's own file access would not.
        /// </summary>
        public DocnetFile(string path)
        {
            file = System.IO.File.ReadAllBytes(path);
            using (IDocReader reader = DocLib.Instance.GetDocReader(file, new PageDimensions(1.0)))
            {
                for (int i = 0; i < reader.GetPageCount(); i++)
                {
                    using (IPageReader page = reader.GetPageReader(i))
                        PageSizes.Add(new SizeF(page.GetPageWidth(), page.GetPageHeight()));
                }
            }
        }

        /// <summary>Page sizes in points (1/72 inch).</summary>
        public List<SizeF> PageSizes { get; } = new List<SizeF>();

        /// <summary>The page on white, scale times its size in points.</summary>
        public Bitmap Render(int pageIndex, double scale)
        {
            using (IDocReader reader = DocLib.Instance.GetDocReader(file, new PageDimensions(scale)))
            using (IPageReader page = reader.GetPageReader(pageIndex))
            {
                int width = page.GetPageWidth();
                int height = page.GetPageHeight();
                byte[] bgra = page.GetImage();
                using (Bitmap drawn = new Bitmap(width, height, PixelFormat.Format32bppArgb))
                {
                    BitmapData data = drawn.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                    for (int y = 0; y < height; y++)
                        Marshal.Copy(bgra, y * width * 4, data.Scan0 + y * data.Stride, width * 4);
                    drawn.UnlockBits(data);
                    Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.Clear(Color.White);
                        g.DrawImageUnscaled(drawn, 0, 0);
                    }
                    return bitmap;
                }
            }
        }
    }
}

namespace O2S.Components.PDFRender4NET
{
    public class PDFFile : IDisposable
    {
        private readonly PdfRender.DocnetFile file;

        private PDFFile(string path)
        {
            file = new PdfRender.DocnetFile(path);
        }

        public static PDFFile Open(string path)
        {
            return new PDFFile(path);
        }

        public int PageCount
        {
            get { return file.PageSizes.Count; }
        }

        /// <summary>Page pageIndex (from 0) at the given resolution.</summary>
        public Bitmap GetPageImage(int pageIndex, float dpi)
        {
            return file.Render(pageIndex, dpi / 72.0);
        }

        public void Dispose()
        {
        }
    }
}

namespace PdfiumViewer
{
    public enum PdfRotation
    {
        Rotate0,
        Rotate90,
        Rotate180,
        Rotate270
    }

    [Flags]
    public enum PdfRenderFlags
    {
        None = 0,
        Annotations = 0x1,
        ForPrinting = 0x800
    }

    public class PdfDocument : IDisposable
    {
        private readonly PdfRender.DocnetFile file;

        private PdfDocument(string path)
        {
            file = new PdfRender.DocnetFile(path);
        }

        public static PdfDocument Load(string path)
        {
            return new PdfDocument(path);
        }

        /// <summary>Page sizes in points.</summary>
        public IList<SizeF> PageSizes
        {
            get { return file.PageSizes.AsReadOnly(); }
        }

        /// <summary>Page (from 0) drawn width × height pixels, turned by rotate.</summary>
        public Image Render(int page, int width, int height, float dpiX, float dpiY, PdfRotation rotate, PdfRenderFlags flags)
        {
            Bitmap rendered = file.Render(page, width / (double)file.PageSizes[page].Width);
            if (rendered.Width != width || rendered.Height != height)
            {
                Bitmap sized = new Bitmap(rendered, width, height);
                rendered.Dispose();
                rendered = sized;
            }
            rendered.SetResolution(dpiX, dpiY);
            rendered.RotateFlip((RotateFlipType)(int)rotate);
            return rendered;
        }

        public void Dispose()
        {
        }
    }
}
