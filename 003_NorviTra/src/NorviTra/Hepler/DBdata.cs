/*
 * Loads report-definition XML into static dictionaries keyed by a counter that starts at 1.
 * ReadXML turns each /RPTS/ZD element into a map from its children's ZDNM attributes to their text
 * and stores it in dicxml. ReadPrt keeps only ZD elements that have a TYPE child with one of a
 * fixed set of values, stores each one's children by element name in dicprt, and retries the load
 * through decryption if the first load throws. Each method clears its target dictionary first, so
 * every call replaces the earlier contents.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace NorviTra.Hepler
{
    public class DBdata
    {
        public static Dictionary<string, string> listxml;

        public static Dictionary<int, Dictionary<string, string>> dicxml = new Dictionary<int, Dictionary<string, string>>();

        public static Dictionary<string, object> listprt; 

        public static Dictionary<int, Dictionary<string, object>> dicprt = new Dictionary<int, Dictionary<string, object>>();


        /// <summary>
        /// 读取XML文件中的ZD节点
        /// </summary>
        /// <param name="path">文件目录地址</param>
        public static void ReadXML(string path)
        {
            //清空字典
            dicxml.Clear();
            //创建XML文档
            XmlDocument xmlDoc = new XmlDocument();
            // With a null resolver, loading does not fetch external resources such as DTDs or
            // entities.
            xmlDoc.XmlResolver = null;
            //加载XML文档信息
            xmlDoc.Load(path);
            //获取文档根节点
            XmlElement root = xmlDoc.DocumentElement;
            //使用XPath查询节点ZD
            XmlNodeList nodelist = root.SelectNodes("/RPTS/ZD");
            // Every ZD node is counted, so dicxml keys run 1, 2, 3 in document order.
            int i = 0;
            //遍历ZD节点
            foreach (XmlNode node in nodelist)
            {
                i++;
                //清空字典复用
                listxml = new Dictionary<string, string>();
                for (int j = 0; j < node.ChildNodes.Count; j++)
                {
                    //将ZD节点中字段名和字段值存储到字典中
                    try
                    {
                        // A child with no attributes (such as a text node) or no ZDNM throws here,
                        // and so does a repeated ZDNM on Add. The empty catch skips that child, so
                        // the first value for a name is the one kept.
                        listxml.Add(node.ChildNodes[j].Attributes["ZDNM"].Value, node.ChildNodes[j].InnerText);
                    }
                    catch
                    {

                    }
                }
                //将字典保存到dicxml中
                dicxml.Add(i, listxml);
            }
        }

        public static void ReadPrt(string path)
        {
            dicprt.Clear();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            //加载XML文档信息
            try
            {
                xmlDoc.Load(path);
            }
            catch (Exception)
            {
                // The path is passed by ref, and the second Load uses whatever path it leaves. If
                // that load also fails, the exception propagates.
                EncryptionAssistant.GetDecryptFile(ref path);
                xmlDoc.Load(path);
            }
            //获取文档根节点
            XmlElement root = xmlDoc.DocumentElement;
            //使用XPath查询节点ZD
            XmlNodeList nodelist = root.SelectNodes("/RPTS/ZD[ZDNM != '']");
            int i = 0;
            //遍历ZD节点
            foreach (XmlNode node in nodelist)
            {
                // Set only when this node has a matching TYPE. Nodes without one are dropped.
                bool have = false;
                //清空字典复用
                listprt = new Dictionary<string, object>();
                for (int j = 0; j < node.ChildNodes.Count; j++)
                {
                    if (node.ChildNodes[j].Name == "NR")
                    {
                        // NR keeps its full OuterXml, markup included, not just its text.
                        listprt[node.ChildNodes[j].Name] = node.ChildNodes[j].OuterXml;
                        continue;
                    }

                    //将ZD节点中字段名和字段值存储到字典中
                    try
                    {
                        if (node.ChildNodes[j].Name == "DataSourceList")
                        {
                            listprt[node.ChildNodes[j].Name] = XmlDocumentHelper.ReadDataSourceList2Xml(node, "DataSourceList");
                        }
                        else if (node.ChildNodes[j].Name == "TableObject")
                        {
                            // A missing IsTable gives null, which is not "0", so the TableObject
                            // text is kept.
                            if (node.SelectSingleNode("IsTable")?.InnerText != "0")
                                listprt[node.ChildNodes[j].Name] = node.ChildNodes[j].InnerText;
                        }
                        else
                        {
                            // Indexer assignment means a repeated child name overwrites the
                            // earlier value, unlike ReadXML.
                            listprt[node.ChildNodes[j].Name] = node.ChildNodes[j].InnerText;
                        }
                    }
                    catch
                    {

                    }

                    /*修改行列后进入为绘制的表格进入此代码获取信息*/
                    if (node.ChildNodes[j].Name == "TYPE" && (node.ChildNodes[j].InnerText == "68" || node.ChildNodes[j].InnerText == "6C" || node.ChildNodes[j].InnerText == "7C" || node.ChildNodes[j].InnerText == "7E" || node.ChildNodes[j].InnerText == "80" || node.ChildNodes[j].InnerText == "0"))
                    {
                        if (node.ChildNodes[j].InnerText == "0")
                        {
                            // TYPE "0" replaces any stored TableObject text with the DrawTable
                            // result. A TableObject child that comes later can still overwrite it.
                            listprt["TableObject"] = new DrawToolLib.DrawTable().ReadDictionaryXml(node, "TableObject");
                        }
                        have = true;
                    }
                }
                if (have)
                {
                    // The counter advances only for kept nodes, so dicprt keys stay 1, 2, 3 even
                    // when nodes are skipped.
                    i++;
                    //将字典保存到dicprt中
                    dicprt.Add(i, listprt);
                }

            }
        }
    }
}
