/*
 * Unpacks a ZIP archive into a work folder and then strips that folder down to image files.
 * OpenZIP empties the target folder through お掃除 before extracting, and 画像ファイル以外を消去する is meant to
 * run after it, so that only files whose extension passes isImage remain. Errors are shown to the
 * user in a message box rather than thrown.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows;

namespace MangaBook.Models
{
    class MSUnZip
    {
        readonly string AppName = "MangaBook";

        public void OpenZIP(string str圧縮ファイル, string str出力先フォルダ)
        {
            // The folder is created first so the cleanup and the extraction always have a folder
            // to work in. The emptying that follows matters because this ExtractToDirectory
            // overload throws when a file it would write already exists.
            Directory.CreateDirectory(str出力先フォルダ);

            (new お掃除()).お掃除する(str出力先フォルダ);



            // A failure while extracting is shown; what was extracted before it stays, so a bad
            // archive gives an empty or partial book.
            try
            {
                // ZIP 表示以上 Shift-JIS 以下の追記でも　フォルダの日本語名まで解凍してくれそうです。
                ZipFile.ExtractToDirectory(str圧縮ファイル, str出力先フォルダ, Encoding.GetEncoding("shift-jis"));

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, AppName);
            }
        }

        public void 画像ファイル以外を消去する(string str出力先フォルダ)
        {
            // Walks every subfolder, but only files are removed, so folders that held no images
            // stay behind empty.
            string[] APathes = Directory.GetFiles(str出力先フォルダ, "*.*", SearchOption.AllDirectories);
            foreach (string aPath in APathes)
            {
                if (!isImage(aPath))
                {
                    try
                    {
                        File.Delete(aPath);
                    }
                    catch
                    {
                        MessageBox.Show("!");
                    }
                }
            }
        }

        /// <summary>
        /// The lower-cased extension is compared, so "a.JPG" counts as an image, while a name with
        /// no extension gives "" and false.
        /// </summary>
        private bool isImage(string path)
        {
            string str = Path.GetExtension(path).ToLower();
            if (str == ".jpg")
            {
                return true;
            }
            else if (str == ".jpeg")
            {
                return true;
            }
            else if (str == ".bmp")
            {
                return true;
            }
            else if (str == ".gif")
            {
                return true;
            }
            else if (str == ".png")
            {
                return true;
            }
            else if (str == ".tif")
            {
                return true;
            }
            else if (str == ".tiff")
            {
                return true;
            }
            else if (str == ".webp")
            {
                return true;
            }

            return false;
        }
    }
}
