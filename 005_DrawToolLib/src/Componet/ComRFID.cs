using System;
using System.Xml;

namespace DrawToolLib.Componet
{
    /// <summary>
    /// RFID 写入设置: which memory bank the data goes to (DataPosition: 0 EPC, 1 TID, 2 USER) and
    /// whether the EPC protocol control word is written too. Saved in an RFID element of the
    /// object.
    /// </summary>
    [Serializable]
    public class ComRFID : ComBase
    {
        private const string entryRFID = "RFID";
        private const string entryCheProtocolControl = "CheProtocolControl";
        private const string entryProtocolControl = "ProtocolControl";
        private const string entryDataPosition = "DataPosition";

        /// <summary>Whether the protocol control setting applies.</summary>
        public bool CheProtocolControl { get; set; }

        /// <summary>0: always write the protocol control word with the EPC.</summary>
        public int ProtocolControl { get; set; }

        public int DataPosition { get; set; }

        public override void SaveToXML(XmlElement node)
        {
            XmlElement rfid = node.OwnerDocument.CreateElement(entryRFID);
            XmlDocumentHelper.AddXmlElement(rfid, entryCheProtocolControl, CheProtocolControl);
            XmlDocumentHelper.AddXmlElement(rfid, entryProtocolControl, ProtocolControl);
            XmlDocumentHelper.AddXmlElement(rfid, entryDataPosition, DataPosition);
            node.AppendChild(rfid);
        }

        public override void LoadFromXML(XmlNode node)
        {
            XmlNode rfid = node.SelectSingleNode(entryRFID);
            if (rfid == null)
                return;
            CheProtocolControl = Convert.ToBoolean(XmlDocumentHelper.ReadXmlElement(rfid, entryCheProtocolControl));
            ProtocolControl = int.Parse(XmlDocumentHelper.ReadXmlElement(rfid, entryProtocolControl));
            DataPosition = int.Parse(XmlDocumentHelper.ReadXmlElement(rfid, entryDataPosition));
        }
    }
}
