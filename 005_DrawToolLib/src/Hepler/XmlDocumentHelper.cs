namespace DrawToolLib.Hepler
{
    /// <summary>The label XML helper under the name the helpers here import; all of it is the global XmlDocumentHelper.</summary>
    public class XmlDocumentHelper : global::XmlDocumentHelper
    {
    }
}
