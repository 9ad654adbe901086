/*
 * Downloads a URL to a local file on a background thread and shows the progress in a row control
 * added to the parent form's panel. getFile casts the form, renames the target if a file with that
 * name already exists, builds the row through _items, starts _getValues on a new thread and
 * records the entry in an XML list. SaveFileFromUrl reads the response headers, skips text content
 * types and hands binary bodies to SaveBinaryFile, which copies the body in chunks and updates the
 * row. Setting the public normal flag to false ends the copy, deletes the partial file and sets
 * the flag back to true.
 */
using System;
using System.Net;
using System.IO;

namespace aIE
{
    class downLoad
    {
        #region 参数
        /// <summary>
        /// Both paths are built from the working directory once, when the class is first used;
        /// file() creates downDir before it writes the list there.
        /// </summary>
        private static string listXml = Directory.GetCurrentDirectory() + @"\downinfo\downlist.xml";
        private static string downDir = Directory.GetCurrentDirectory() + @"\downinfo";
        #endregion

        #region 函数
        /// <summary>
        /// Returns the response's ContentLength for a saved binary body. It returns 0 for a text
        /// body or any failure, and a failure also shows a message in the row. An unknown length
        /// gives -1.
        /// </summary>
        private long SaveFileFromUrl(string FileName, string Url)
        {
            long result = 0;
            WebResponse response = null;

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
                response = request.GetResponse();
                maxLength = response.ContentLength;
                // The row counts in int: a length over 2 GB is capped, and an unknown one (-1)
                // follows the bytes as they arrive.
                itme.MaxLength = Convert.ToInt32(Math.Min(maxLength, int.MaxValue));

                if (!response.ContentType.ToLower().StartsWith("text/"))
                {
                    SaveBinaryFile(response, FileName);
                    result = response.ContentLength;
                }
                response.Close();
            }
            catch (Exception ex)
            {
                result = 0;
                string s = ex.ToString();
                itme.fileInfo = "文件下载失败，请重试！";
            }

            return result;

        }
        /// <summary>
        /// Reads up to 1024 bytes at a time until Read returns 0 or normal turns false. After each
        /// chunk, Values is set to the bytes written so far; with an unknown length, MaxLength
        /// grows with it.
        /// </summary>
        private void SaveBinaryFile(WebResponse response, string FileName)
        {
            byte[] buffer = new byte[1024];
            Stream outStream = null, inStream = null;

            try
            {
                outStream = System.IO.File.Create(FileName);

                inStream = response.GetResponseStream();
                int l;
                do
                {
                    l = inStream.Read(buffer, 0, buffer.Length);
                    if (l > 0)
                    {
                        outStream.Write(buffer, 0, l);
                        if (maxLength < 0) itme.MaxLength = Convert.ToInt32(Math.Min(outStream.Length, int.MaxValue));
                        itme.Values = Convert.ToInt32(Math.Min(outStream.Length, int.MaxValue));
                    }
                } while (l > 0 && normal == true);


                // A cancelled download (normal false) is not marked complete.
                itme.LoadOver = normal;

                // FileName, not _dn's fields: those already hold a later download's path and name.
                if (System.IO.File.Exists(FileName) && normal)
                {
                    // ThumbnailCallback returns false, so thumbnail creation runs to the end.
                    System.Drawing.Image.GetThumbnailImageAbort callb = new
System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallback);

                    itme.Image = Fun.ExtractIcon(FileName,0).ToBitmap().
                        GetThumbnailImage(24, 24, callb, System.IntPtr.Zero);

                    // The list entry is matched by the file name after the last backslash.
                    writeInfo.changeLoadTF(listXml, FileName.Substring(FileName.LastIndexOf("\\") + 1));
                }


                // Closing outStream releases the file handle, which the delete below needs.
                outStream.Close();
                inStream.Close();


                if (System.IO.File.Exists(FileName) && !normal)
                {
                    System.IO.File.Delete(FileName);
                    normal = true;

                }

            }
            catch
            {

                // Runs the same cleanup as the normal path, but first checks each stream for null,
                // since the failure may come before either stream is opened.
                itme.fileInfo = "文件下载失败，请重试！";
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();

                if (System.IO.File.Exists(FileName) && !normal)
                {
                    System.IO.File.Delete(FileName);
                    normal = true;

                }

            }
        }
        public bool ThumbnailCallback()
        {
            return false;
        }
        #endregion

        #region 属性


        /// <summary>
        /// This download's length from the response, -1 when the server sends none.
        /// </summary>
        public long maxLength;

        /// <summary>
        /// The one row this download updates. It is written from the download thread as well as the
        /// thread that created it.
        /// </summary>
        private items itme;
        /// <summary>
        /// Each read while _dn is set builds a new row and adds it to the panel. getFile reads it
        /// once and keeps the result in itme.
        /// </summary>
        public items _items
        {
            get
            {
                if (_dn != null)
                {
                    itme = new items();
                    itme.OpenFile = _dn.SaveFilePath;
                    itme.fileInfo = _dn.SaveFileName;
                    itme.FileName = _dn.SaveFileName;
                    itme.CloseImage = _dn.getImage(aIE.Properties.Resources.dw, 0, 567, 28, 30);
                    itme.CloseEnterImage = _dn.getImage(aIE.Properties.Resources.dw, 28, 566, 28, 30);
                    itme.Dl = this;
                    itme.ClImage = _dn.getImage(aIE.Properties.Resources.dw, 0, 567, 28, 30);
                    itme.Img = _dn.getImage(aIE.Properties.Resources.dw, 90, 566, 32, 29);

                    if (System.IO.File.Exists(_dn.SaveFilePath))
                    {

                        System.Drawing.Image.GetThumbnailImageAbort callb = new
System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallback);

                        itme.Image = Fun.ExtractIcon(_dn.SaveFilePath, 0).ToBitmap().GetThumbnailImage(24, 24, callb, System.IntPtr.Zero);
                    }
                    else
                        itme.Image = _dn.getImage(aIE.Properties.Resources.dw, 64, 572, 25, 24);

                    // Stacks rows by count in scrolled coordinates. Example: with 3 rows of height
                    // 30 and the panel scrolled by 20, Top is 3*30-20 = 70.
                    itme.Top = itme.Height * _dn.panel1.Controls.Count - _dn.panel1.VerticalScroll.Value;
                    itme.Left = 0;
                    _dn.panel1.Controls.Add(itme);
                }
                return itme;

            }



        }

        #region 父窗口


        private down _dn;

        #endregion

        #region 下载参数
        public bool normal = true;
        #endregion

        #endregion

        #region 事件
        /// <summary>
        /// Both branches start the download thread, then file() writes the list entry on the
        /// calling thread while the download runs.
        /// </summary>
        public void getFile(string FileName, string Url,System.Windows.Forms.Form _down)
        {

            if (System.IO.File.Exists(FileName))
            {
                System.Random rm = new Random();
                _dn = (down)_down;
                string oldName = _dn.SaveFileName;
                // The time and a random number go before the last extension, if any. Example:
                // "report.pdf" at 14:05 with random 37 becomes "report140537.pdf", "a.tar.gz"
                // becomes "a.tar140537.gz"; the time format follows the current culture.
                _dn.SaveFileName = Path.GetFileNameWithoutExtension(_dn.SaveFileName) +
                    System.DateTime.Now.ToShortTimeString().Replace(":", "") + rm.Next(1, 1000) +
                    Path.GetExtension(_dn.SaveFileName);
                
                // Replace swaps every occurrence of the old name in the path, not only the last
                // part.
                _dn.SaveFilePath = _dn.SaveFilePath.Replace(oldName, _dn.SaveFileName);
                itme = _items;
                System.Threading.Thread.Sleep(500);
                System.Threading.Thread t = new System.Threading.Thread(_getValues);
                t.IsBackground = true;
                t.Start();
            }
            else
            {
                _dn =(down) _down;

                itme = _items;
                System.Threading.Thread.Sleep(500);
                System.Threading.Thread t = new System.Threading.Thread(_getValues);
                t.IsBackground = true;
                t.Start();
            }
            file();
        }
        #region 写文件
        /// <summary>
        /// The first download creates the folder and the XML file; later downloads insert into the
        /// existing list.
        /// </summary>
        public void file()
        {
            if (!System.IO.File.Exists(listXml))
            {

                if (!Directory.Exists(downDir))
                {
                    Directory.CreateDirectory(downDir);
                }
                writeInfo.writeFileXML(listXml, _dn.SaveFileName, _dn.SaveFileDir);
            }
            else
            {
                writeInfo.inserXML(listXml, _dn.SaveFileName, _dn.SaveFileDir);
            }
        }
        #endregion
        #region 执行下载
        public void _getValues()
        {
            // The thread entry point. The byte count SaveFileFromUrl returns is not used.
            SaveFileFromUrl(_dn.SaveFilePath, _dn.SaveFileUrl);
        }
        #endregion

        #endregion


    }
}
