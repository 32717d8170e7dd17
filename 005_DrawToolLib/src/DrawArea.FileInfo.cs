using System;
using System.Xml;

namespace DrawToolLib
{
    public partial class DrawArea
    {
        /// <summary>
        /// 文件信息: the first element of a label file, naming the program and format version
        /// that wrote it and when. Nothing reads it back.
        /// </summary>
        public class FileInfo
        {
            private const string entryFileInfo = "FileInfo";
            private const string Version = "1.0";

            public void SaveToXml(XmlElement root)
            {
                XmlElement node = root.OwnerDocument.CreateElement(entryFileInfo);
                XmlDocumentHelper.AddXmlElement(node, "Application", "NorviTra");
                XmlDocumentHelper.AddXmlElement(node, "Version", Version);
                XmlDocumentHelper.AddXmlElement(node, "SaveTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                root.AppendChild(node);
            }
        }
    }
}
