/*
 * Supplies text data for the start page and keeps a favorites list in step with the user's
 * Favorites folder. Results come back as strings with delimiters such as <|>, <@>, |*|, |%|, |,|
 * and |!|, and setSCJ parses the favorites form that getSCJ produces. Favorites are mirrored in
 * FavoritesLists.xml, which checkFolderAndFile builds from shortcut files when it is absent. The
 * other favorites methods load, change and save it, touching files under Favorites only after
 * IsUnderFavorites approves the path. Further members keep a sign setting, clock and shutdown
 * entries, and fetch search suggestions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.IO;
using System.Net;
using System.Xml.XPath;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace aIE
{
    public class StartPageDate
    {
        /// <summary>
        /// 获得网页历史
        /// </summary>
        /// <returns></returns>
        public static string S_getHistoryList(ArrayList List)
        {
            String DOC = "";
            // Reads the list from its end, so the last-added entry comes first. Each entry becomes
            // url<|>title<|>date followed by <@>, the output keeps a trailing <@>, and an empty
            // list gives "".
            for (int i = 0; i < List.Count; i++)
            {
                historyClass hisclass = (historyClass)List[List.Count - 1 - i];
                DOC += hisclass.Url + "<|>" + hisclass.Title + "<|>" + hisclass.Date + "<@>";
            }
            return DOC;
        }

        /// <summary>
        /// 获取上次异常退出的网页
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static string S_getNotClose(String filepath)
        {
            String DOC = "";
            XmlDocument doc = new XmlDocument();//xml文档类 
            // A missing file, a root other than Lists, or a List without url, title or Date throws
            // to the caller; nothing is caught here.
            doc.Load(filepath);//打开xml文档 

            XmlNode root = doc.SelectSingleNode("Lists");//查找<Root> 
            XmlNodeList first = root.SelectNodes("List");//查找<Root>下面的所有子节点<First> 
            // Last node first, each with four fields; the fourth is the Date text up to its first
            // space, or the whole text when it has none.
            for (int i = first.Count - 1; i >= 0; i--)
            {
                XmlNode nodeT = first[i];
                DOC += nodeT.Attributes["url"].Value.ToString() + "<|>" + nodeT.Attributes["title"].Value.ToString() + "<|>" + nodeT.Attributes["Date"].Value.ToString() + "<|>" + nodeT.Attributes["Date"].Value.ToString().Split(' ')[0].ToString() + "<@>";
            }
            return DOC;
        }

        //收藏夹路径
        public static string FavoritesPath = Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), "Favorites");
        //收藏夹xml文件存放路径
        public static string FavoritesSaveFolder = Application.StartupPath + "\\Web";
        /// <summary>
        /// Static field initializers run in text order, so this field and XingzuoPath must stay
        /// after FavoritesSaveFolder to see its value.
        /// </summary>
        public static string FavoritesSaveFileName = FavoritesSaveFolder +  "\\FavoritesLists.xml";
        /// <summary>
        /// 获得收藏夹
        /// </summary>
        /// <returns></returns>
        public static string getSCJ()
        {
            // Example: a root item A with Url u1 and a folder F holding B with Url u2 give
            // "FL|%|A|,|u1|!||*|F|%|B|,|u2|!|". Root items always come before folders.
            string DOC = "FL|%|";

            try
            {
                XmlDocument doc = new XmlDocument();//xml文档类 
                doc.Load(FavoritesSaveFileName);//打开xml文档 

                XmlNode root = doc.SelectSingleNode("Lists");//查找<Root> 

                XmlNodeList first = root.SelectNodes("list");//查找<Root>下面的所有子节点<First> 
                // Root-level items are lower-case list elements. A node missing Name or Url throws
                // into the catch below.
                for (int i = 0; i < first.Count; i++)
                {
                    XmlNode nodeT = first[i];
                    DOC += "" + nodeT.Attributes["Name"].Value.ToString() + "|,|" + nodeT.Attributes["Url"].Value.ToString() + "|!|";
                }


                XmlNodeList folderdFirst = root.SelectNodes("Folder");
                for (int i = 0; i < folderdFirst.Count; i++)
                {

                    XmlNode nodeT = folderdFirst[i];
                    DOC += "|*|" + nodeT.Attributes["FolderName"].Value.ToString() + "|%|";


                    //文件夹内容
                    XmlNodeList folder_first = nodeT.SelectNodes("list");//查找<Root>下面的所有子节点<First> 
                    for (int j = 0; j < folder_first.Count; j++)
                    {
                        XmlNode nt = folder_first[j];
                        DOC += "" + nt.Attributes["Name"].Value.ToString() + "|,|" + nt.Attributes["Url"].Value.ToString() + "|!|";
                    }
                }



            }
            catch
            {
                // A load failure for a missing file creates the folder and file, then reads again.
                // checkFolderAndFile leaves an existing file as it is, so a damaged one is not read
                // again and what was read before the failure is returned.
                if (!File.Exists(FavoritesSaveFileName))
                {
                    // If checkFolderAndFile throws, the exception leaves getSCJ from inside this
                    // catch.
                    checkFolderAndFile();
                    DOC = getSCJ();
                }
            }

            return DOC;
        }

        /// <summary>
        /// 检查收藏夹文件和文件夹
        /// </summary>
        public static void checkFolderAndFile()
        {
            //检查文件夹是存在
            if (!Directory.Exists(FavoritesSaveFolder))
            {
                Directory.CreateDirectory(FavoritesSaveFolder);
            }
            //检查文件是否存在
            if (!File.Exists(FavoritesSaveFileName))
            {
                // The XML is built only when the file is absent, so an existing file is not
                // rebuilt here even if Favorites has changed since.
                XmlTextWriter textWriter = new XmlTextWriter(FavoritesSaveFileName, System.Text.Encoding.UTF8);//创建文件
                try
                {
                    textWriter.Formatting = Formatting.Indented;  //开始写入文件的设置 
                    textWriter.WriteStartDocument(); //输入文件声明部分

                    //根目录
                    textWriter.WriteStartElement("Lists");

                    //插入根目录收藏夹收藏项目
                    DirectoryInfo di = new DirectoryInfo(FavoritesPath);
                    // Only the top folder and its direct subfolders are read; deeper folders are
                    // not included. A missing Favorites folder throws, and the catch below then
                    // deletes the file and rethrows.
                    FileInfo[] fiArr = di.GetFiles();
                    for (int i = 0; i < fiArr.Length; i++)
                    {
                        FileInfo fi = fiArr[i];
                        // The extension test ignores case, but the name cleanup removes only the
                        // exact forms .url, .URL, .lnk and .LNK, along with any braces.
                        if (fi.Extension.ToLower() == ".url" || fi.Extension.ToLower() == ".lnk")
                        {
                            string name = fi.Name.Replace("{", "").Replace("}", "").Replace(".url", "").Replace(".URL", "").Replace(".lnk", "").Replace(".LNK", "");
                            string Url = System.IO.File.ReadAllText(fi.FullName).Replace("\r", "").Replace("\n", "");
                            string[] strarr = null;
                            try
                            {
                                // A file without an [InternetShortcut] section splits into one
                                // piece, so strarr[1] throws and continue skips that file.
                                strarr = System.Text.RegularExpressions.Regex.Split(Url, "\\[InternetShortcut\\]");
                                strarr = System.Text.RegularExpressions.Regex.Split(strarr[1], "Modified=");
                                Url = strarr[0].ToString().ToLower().Replace("url=", "");
                            }
                            catch
                            {
                                continue;
                            }

                            textWriter.WriteStartElement("list");
                            textWriter.WriteAttributeString("Name", name + ",[x,y]");
                            textWriter.WriteAttributeString("Url", Url);
                            textWriter.WriteEndElement();
                        }
                    }

                    //插入其他文件夹和收藏项目
                    DirectoryInfo[] diArr = di.GetDirectories();
                    // Each subfolder becomes one Folder element holding its own list items, parsed
                    // the same way as the root items.
                    for (int j = 0; j < diArr.Length; j++)
                    {
                        DirectoryInfo mydi = diArr[j];
                        textWriter.WriteStartElement("Folder");
                        textWriter.WriteAttributeString("FolderName", mydi.Name);

                        FileInfo[] myfiArr = mydi.GetFiles();
                        for (int i = 0; i < myfiArr.Length; i++)
                        {
                            FileInfo fi = myfiArr[i];
                            if (fi.Extension.ToLower() == ".url" || fi.Extension.ToLower() == ".lnk")
                            {
                                string name = fi.Name.Replace("{", "").Replace("}", "").Replace(".url", "").Replace(".URL", "").Replace(".lnk", "").Replace(".LNK", "");
                                string Url = System.IO.File.ReadAllText(fi.FullName).Replace("\r", "").Replace("\n", "");
                                string[] strarr = null;
                                try
                                {
                                    strarr = System.Text.RegularExpressions.Regex.Split(Url, "\\[InternetShortcut\\]");
                                    strarr = System.Text.RegularExpressions.Regex.Split(strarr[1], "Modified=");
                                    Url = strarr[0].ToString().ToLower().Replace("url=", "");
                                }
                                catch
                                {
                                    continue;
                                }

                                textWriter.WriteStartElement("list");
                                textWriter.WriteAttributeString("Name", name + ",[x,y]");
                                textWriter.WriteAttributeString("Url", Url);
                                textWriter.WriteEndElement();
                            }
                        }

                        textWriter.WriteEndElement();
                    }






                    textWriter.WriteEndElement();
                    textWriter.WriteEndDocument();
                    textWriter.Flush();
                    textWriter.Close();
                }
                catch
                {
                    // A failed read of Favorites leaves no half-written list: the writer lets go of
                    // the file, which is deleted so that the next call builds it again.
                    textWriter.Close();
                    File.Delete(FavoritesSaveFileName);
                    throw;
                }
            }
        }


        /// <summary>
        /// 写入收藏夹
        /// </summary>
        public static void setSCJ(string inStr)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FavoritesSaveFileName);

            XmlNode root = doc.SelectSingleNode("Lists");
            // RemoveAll on the root drops its children and attributes, so the saved file holds
            // only what inStr describes. A missing file makes Load throw to the caller before
            // anything changes.
            root.RemoveAll();


            // Trace for "FL|%|A|,|u1|!||*|F|%|B|,|u2|!|": splitting on |*| gives "FL|%|A|,|u1|!|"
            // and "F|%|B|,|u2|!|". Each piece splits on |%| into a header and an item run, the run
            // splits on |!| into items, and each item splits on |,| into Name and Url.
            string[] strFolderArr = Regex.Split(inStr, "\\|\\*\\|");
            for (int i = 0; i < strFolderArr.Length; i++)
            {
                string itemStr = strFolderArr[i].ToString();

                if (!string.IsNullOrEmpty(itemStr))
                {
                    string[] resultArr = Regex.Split(itemStr, "\\|\\%\\|");
                    string folderName = "";
                    string folderList = "";
                    folderName = resultArr[0].ToString();

                    XmlElement folderNode = null;

                    // A header of FL, ignoring case and outer spaces, adds its items straight to
                    // the root. Any other header becomes a new Folder element, so a folder whose
                    // name is fl is written as root items.
                    if (folderName.ToString().Trim().ToUpper() == "FL")
                    {
                        folderNode = (XmlElement)root;
                    }
                    else
                    {
                        folderNode = doc.CreateElement("Folder");
                        folderNode.SetAttribute("FolderName", folderName.ToString());
                    }


                    // A segment without |%|, or with more than one, adds no items; a Folder
                    // element is still created for it unless it is FL.
                    if (resultArr.Length == 2)
                    {
                        folderList = resultArr[1].ToString();//获得文件夹中文件列表

                        string[] resultArr_folder = Regex.Split(folderList, "\\|\\!\\|");
                        for (int j = 0; j < resultArr_folder.Length; j++)
                        {
                            string folder_item = resultArr_folder[j].ToString();
                            if (!string.IsNullOrEmpty(folder_item))
                            {
                                string[] result_folder_item = Regex.Split(folder_item, "\\|\\,\\|");
                                // Items that do not split into exactly two parts are dropped.
                                if (result_folder_item.Length == 2)
                                {

                                    XmlElement list_juedian = doc.CreateElement("list");
                                    list_juedian.SetAttribute("Name", result_folder_item[0].ToString());
                                    list_juedian.SetAttribute("Url", result_folder_item[1].ToString());
                                    folderNode.AppendChild(list_juedian);
                                }


                            }
                        }
                    }



                    if (folderName.ToString().Trim().ToUpper() != "FL")
                    {
                        // Each folder is appended after its items are attached, and FL items go
                        // straight onto the root, so element order follows inStr.
                        root.AppendChild(folderNode); 
                    }

                }
            }

            doc.Save(FavoritesSaveFileName);

        }



        /// <summary>
        /// 删除收藏夹文件夹
        /// </summary>
        public static void deleteFolder(String Name)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FavoritesSaveFileName);
            XmlNode root = doc.SelectSingleNode("Lists");

            // Only the first Folder element with an exactly equal name is removed.
            XmlNodeList folderdFirst = root.SelectNodes("Folder");
            for (int i = 0; i < folderdFirst.Count; i++)
            {
                XmlNode nodeT = folderdFirst[i];
                string folderName = nodeT.Attributes["FolderName"].Value.ToString();
                if (folderName == Name)
                {
                    root.RemoveChild(nodeT);
                    break;
                }
            }

            doc.Save(FavoritesSaveFileName);


            try
            {
                // The disk delete runs after the XML is saved. A path outside Favorites, such as a
                // Name of ..\x, fails IsUnderFavorites, so only the XML entry goes, and file
                // system errors are swallowed.
                string folderPath = FavoritesPath + "\\" + Name;
                if (IsUnderFavorites(folderPath))
                {
                    deleteFolderAll(folderPath);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 判断路径是否位于收藏夹目录之内
        /// </summary>
        private static bool IsUnderFavorites(string path)
        {
            // The trailing separator stops a sibling such as "Favorites2" from counting as inside
            // "Favorites". Case is ignored, as in Windows paths.
            string basePath = Path.GetFullPath(FavoritesPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath resolves .. segments first, so Favorites\..\Desktop becomes the Desktop
            // path and fails the prefix test.
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// 创建收藏夹文件
        /// </summary>
        public static void CreateFolder(string Name)
        {
            try
            {
                // Only the disk folder is created; this method adds no Folder element to the XML.
                string folderPath = FavoritesPath + "\\" + Name;
                if (IsUnderFavorites(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
            }
            catch
            { }

        }

        /// <summary>
        /// 重命名收藏夹文件
        /// </summary>
        /// <param name="folderName"></param>
        /// <param name="listName"></param>
        /// <param name="newName"></param>
        public static void renameList(string folderName, string listName, string newName)
        {
            if (listName != newName)
            {
                // Both the .url and the .lnk form are tried, so whichever exists is renamed; the
                // XML mirror is not changed here.
                string oldName_file_url = FavoritesPath + "\\" + folderName + "\\" + listName + ".url";
                string newName_file_url = FavoritesPath + "\\" + folderName + "\\" + newName + ".url";
                string oldName_file_IElnk = FavoritesPath + "\\" + folderName + "\\" + listName + ".lnk";
                string newName_file_IElnk = FavoritesPath + "\\" + folderName + "\\" + newName + ".lnk";
                try
                {
                    // If any of the four paths resolves outside Favorites, nothing is renamed.
                    if (!IsUnderFavorites(oldName_file_url) || !IsUnderFavorites(newName_file_url)
                        || !IsUnderFavorites(oldName_file_IElnk) || !IsUnderFavorites(newName_file_IElnk))
                    {
                        return;
                    }

                    if (File.Exists(oldName_file_url))
                    {
                        // A copy without overwrite throws when the new name exists. The catch then
                        // ends the whole method, so a .lnk is not renamed after a failed .url.
                        File.Copy(oldName_file_url, newName_file_url);
                        File.Delete(oldName_file_url);
                    }

                    if (File.Exists(oldName_file_IElnk))
                    {
                        File.Copy(oldName_file_IElnk, newName_file_IElnk);
                        File.Delete(oldName_file_IElnk);
                    }


                }
                catch
                { }
            }
        }

        /// <summary>
        /// 删除收藏夹文件
        /// </summary>
        /// <param name="folderName"></param>
        /// <param name="listName"></param>
        /// <param name="listUrl"></param>
        public static void deleteList(string folderName, string listName, string listUrl)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FavoritesSaveFileName);
            XmlNode root = doc.SelectSingleNode("Lists");

            XmlNodeList folderdFirst = null;


            // The literal 根目录 picks the root-level list elements; any other name is looked up
            // among the Folder elements.
            if (folderName == "根目录")
            {
                folderdFirst = root.SelectNodes("list");
                for (int i = 0; i < folderdFirst.Count; i++)
                {
                    XmlNode node = folderdFirst[i];
                    String Url = node.Attributes["Url"].Value.ToString(); //书签地址
                    String Name = node.Attributes["Name"].Value.ToString(); //书签名称
                    // Matching is by substring of Url, so every item whose Url contains listUrl is
                    // removed, not only an exact match.
                    if (Url.IndexOf(listUrl) > -1)
                    {
                        root.RemoveChild(node);
                    }
                }
            }
            else
            {
                XmlNodeList folder = root.SelectNodes("Folder");
                for (int i = 0; i < folder.Count; i++)
                {
                    XmlNode nodeFolder = folder[i];
                    string nameStr = nodeFolder.Attributes["FolderName"].Value.ToString();
                    if (nameStr == folderName)
                    {
                        folderdFirst = nodeFolder.SelectNodes("list");
                        for (int j = 0; j < folderdFirst.Count; j++)
                        {
                            XmlNode node = folderdFirst[j];
                            String Url = node.Attributes["Url"].Value.ToString(); //书签地址
                            String Name = node.Attributes["Name"].Value.ToString(); //书签名称
                            if (Url.IndexOf(listUrl) > -1)
                            {
                                nodeFolder.RemoveChild(node);
                            }
                        }
                        // Only the first folder with that name is searched.
                        break;
                    }
                }
            }

            doc.Save(FavoritesSaveFileName);


            String ss = "";
            String ss1 = "";

            // The files deleted are chosen by listName, whichever XML nodes matched by URL. Both
            // extensions are tried, and each failure is swallowed separately.
            if (folderName == "根目录")
            {
                ss = FavoritesPath + "\\" + listName + ".lnk";
            }
            else
            {
                ss = FavoritesPath + "\\" + folderName + "\\" + listName + ".lnk";
            }

            if (folderName == "根目录")
            {
                ss1 = FavoritesPath + "\\" + listName + ".url";
            }
            else
            {
                ss1 = FavoritesPath + "\\" + folderName + "\\" + listName + ".url";
            }


            try
            {
                if (IsUnderFavorites(ss))
                {
                    File.Delete(ss);
                }
            }
            catch
            { }

            try
            {
                if (IsUnderFavorites(ss1))
                {
                    File.Delete(ss1);
                }
            }
            catch
            { }


        }


        /// <summary>
        /// 检查是否有新的收藏项
        /// </summary>
        public static String checkNewList()
        {
            string DOC = "";

            // Without the XML mirror nothing is reported, since there is no time to compare
            // against.
            if (File.Exists(FavoritesSaveFileName))
            {
                //记录收藏夹xml的最后更新时间
                FileInfo fiXml = new FileInfo(FavoritesSaveFileName);
                DateTime xmlTime = fiXml.LastWriteTime;
                //检查收藏夹新项
                DirectoryInfo di = new DirectoryInfo(FavoritesPath);

                // Only shortcuts directly in Favorites are checked, not its subfolders. A file
                // counts as new when it was written after the XML file, whose time setSCJ,
                // deleteFolder and deleteList move forward by saving.
                for (int i = 0; i < di.GetFiles().Length; i++)
                {
                    FileInfo fi = di.GetFiles()[i];
                    if (fi.Extension.ToLower() == ".url" || fi.Extension.ToLower() == ".lnk")
                    {
                        DateTime myTime = fi.LastWriteTime;
                        if (myTime > xmlTime)
                        {
                            string name = fi.Name.Replace("{", "").Replace("}", "").Replace(".url", "").Replace(".URL", "").Replace(".lnk", "").Replace(".LNK", "");
                            string Url = System.IO.File.ReadAllText(fi.FullName).Replace("\r", "").Replace("\n", "");
                            string[] strarr = null;
                            try
                            {
                                strarr = System.Text.RegularExpressions.Regex.Split(Url, "\\[InternetShortcut\\]");
                                strarr = System.Text.RegularExpressions.Regex.Split(strarr[1], "Modified=");
                                Url = strarr[0].ToString().ToLower().Replace("url=", "");
                            }
                            catch
                            {
                                continue;
                            }


                            // Each entry is name(,)url followed by |#|, using the same name
                            // cleanup and URL parsing as checkFolderAndFile.
                            DOC += name + "(,)" + Url + "|#|";
                        }
                    }
                }
            }
            return DOC;
        }



        //递归删除文件夹
        public static void deleteFolderAll(string FolderPath)
        {

            // GetDirectories and GetFiles are not guarded, so a missing or unreadable folder
            // throws to the caller.
            DirectoryInfo dir = new DirectoryInfo(FolderPath);
            DirectoryInfo[] sdfile = dir.GetDirectories();
            FileInfo[] files = dir.GetFiles();
            for (int i = 0; i < files.Length; i++)
            {
                try
                {
                    File.Delete(files[i].FullName);
                }
                catch
                { }
            }
            for (int j = 0; j < sdfile.Length; j++)
            {
                deleteFolderAll(sdfile[j].FullName);
            }
            // Directory.Delete without the recursive flag needs an empty folder, so a file or
            // subfolder that could not be removed also keeps this folder, with no error shown.
            try
            {
                Directory.Delete(FolderPath);
            }
            catch
            { }
        }




        /// <summary>
        /// 保存星座设置
        /// </summary>
        public static string XingzuoPath = FavoritesSaveFolder + "\\XingZuo.xml";
        /// <summary>
        /// The old file is deleted first and the value written as the text of a single XD element;
        /// XmlTextWriter escapes characters such as &lt; and &amp;.
        /// </summary>
        public static void setSignValue(string value)
        {
            if (File.Exists(XingzuoPath))
            {
                File.Delete(XingzuoPath);
            }
            XmlTextWriter textWriter = new XmlTextWriter(XingzuoPath, System.Text.Encoding.UTF8);//创建文件
            textWriter.Formatting = Formatting.Indented;  //开始写入文件的设置 
            textWriter.WriteStartDocument(); //输入文件声明部分

            //根目录
            textWriter.WriteStartElement("XD");
            textWriter.WriteValue(value);
            textWriter.WriteEndElement();

            textWriter.WriteEndDocument();
            textWriter.Flush();
            textWriter.Close();
        }



        /// <summary>
        /// 获得星座设置
        /// </summary>
        /// <returns></returns>
        public static string getSignValue()
        {
            //检查是否有设置文件
            if (File.Exists(XingzuoPath))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(XingzuoPath);
                try
                {
                    // A file without an XD root gives null here, and the NullReferenceException is
                    // caught, returning empty text. A file that is not XML throws from Load above,
                    // outside the try.
                    XmlNode root = doc.SelectSingleNode("XD");
                    return root.InnerText.ToString(); ;
                }
                catch
                {
                    doc.Save(XingzuoPath);
                    return "";
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 注册关机
        /// </summary>
        /// <param name="shi"></param>
        /// <param name="fen"></param>
        public static void setShutDown(RWReg _RWReg, string shi, string fen)
        {
            // Only the minute is padded: hour 7 and minute 5 store 7:05, and the hour is used as
            // given.
            if (fen.Length == 1)
            {
                fen = "0" + fen;
            }
            string baocunzi = shi + ":" + fen;

            _RWReg.SetRegVal(@"Software\aIE", "ShutDown", baocunzi);
        }

        /// <summary>
        /// 清除关机时间
        /// </summary>
        public static void clearShutDown(RWReg _RWReg)
        {
            _RWReg.SetRegVal(@"Software\aIE", "ShutDown", "");
        }

        /// <summary>
        /// 注册闹钟
        /// </summary>
        /// <param name="shi"></param>
        /// <param name="fen"></param>
        /// <param name="MusicFilePath"></param>
        public static void setClock(RWReg _RWReg, string shi, string fen, string MusicFilePath, string msg, string isone)
        {
            if (fen.Length == 1)
            {
                fen = "0" + fen;
            }

            // isone chooses the value Clock1 or Clock0, and any other text stores nothing. Each
            // entry is appended after a |, so an empty value plus 8:05, a.mp3 and hi becomes
            // |8:05*a.mp3*hi, and a second entry adds |9:30*b.mp3*yo.
            if (isone == "1")
            {
                //从注册表取出原值
                string regValue = _RWReg.GetRegVal(@"Software\aIE", "Clock1", "");
                string baocunzi = shi + ":" + fen + "*" + MusicFilePath + "*" + msg;

                _RWReg.SetRegVal(@"Software\aIE", "Clock1", regValue + "|" + baocunzi);
            }
            else if (isone == "0")
            {
                //从注册表取出原值
                string regValue = _RWReg.GetRegVal(@"Software\aIE", "Clock0", "");
                string baocunzi = shi + ":" + fen + "*" + MusicFilePath + "*" + msg;

                _RWReg.SetRegVal(@"Software\aIE", "Clock0", regValue + "|" + baocunzi);
            }
        }

        /// <summary>
        /// 清除闹钟时间
        /// </summary>
        public static void clearClock(RWReg _RWReg, string shi, string fen, string MusicFilePath, string msg, string isone)
        {
            if (fen.Length == 1)
            {
                fen = "0" + fen;
            }

            if (isone == "1")
            {
                //从注册表取出原值
                string regValue = _RWReg.GetRegVal(@"Software\aIE", "Clock1", "null");
                // The text null passed to GetRegVal above is compared here, and when it comes back
                // nothing is written.
                if (regValue != "null")
                {
                    string isRepValue = shi + ":" + fen + "*" + MusicFilePath + "*" + msg;

                    // Every occurrence of the entry is removed but its | stays:
                    // |8:05*a.mp3*hi|9:30*b.mp3*yo becomes ||9:30*b.mp3*yo, so the stored value
                    // can hold empty segments.
                    regValue = regValue.Replace(isRepValue, "");

                    _RWReg.SetRegVal(@"Software\aIE", "Clock1", regValue);
                }
            }
            else if (isone == "0")
            {
                //从注册表取出原值
                string regValue = _RWReg.GetRegVal(@"Software\aIE", "Clock0", "null");
                if (regValue != "null")
                {
                    string isRepValue = shi + ":" + fen + "*" + MusicFilePath + "*" + msg;

                    regValue = regValue.Replace(isRepValue, "");

                    _RWReg.SetRegVal(@"Software\aIE", "Clock0", regValue);
                }
            }
        }

        /// <summary>
        /// 获得关机时间
        /// </summary>
        /// <returns></returns>
        public static string getShutDown(RWReg _RWReg)
        {
            // These getters pass the text null as the last argument to GetRegVal, as clearClock
            // does, not the empty string used by setClock.
            return _RWReg.GetRegVal(@"Software\aIE", "ShutDown", "null");
        }

        /// <summary>
        /// 获得固定人生时间
        /// </summary>
        /// <returns></returns>
        public static string getClock1(RWReg _RWReg)
        {
            return _RWReg.GetRegVal(@"Software\aIE", "Clock1", "null");
        }

        /// <summary>
        /// 获得人生导航时间
        /// </summary>
        /// <returns></returns>
        public static string getClock0(RWReg _RWReg)
        {
            return _RWReg.GetRegVal(@"Software\aIE", "Clock0", "null");
        }

        /// <summary>
        /// 获得Google搜索提示词
        /// </summary>
        /// <param name="Ci"></param>
        /// <returns></returns>
        public static string getGoogleC(string Ci)
        {
            // Empty or null input returns at once without a request.
            if (string.IsNullOrEmpty(Ci)) { return ""; }

            string WebPath = "http://www.google.cn/complete/search?hl=zh-CN&q=" + Ci + "&_=0.15137472834806048";

            return DownloadStringFromUrl(WebPath);
        }

        protected static string DownloadStringFromUrl(string WebPath)
        {
            System.Net.WebClient Helper = new System.Net.WebClient();
            // This encoding is used to decode the downloaded text into a string.
            Helper.Encoding = System.Text.Encoding.GetEncoding("utf-8");
            string MyString = "";
            try
            {

                MyString = Helper.DownloadString(WebPath);

            }
            catch
            {
                // Any network or HTTP error becomes empty text, the same as an empty response; the
                // finally block disposes the client on both paths.
                MyString = "";
            }
            finally
            {
                Helper.Dispose();
            }
            return MyString;
        }

    }
}
