using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Reads and writes the program's small XML files: single values by XPath, and lists of T
/// serialized as a whole file.
/// </summary>
public static class XmlHelper<T>
{
    /// <summary>
    /// Returns the text of the first node that xpath selects, or defaultValue when the file, the
    /// node or the XML itself is missing.
    /// </summary>
    public static string Read(string file, string xpath, string defaultValue)
    {
        try
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(file);
            XmlNode node = doc.SelectSingleNode(xpath);
            return node == null ? defaultValue : node.InnerText;
        }
        catch (Exception)
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// Sets the text of node/child, creating the file, the node and the child where they are
    /// missing.
    /// </summary>
    public static void Update(string file, string node, string child, string value)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        if (File.Exists(file))
        {
            doc.Load(file);
        }
        XmlNode parent = doc.SelectSingleNode("//" + node);
        if (parent == null)
        {
            parent = (XmlNode)doc.DocumentElement ?? doc;
            parent = parent.AppendChild(doc.CreateElement(node));
        }
        XmlNode element = parent.SelectSingleNode(child) ?? parent.AppendChild(doc.CreateElement(child));
        element.InnerText = value;
        // Written beside the file and then put in its place, so a reader never finds it half
        // written, nor emptied: Mono truncates a file that it then refuses to open for writing
        // because a reader has it open.
        string temp = file + ".tmp";
        doc.Save(temp);
        if (File.Exists(file))
            File.Replace(temp, file, null);
        else
            File.Move(temp, file);
    }

    /// <summary>
    /// Writes the list to file as XML, replacing what the file held.
    /// </summary>
    public static void EntityToXml(List<T> list, string file)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<T>));
        using (StreamWriter writer = new StreamWriter(file, false))
        {
            serializer.Serialize(writer, list);
        }
    }

    /// <summary>
    /// Reads back a list that EntityToXml wrote; null when the file is missing or can't be read.
    /// </summary>
    public static object XmlFileToEntityList(string file)
    {
        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<T>));
            using (StreamReader reader = new StreamReader(file))
            {
                return serializer.Deserialize(reader);
            }
        }
        catch (Exception)
        {
            return null;
        }
    }
}
