/*
 * Represents an RFID element on the drawing surface as a rectangle-based object. It holds
 * data-source settings, a ComRFID configuration and two bitmaps: one drawn normally and one drawn
 * while selected. Draw and NorviTraDraw stretch a bitmap into the object's rectangle. SaveToXML
 * and LoadFromXML write and read the same element names in the same order, then pass the node to
 * ComRFID and finally to the base class. The bitmaps are never written to XML; they are rebuilt
 * from the drawing resources when loading.
 */
using System;
using System.Globalization;
using DrawToolLib.Componet;
using System.Xml;
using DrawToolLib.Hepler;
using System.Runtime.Serialization;
using System.Drawing;

namespace DrawToolLib
{
    public class DrawRFID : DrawRectangle
    {
        #region Constants

        /// <summary>
        /// These names serve as XML element names, and with the order number appended they serve as
        /// stream keys.
        /// </summary>
        protected const string entryType = "Type";
        protected const string entryData = "Data";
        protected const string entryDataPosition = "DataPosition";
        protected const string entryDataType = "DataType";
        protected const string entryRetry = "Retry";
        protected const string entryRFID = "RFID";
        protected const string entryImagen = "Imagen";
        protected const string entryImages = "Images";

        #endregion

        #region Variables

        /// <summary>
        /// imagen is the unselected picture and images is the selected one.
        /// </summary>
        private Bitmap imagen;
        private Bitmap images;

        #endregion

        #region Properties

        public Bitmap Imagen
        {
            get { return imagen; }
            set { imagen = value; }
        }

        public Bitmap Images
        {
            get { return images; }
            set { images = value; }
        }

        public int DataSourceType { get; set; }

        public string Data { get; set; }

        public int DataPosition { get; set; }

        public int DataType { get; set; }

        public int Retry { get; set; }

        #endregion

        /// <summary>
        /// Starts as a 1x1 rectangle at the origin; Clone builds on this and then copies the
        /// settings over.
        /// </summary>
        public DrawRFID() : this(0, 0, 1, 1)
        {
        }

        /// <summary>
        /// Created with the object, so LoadFromXML and Clone can fill it in place without a null
        /// check.
        /// </summary>
        public ComRFID RFID = new ComRFID();

        #region Constructors

        /// <summary>
        /// Each instance gets its own Bitmap objects built from the resources, and its KeyName is
        /// set to the RFID entry name before Initialize runs.
        /// </summary>
        public DrawRFID(int x, int y, int width, int height)
        {
            Rectangle = new Rectangle(x, y, width, height);
            KeyName = entryRFID;
            Imagen = new Bitmap(DrawResource.RFID_n);
            Images = new Bitmap(DrawResource.RFID_s);
            Initialize();
        }

        #endregion

        #region Methods

        public override DrawObject Clone()
        {
            var drawRFID = new DrawRFID();
            drawRFID.DataSourceType = DataSourceType;
            drawRFID.Data = Data;
            drawRFID.DataPosition = DataPosition;
            drawRFID.DataType = DataType;
            drawRFID.Retry = Retry;

            // The clone gets its own ComRFID, copied through its XML form, so a change made
            // through either object's RFID stays with that object.
            var rfidDoc = new XmlDocument();
            var rfidNode = rfidDoc.CreateElement(entryRFID);
            rfidDoc.AppendChild(rfidNode);
            RFID.SaveToXML(rfidNode);
            drawRFID.RFID.LoadFromXML(rfidNode);

            drawRFID.DataSourceList = UtilsHelper.CloneDataSourceList(DataSourceList);

            // Base-class fields are filled after the RFID-specific state.
            FillDrawObjectFields(drawRFID);

            return drawRFID;
        }

        public override void Draw(Graphics g, int point)
        {

            // Only imagen is checked, and when it is null both bitmaps are recreated, so images is
            // expected to be non-null whenever imagen is.
            if (imagen == null)
            {
                imagen = new Bitmap(DrawResource.RFID_n);
                images = new Bitmap(DrawResource.RFID_s);
            }

            // The chosen bitmap is stretched to whatever rectangle GetNormalizedRectangle returns
            // for Rectangle.
            if (Selected)
                g.DrawImage(images, GetNormalizedRectangle(Rectangle));
            else
                g.DrawImage(imagen, GetNormalizedRectangle(Rectangle));

		}

        /// <summary>
        /// Always draws the unselected bitmap, shifted by point. For example, a rectangle at
        /// (10,20) sized 30x40 with point (5,5) is drawn at (15,25) sized 30x40.
        /// </summary>
        public override void NorviTraDraw(Graphics g, Point point)
        {
            if (imagen == null)
                imagen = new Bitmap(DrawResource.RFID_n);

            g.DrawImage(imagen, GetNormalizedRectangle(
                                      new Rectangle(Rectangle.X + point.X,
                                          Rectangle.Y + point.Y,
                                          Rectangle.Width, Rectangle.Height)));

        }

        /// <summary>
        /// The body is empty, so Move leaves Rectangle unchanged.
        /// </summary>
        public override void Move(int deltaX, int deltaY)
        {

        }               

        public override void SaveToStream(SerializationInfo info, int orderNumber)
        {
            // Each key is the entry name followed by orderNumber; for orderNumber 3 this gives
            // "Retry3". Invariant culture keeps the digits independent of locale.
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDataSourceType, orderNumber), DataSourceType);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryData, orderNumber), Data);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDataPosition, orderNumber), DataPosition);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDataType, orderNumber), DataType);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryRetry, orderNumber), Retry);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryRFID, orderNumber), RFID);            

            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryImagen, orderNumber), Imagen);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryImages, orderNumber), Images);
            base.SaveToStream(info, orderNumber);
        }

        public override void LoadFromStream(SerializationInfo info, int orderNumber)
        {

        }

        /// <summary>
        /// The write order here matches the read order in LoadFromXML, and ComRFID adds its own
        /// elements into the same node.
        /// </summary>
        public override void SaveToXML(XmlElement node)
        {

            XmlDocumentHelper.AddXmlElement(node, entryDataSourceType, DataSourceType);
            XmlDocumentHelper.AddXmlElement(node, entryData, Data);
            XmlDocumentHelper.AddXmlElement(node, entryDataPosition, DataPosition);
            XmlDocumentHelper.AddXmlElement(node, entryDataType, DataType);
            XmlDocumentHelper.AddXmlElement(node, entryRetry, Retry);
            XmlDocumentHelper.AddDataSourceList2Xml(node, entryDataSourceList, DataSourceList);

            RFID.SaveToXML(node);
            base.SaveToXML(node);
        }

        public override void LoadFromXML(XmlNode node, DrawArea drawarea)
        {
            // int.Parse throws on text that is not an integer, so a malformed value stops the load
            // before the RFID and base state are read.
            DataSourceType = int.Parse(XmlDocumentHelper.ReadXmlElement(node, entryDataSourceType));
            Data = XmlDocumentHelper.ReadXmlElement(node, entryData);
            DataPosition = int.Parse(XmlDocumentHelper.ReadXmlElement(node, entryDataPosition));
            DataType = int.Parse(XmlDocumentHelper.ReadXmlElement(node, entryDataType));
            Retry = int.Parse(XmlDocumentHelper.ReadXmlElement(node, entryRetry));

            // The XML carries no images, so fresh copies are taken from the resources.
            Imagen = new Bitmap(DrawResource.RFID_n);
            Images = new Bitmap(DrawResource.RFID_s);

            DataSourceList = XmlDocumentHelper.ReadDataSourceList2Xml(node, entryDataSourceList);

            RFID.LoadFromXML(node);

            base.LoadFromXML(node, drawarea);
        }

        /// <summary>
        /// The body is empty, so dragging a handle does not resize the object.
        /// </summary>
        public override void MoveHandleTo(Point point, int handleNumber)
        {
        }

        /// <summary>
        /// The body is empty, so no tracker is drawn for this object.
        /// </summary>
        public override void DrawTracker(Graphics g)
        {
        }
        #endregion

    }
}
