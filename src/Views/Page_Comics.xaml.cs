/*
 * Shows a book page by page in a WPF page, one or two images at a time. OpenBook turns a ZIP
 * archive, an image file or a folder into the Books list of MyPage entries numbered from 0. It
 * then sets the current and last page numbers and shows the current page. Display puts Books[n] in
 * the right-hand image and, in two-page mode, Books[n+1] in the left-hand image. The left button
 * moves forward and the right button moves back, by one or two pages, with the page number clamped
 * to the book.
 */
using MangaBook.Models;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MangaBook.Views
{
    /// <summary>
    /// Interaction logic for PageComics.xaml
    /// </summary>
    public partial class PageComics : Page
    {
        /// <summary>
        /// This is the index into Books of the page shown on the right; Display keeps it in step
        /// with what is shown.
        /// </summary>
        public int G_今のページ { get; set; }
        /// <summary>
        /// This is the index of the last page, that is, the image count minus one; it is -1 for a
        /// book with no images.
        /// </summary>
        public int G_最大ページ { get; set; }

        private readonly string App_Name = "マンガの本棚";
        private string my出力先 = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\MangaBook_Work";
        public bool G_２ページモード { get; set; } = true;

        /// <summary>
        /// Holds the pages of the open book in the order Directory.GetFiles listed them; each
        /// Number equals its index in this list.
        /// </summary>
        readonly private ObservableCollection<MyPage> Books = new ObservableCollection<MyPage>();

        public PageComics()
        {
            InitializeComponent();
        }

        public void OpenBook(string myAPath)
        {
            if (File.Exists(myAPath) && Path.GetExtension(myAPath).ToLower() == ".zip")
            {
                Books.Clear();

                // The starting page must already be stored as an int under "開くページ" in the
                // application properties. A ZIP is the only source that reopens at a stored page.
                G_今のページ = (int)Application.Current.Properties["開くページ"];
                string str名 = Path.GetFileNameWithoutExtension(myAPath);
                ( new お掃除()).お掃除する(my出力先);
                Application.Current.Properties["マウスカーソル"] = Cursors.Wait;
                // OpenZIP empties the work folder again before extracting. Non-image files are
                // then deleted, so only pictures remain to be listed.
                new MSUnZip().OpenZIP(myAPath, my出力先);
                new MSUnZip().画像ファイル以外を消去する(my出力先);
                Application.Current.Properties["マウスカーソル"] = Cursors.Arrow;
                string[] APathes = Directory.GetFiles(my出力先, "*.*", SearchOption.AllDirectories);
                int i = 0;
                foreach (string aPath in APathes)
                {
                    if (isImage(aPath))
                    {
                        MyPage page = new MyPage
                        {
                            APath = aPath,
                            Number = i,
                            Title = str名
                        };

                        Books.Add(page);
                        i++;
                    }
                }
                // For example, 12 images give pages 0 to 11, so the last page is 11.
                G_最大ページ = i - 1;
                Display(G_今のページ);
            }
            else if (File.Exists(myAPath) && isImage(myAPath))
            {
                Books.Clear();

                G_今のページ = 0;
                string フォルダ名 = Path.GetFileNameWithoutExtension(myAPath);

                // For a single image the whole containing folder, including subfolders, becomes
                // the book; it is kept in a local, so my出力先 stays the work folder.
                string 本のフォルダ = Directory.GetParent(myAPath).ToString();


                string[] APathes = Directory.GetFiles(本のフォルダ, "*.*", SearchOption.AllDirectories);
                int No = 0;

                foreach (var apath in APathes)
                {
                    // Paths are compared in lower case, as a dropped path comes lower-cased while
                    // GetFiles keeps the case of the file names.
                    if (myAPath.ToLower() == apath.ToLower())
                    {
                        break;
                    }
                    if (isImage(apath))
                    {
                        No++;
                    }
                }

                // Both loops walk the same APathes array, so the count of images before the chosen
                // file is its index in Books. With a.txt, b.jpg, c.png and the chosen d.jpg, that
                // index is 2.
                G_今のページ = No;

                int i = 0;
                foreach (string aPath in APathes)
                {
                    if (isImage(aPath))
                    {
                        MyPage page = new MyPage
                        {
                            APath = aPath,
                            Number = i,
                            Title = フォルダ名
                        };

                        Books.Add(page);
                        i++;
                    }
                }
                G_最大ページ = i - 1;
                Display(G_今のページ);

            }

            else if (Directory.Exists(myAPath))
            {
                Books.Clear();

                G_今のページ = 0;
                string フォルダ名 = Path.GetFileNameWithoutExtension(myAPath);

                // The folder itself is read in place, kept in a local so my出力先 stays the work
                // folder; nothing is copied or deleted here.
                string 本のフォルダ = myAPath;

                string[] APathes = Directory.GetFiles(本のフォルダ, "*.*", SearchOption.AllDirectories);
                int i = 0;
                foreach (string aPath in APathes)
                {
                    if (isImage(aPath))
                    {
                        MyPage page = new MyPage
                        {
                            APath = aPath,
                            Number = i,
                            Title = フォルダ名
                        };

                        Books.Add(page);
                        i++;
                    }
                }
                G_最大ページ = i - 1;
                Display(G_今のページ);

            }
        }

        /// <summary>
        /// An index past either end of Books makes the indexer throw. The catch turns that into an
        /// empty image, so a last odd page shows with a blank left side.
        /// </summary>
        public void Display(int number)
        {
            G_今のページ = number;

            // 右のページ
            try
            {
                this.ImgRightPage.DataContext = new MakeBitmapFromAPath().GetBitmapImage(Books[number].APath);
            }
            catch
            {
                this.ImgRightPage.DataContext = null;
            }


            // 左のページ
            if (G_２ページモード)
            {
                try
                {
                    // The page after the current one goes on the left, in line with the left
                    // button stepping forward.
                    this.ImgLeftPage.DataContext = new MakeBitmapFromAPath().GetBitmapImage(Books[number + 1].APath);
                }
                catch
                {
                    this.ImgLeftPage.DataContext = null;
                }
            }
            else
            {
                this.ImgLeftPage.DataContext = null;
            }
        }

        public void Display()
        {
            Display(G_今のページ);
        }

        /// <summary>
        /// This is the same extension test as MSUnZip.isImage, so the pages kept after extraction
        /// are exactly the files listed here.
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

        /// <summary>
        /// Switching modes keeps the current page and only redraws, so the left image is cleared or
        /// filled in.
        /// </summary>
        private void Mnu一ページ表示_Click(object sender, RoutedEventArgs e)
        {
            G_２ページモード = false;
            Display();
        }

        private void Mnu二ページ表示_Click(object sender, RoutedEventArgs e)
        {
            G_２ページモード = true;
            Display();

        }

        /// <summary>
        /// Moves forward; the left button turns to later pages.
        /// </summary>
        private void Btn左ページ_Click(object sender, RoutedEventArgs e)
        {
            if (G_２ページモード)
            {
                G_今のページ = G_今のページ + 2;
            }
            else
            {
                G_今のページ = G_今のページ + 1;
            }


            // In two-page mode an overshoot lands on the even index at or just below the last
            // page. With 10 images the last page is 9, which is odd, so stepping past it lands on
            // 8 and shows 8 and 9. With 11 images the last page, 10, is even and is shown alone.
            if (G_今のページ > G_最大ページ)
            {
                if (G_２ページモード)
                {
                    if ((G_最大ページ % 2) == 0)
                    {
                        G_今のページ = G_最大ページ;
                    }
                    else if ((G_最大ページ % 2) == 1)
                    {
                        G_今のページ = G_最大ページ - 1;
                    }

                }
                else
                {
                    G_今のページ = G_最大ページ;
                }

            }

            Display();
        }

        private void 右ページ_Click(object sender, RoutedEventArgs e)
        {
            if (G_２ページモード)
            {
                G_今のページ = G_今のページ - 2;
            }
            else
            {
                G_今のページ = G_今のページ - 1;
            }

            // Going back never goes below page 0; from page 1 in two-page mode it lands on 0.
            if (G_今のページ < 0)
            {
                G_今のページ = 0;
            }


            Display();

        }

    }
}
