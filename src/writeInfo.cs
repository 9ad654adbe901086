/*
 * Static helpers for two small XML files. One is a download list under a downLoadFile root, whose
 * itmes elements carry name, fileName, bool and time. The other is a folder history under a
 * saveList root, whose itmes carry name and time. Every change loads the whole file into an
 * XmlDocument, edits it and saves it back to the same path, while every read streams the file with
 * XmlTextReader and flattens each itmes element into one '|'-joined string. Times are DateTime.Now
 * in the current culture's default format and are compared as plain strings.
 */
using System;
using System.Xml;
using System.Collections;
using System.Linq;
using System.Runtime.CompilerServices;

namespace aIE
{
    /// <summary>
    /// Holds no state; every member is static and takes the file path as its first argument.
    /// </summary>
    class writeInfo
    {
        /// <summary>
        /// Overwrites the file with a single entry marked "false".
        /// </summary>
        // Download threads and the window write and read the list: one at a time.
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void writeFileXML(string filename, string name, string file)
        {
            XmlDocument myXmlDocument = new XmlDocument();
            XmlElement root = myXmlDocument.CreateElement("downLoadFile");
            myXmlDocument.AppendChild(root);
            XmlElement element = myXmlDocument.CreateElement("itmes");
            element.SetAttribute("name", name);
            element.SetAttribute("fileName", file);
            element.SetAttribute("bool", "false");
            // This exact time string is what delXmlItmesTime later compares against.
            element.SetAttribute("time", System.DateTime.Now.ToString());
            root.AppendChild(element);
            myXmlDocument.Save(filename);
        }

        /// <summary>
        /// A record with the same name and fileName only gets a fresh time and keeps its bool;
        /// otherwise a new record is appended with bool "false". On a static method the
        /// Synchronized attribute locks on the writeInfo type, so it excludes the other methods
        /// that carry the attribute, but not the unmarked ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void inserXML(string filename, string name, string file)
        {
            XmlDocument myXmlDocument = new XmlDocument();
            // A null resolver keeps Load from fetching external resources such as a DTD; a missing
            // downLoadFile root makes the SelectSingleNode result null.
            myXmlDocument.XmlResolver = null;
            myXmlDocument.Load(filename);
            XmlNodeList all = myXmlDocument.SelectSingleNode("downLoadFile").ChildNodes;

            foreach (XmlNode node in all)
            {
                XmlElement fileElem = (XmlElement)node;
                if (fileElem.GetAttribute("name") == name && fileElem.GetAttribute("fileName") == file)
                {
                    fileElem.SetAttribute("time",System.DateTime.Now.ToString());
                    myXmlDocument.Save(filename);
                    return;
                }
            }
            XmlNode root = myXmlDocument.SelectSingleNode("downLoadFile");
            XmlElement newnode = myXmlDocument.CreateElement("itmes");
            newnode.SetAttribute("name", name);
            newnode.SetAttribute("fileName", file);
            newnode.SetAttribute("bool", "false");
            newnode.SetAttribute("time", System.DateTime.Now.ToString());
            root.AppendChild(newnode);
            myXmlDocument.Save(filename);
        }

        /// <summary>
        /// Sets bool to "true" on the first record with the given name only, then saves; when
        /// nothing matches, the file is not written.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void changeLoadTF(string filename, string name)
        {
            XmlDocument myXmlDocument = new XmlDocument();
            myXmlDocument.XmlResolver = null;
            myXmlDocument.Load(filename);
            XmlNodeList all = myXmlDocument.SelectSingleNode("downLoadFile").ChildNodes;

            foreach (XmlNode node in all)
            {
                XmlElement fileElem = (XmlElement)node;
                if (fileElem.GetAttribute("name") == name)
                {
                    fileElem.SetAttribute("bool", "true");
                    myXmlDocument.Save(filename);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns one string per record in document order, e.g. name a, file x, time T and bool
        /// false give "a|x|T|false"; a missing attribute reads as null and becomes an empty field.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ArrayList readList(string filename)
        {
            ArrayList readest = new ArrayList();
            XmlTextReader xtr = new XmlTextReader(filename);
            xtr.XmlResolver = null;

            while (xtr.Read())
            {
                if (xtr.NodeType == XmlNodeType.Element && xtr.LocalName == "itmes")
                {
                    string name = xtr.GetAttribute("name");
                    string file = xtr.GetAttribute("fileName");
                    string time = xtr.GetAttribute("time");
                    string bol = xtr.GetAttribute("bool");
                    readest.Add(name + "|" + file + "|" + time + "|" + bol);
                }
            }
            xtr.Close();

            return readest;
        }

        /// <summary>
        /// Removes every record with the given name and saves, even when nothing matched.
        /// </summary>
        public static void delXmlItmes(string filename, string name)
        {
            XmlDocument myXmlDocument = new XmlDocument();
            myXmlDocument.XmlResolver = null;
            myXmlDocument.Load(filename);
       
            XmlNodeList all = myXmlDocument.SelectSingleNode("downLoadFile").ChildNodes;

            // ToList copies the live ChildNodes list first, because removing a child while
            // enumerating the list directly would shift the remaining nodes under the loop.
            foreach (XmlNode node in all.Cast<XmlNode>().ToList())
            {
                XmlElement fileElem = (XmlElement)node;
                if (fileElem.GetAttribute("name") == name)
                {
                    fileElem.ParentNode.RemoveChild(fileElem);
                }
            }
            myXmlDocument.Save(filename);
  
        }

        /// <summary>
        /// Keeps, for one name, only the records whose time equals the given string. For example,
        /// records a@T1 and a@T2 with time T2 leave just a@T2, and a time that matches no record
        /// removes every record of that name.
        /// </summary>
        public static void delXmlItmesTime(string filename, string time, string name)
        {
            XmlDocument myXmlDocument = new XmlDocument();
            myXmlDocument.XmlResolver = null;
            myXmlDocument.Load(filename);
       
            XmlNodeList all = myXmlDocument.SelectSingleNode("downLoadFile").ChildNodes;
            
            foreach (XmlNode node in all.Cast<XmlNode>().ToList())
            {
                XmlElement fileElem = (XmlElement)node;
                if (fileElem.GetAttribute("time") != time && fileElem.GetAttribute("name") == name)
                {
                    fileElem.ParentNode.RemoveChild(fileElem);
                }
            }
            myXmlDocument.Save(filename);
      
        }

        /// <summary>
        /// Starts a new saveList file holding one record and replaces any existing file; addNewDown
        /// uses it to seed the history with its marker entry.
        /// </summary>
        public static void writeSave(string filename, string name)
        {
            XmlDocument myXmlDocument = new XmlDocument();
            XmlElement root = myXmlDocument.CreateElement("saveList");
            myXmlDocument.AppendChild(root);
            XmlElement element = myXmlDocument.CreateElement("itmes");
            element.SetAttribute("name", name);
            element.SetAttribute("time", System.DateTime.Now.ToString());
            root.AppendChild(element);
            myXmlDocument.Save(filename);
        }

        /// <summary>
        /// Appends without checking for an existing name, so the same folder is stored twice unless
        /// delsave removed it first.
        /// </summary>
        public static void inserSave(string filename, string name)
        {
            XmlDocument myXmlDocument = new XmlDocument();
            myXmlDocument.XmlResolver = null;
            myXmlDocument.Load(filename);
            XmlNode root = myXmlDocument.SelectSingleNode("saveList");
            XmlElement newnode = myXmlDocument.CreateElement("itmes");
            newnode.SetAttribute("name", name);
            newnode.SetAttribute("time", System.DateTime.Now.ToString());
            root.AppendChild(newnode);
            myXmlDocument.Save(filename);
        }

        /// <summary>
        /// Returns "name|time" for each record in document order; addNewDown keeps only the part
        /// before the first '|'.
        /// </summary>
        public static ArrayList readSave(string filename)
        {
            ArrayList readest = new ArrayList();
            XmlTextReader xtr = new XmlTextReader(filename);
            xtr.XmlResolver = null;

            while (xtr.Read())
            {
                if (xtr.NodeType == XmlNodeType.Element && xtr.LocalName == "itmes")
                {
                    string name = xtr.GetAttribute("name");
                    string time = xtr.GetAttribute("time");
                    readest.Add(name + "|" + time);
                }
            }
            xtr.Close();

            return readest;
        }

        /// <summary>
        /// Removes every record whose name matches exactly, including case and trailing separators,
        /// then saves.
        /// </summary>
        public static void delsave(string filename, string name)
        {
            XmlDocument myXmlDocument = new XmlDocument();
            myXmlDocument.XmlResolver = null;
            myXmlDocument.Load(filename);
         
            XmlNodeList all = myXmlDocument.SelectSingleNode("saveList").ChildNodes;
            
            foreach (XmlNode node in all.Cast<XmlNode>().ToList())
            {
                XmlElement fileElem = (XmlElement)node;
                if (fileElem.GetAttribute("name") == name)
                {
                    fileElem.ParentNode.RemoveChild(fileElem);
                }
            }
            myXmlDocument.Save(filename);
        }
    }
}
