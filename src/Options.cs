/*
 * Keeps the browser's settings in an XML file under the program's startup folder, and passes them
 * to and from callers through parameters rather than an object. init is the read path. When the
 * file is missing, it creates the folder, writes a default file and fills the ref arguments with
 * those defaults. Otherwise it walks the file and copies each known element into its matching
 * argument. If the file holds an unknown element or cannot be parsed, init deletes it and calls
 * itself to rebuild it. setIt is the write path: it replaces the whole file with the values it is
 * given, in the same element order init writes.
 */
namespace aIE {
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Text;
using System.Web;

public class Options
{
    /// <summary>
    /// Both paths hang off the startup folder, so settings live beside the executable. _Options
    /// sits inside UrlFolder, which is why init creates the folder before touching the file.
    /// </summary>
    public static string UrlFolder = Application.StartupPath.ToString() + @"\Web\";
    public static string _Options = Application.StartupPath.ToString() + @"\Web\Options.xml";
    /// <summary>
    /// Held in a static field so the catch in init can close the same reader the try opened; init
    /// assigns a new reader on each call that finds the file.
    /// </summary>
    public static XmlTextReader _XmlTextReader;

    /// <summary>
    /// Each argument is both input and output: when the file exists but lacks an element, the
    /// matching argument keeps the value the caller passed in.
    /// </summary>
    public static void init(ref bool DefaultWeb, ref bool OpenStartPage, ref string IE_MainPage, ref bool newAndFocus, ref bool newAndLast, ref string FormColor, ref string BitMapNum)
    {
        // The folder must exist before the writer below opens the file, because opening a file in
        // a missing folder throws.
        if (!System.IO.Directory.Exists(UrlFolder))
        {
            System.IO.Directory.CreateDirectory(UrlFolder);
        }
        if (!System.IO.File.Exists(_Options))
        {
            // When the file is missing, each default is assigned to its ref argument and written
            // to the file in the same step, so the caller and the file agree. This branch has no
            // try, so a write failure reaches the caller.
            XmlTextWriter _XmlTextWriter;
            _XmlTextWriter = new XmlTextWriter(_Options, System.Text.Encoding.UTF8);
            _XmlTextWriter.Formatting = System.Xml.Formatting.Indented;
            _XmlTextWriter.WriteStartDocument();

            _XmlTextWriter.WriteStartElement("Lists"); // 开始根节点 

            IE_MainPage = "http://www.homepage.example/";
            _XmlTextWriter.WriteStartElement("MainPage"); // 开始子节点 
            _XmlTextWriter.WriteString(IE_MainPage);
            _XmlTextWriter.WriteEndElement();
            OpenStartPage = true;
            _XmlTextWriter.WriteStartElement("StartPage"); // 开始子节点 
            _XmlTextWriter.WriteString(OpenStartPage.ToString());
            _XmlTextWriter.WriteEndElement();
            DefaultWeb = false;
            // The browser check's result is lowercased before the comparison, so any casing of aIE
            // marks this program as the default.
            string get = SetDefaultWebBrowser.InitDefaultBrowser().ToLower();
                    if (get == "aie")
                    {
                        DefaultWeb = true;
                    }

            _XmlTextWriter.WriteStartElement("DefaultWeb");
            // bool.ToString writes True or False, and the reader lowercases before comparing, so
            // these values read back correctly.
            _XmlTextWriter.WriteString(DefaultWeb.ToString());
            _XmlTextWriter.WriteEndElement();
            newAndFocus = true;
            _XmlTextWriter.WriteStartElement("newLaberFocus");
            _XmlTextWriter.WriteString(newAndFocus.ToString());
            _XmlTextWriter.WriteEndElement();
            newAndLast = false;
            _XmlTextWriter.WriteStartElement("newLaberLast");
            _XmlTextWriter.WriteString(newAndLast.ToString());
            _XmlTextWriter.WriteEndElement();
            FormColor = "#87CEFA";
            _XmlTextWriter.WriteStartElement("FormColor");
            _XmlTextWriter.WriteString(FormColor);
            _XmlTextWriter.WriteEndElement();
            // An empty string produces an empty BitMapNum element, which the reader later returns
            // as an empty string.
            BitMapNum = "";
            _XmlTextWriter.WriteStartElement("BitMapNum");
            _XmlTextWriter.WriteString(BitMapNum);
            _XmlTextWriter.WriteEndElement();
            
            _XmlTextWriter.WriteEndElement(); // 结束根节点

            _XmlTextWriter.WriteEndDocument();
            // Close releases the file handle, so a later init or setIt can open or delete the
            // file.
            _XmlTextWriter.Flush();
            _XmlTextWriter.Close();
        }
        else
        {
            try
            {
                _XmlTextReader = new XmlTextReader(_Options);
                // Read visits every node in document order; only elements are matched and the root
                // is skipped by name, so whitespace and text nodes fall through.
                while (_XmlTextReader.Read())
                {
                    if (_XmlTextReader.NodeType == XmlNodeType.Element && _XmlTextReader.LocalName != "Lists")
                    {
                        if (_XmlTextReader.NodeType == XmlNodeType.Element && _XmlTextReader.LocalName == "MainPage")
                        {
                            // ReadElementString moves past the end tag. An element with child
                            // elements makes it throw, which lands in the catch below. Every value
                            // but the homepage address is lowercased, so "#87CEFA" comes back as
                            // "#87cefa".
                            string temp = _XmlTextReader.ReadElementString();
                            IE_MainPage = temp;
                        }
                        else if (_XmlTextReader.NodeType == XmlNodeType.Element && _XmlTextReader.LocalName == "StartPage")
                        {
                            string temp = _XmlTextReader.ReadElementString().ToLower();
                            // Only the text true, in any case, counts as true: True becomes true
                            // and sets the flag, while 1 or yes sets it false.
                            if (temp == "true")
                            {
                                OpenStartPage = true;
                            }
                            else
                            {
                                OpenStartPage = false; 
                            }
                        }
                        else if (_XmlTextReader.NodeType == XmlNodeType.Element && _XmlTextReader.LocalName == "DefaultWeb")
                        {
                            string temp = _XmlTextReader.ReadElementString().ToLower();
                            if (temp == "true")
                            {
                                DefaultWeb = true;
                            }
                            else
                            {
                                DefaultWeb = false;
                            }
                        }
                        else if (_XmlTextReader.NodeType == XmlNodeType.Element && _XmlTextReader.LocalName == "newLaberFocus")
                        {
                            string temp = _XmlTextReader.ReadElementString().ToLower();
                            if (temp == "true")
                            {
                                newAndFocus = true;
                            }
                            else
                            {
                                newAndFocus = false; 
                            }
                        }
                        else if (_XmlTextReader.NodeType == XmlNodeType.Element && _XmlTextReader.LocalName == "newLaberLast")
                        {
                            string temp = _XmlTextReader.ReadElementString().ToLower();
                            if (temp == "true")
                            {
                                newAndLast = true;
                            }
                            else
                            {
                                newAndLast = false;
                            }
                        }
                        else if (_XmlTextReader.NodeType == XmlNodeType.Element && _XmlTextReader.LocalName == "FormColor")
                        {
                            string temp = _XmlTextReader.ReadElementString().ToLower();
                            FormColor= temp;
                        }
                        else if (_XmlTextReader.NodeType == XmlNodeType.Element && _XmlTextReader.LocalName == "BitMapNum")
                        {
                            string temp = _XmlTextReader.ReadElementString().ToLower();
                            BitMapNum = temp;
                        }
                        else
                        {
                            // An element outside the known names means the file is discarded and
                            // rebuilt from defaults.
                            // The reader is closed first so the delete is not refused, and the
                            // rebuilt defaults are what this call returns.
                            _XmlTextReader.Close();
                            try
                            {
                                System.IO.File.Delete(_Options);
                            }
                            catch { }
                            init(ref DefaultWeb, ref OpenStartPage, ref IE_MainPage, ref newAndFocus, ref newAndLast, ref FormColor, ref BitMapNum);
                            return;
                        }
                    }
                }
                // Normal end of the read: every known element found has been copied into its
                // argument.
                _XmlTextReader.Close();
            }
            catch
            {
                // Malformed XML or a failing ReadElementString lands here. When the delete
                // succeeds, the recursive call finds no file, writes defaults and hands them back
                // through the same ref arguments.
                _XmlTextReader.Close();
                try
                {
                    System.IO.File.Delete(_Options);
                }
                catch { }

                init(ref DefaultWeb, ref OpenStartPage, ref IE_MainPage, ref newAndFocus, ref newAndLast, ref FormColor, ref BitMapNum);
            }
        }
    }

        public static void setIt(bool DefaultWeb, bool OpenStartPage, string IE_MainPage, bool newAndFocus,bool newAndLast,string FormColor,string BitMapNum)
        {
            // Saving replaces the file rather than editing it. File.Delete does not throw for a
            // missing file, so a first save still writes; when the delete throws, the method
            // returns without writing anything.
            try
            {
                System.IO.File.Delete(_Options);
            }
            catch { return; }

            XmlTextWriter _XmlTextWriter;
            // Values are written exactly as given, with no lowercasing, and the bools are written
            // as True or False.
            _XmlTextWriter = new XmlTextWriter(_Options, System.Text.Encoding.UTF8);
            _XmlTextWriter.Formatting = System.Xml.Formatting.Indented;
            _XmlTextWriter.WriteStartDocument();
            // The element names and their order match the defaults init writes, and init's reader
            // accepts only these seven names under Lists. A new setting must be added to both
            // methods and to init's reader, or the next load treats it as unknown and rebuilds the
            // file from defaults.
            _XmlTextWriter.WriteStartElement("Lists"); // 开始根节点 

            _XmlTextWriter.WriteStartElement("MainPage"); // 开始子节点 
            _XmlTextWriter.WriteString(IE_MainPage);
            _XmlTextWriter.WriteEndElement();
            _XmlTextWriter.WriteStartElement("StartPage"); // 开始子节点 
            _XmlTextWriter.WriteString(OpenStartPage.ToString());
            _XmlTextWriter.WriteEndElement();
            _XmlTextWriter.WriteStartElement("DefaultWeb");
            _XmlTextWriter.WriteString(DefaultWeb.ToString());
            _XmlTextWriter.WriteEndElement();
            _XmlTextWriter.WriteStartElement("newLaberFocus");
            _XmlTextWriter.WriteString(newAndFocus.ToString());
            _XmlTextWriter.WriteEndElement();
            _XmlTextWriter.WriteStartElement("newLaberLast");
            _XmlTextWriter.WriteString(newAndLast.ToString());
            _XmlTextWriter.WriteEndElement();
            _XmlTextWriter.WriteStartElement("FormColor");
            _XmlTextWriter.WriteString(FormColor);
            _XmlTextWriter.WriteEndElement();
            _XmlTextWriter.WriteStartElement("BitMapNum");
            _XmlTextWriter.WriteString(BitMapNum);
            _XmlTextWriter.WriteEndElement();
            _XmlTextWriter.WriteEndElement(); // 结束根节点
            _XmlTextWriter.WriteEndDocument();
            _XmlTextWriter.Flush();
            _XmlTextWriter.Close();
        }
}

}
