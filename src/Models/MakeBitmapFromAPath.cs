/*
 * Loads an image file from disk into a frozen BitmapImage that no longer depends on the file. A
 * path whose extension isImage rejects yields a new, never-initialized BitmapImage instead of an
 * exception. A missing or unreadable image file still throws from OpenRead or EndInit.
 */
using System.IO;
using System.Windows.Media.Imaging;

namespace MangaBook.Models
{
    internal class MakeBitmapFromAPath
    {
        public BitmapImage GetBitmapImage(string APath)
        {
            BitmapImage bitmapImage = new BitmapImage();

            if (isImage(APath))
            {
                using (FileStream stream = File.OpenRead(APath))
                {
                    // すべての情報をメモリにキャッシュ
                    bitmapImage.BeginInit();
                    // OnLoad decodes the whole image inside EndInit, which is needed because the
                    // stream is closed when the using block ends.
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.StreamSource = stream;
                    bitmapImage.EndInit();

                    // Freezing makes the bitmap read-only and usable from other threads.
                    bitmapImage.Freeze();
                }
            }

            return bitmapImage;
        }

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
