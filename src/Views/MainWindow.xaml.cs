/*
 * Hosts the reader's navigation window, which swaps between a bookshelf page and a comics page and
 * sends input to whichever is showing. A path comes from the command line on load or from a drop
 * and is recorded in the history. A folder or an extracted ZIP then opens as a shelf, and a file
 * opens as a book. Pages coordinate through Application.Current.Properties: a 100 ms timer copies
 * the shared cursor onto the window and, when the book flag is set, opens the shared path on the
 * comics page.
 */
using IWshRuntimeLibrary;

using Microsoft.WindowsAPICodePack.Dialogs;

using MangaBook.Models;

using System;

using System.ComponentModel;

using System.IO;

using System.Windows;

using System.Windows.Controls;

using System.Windows.Input;

using System.Windows.Navigation;

using System.Windows.Threading;

using File = System.IO.File;

namespace MangaBook.Views
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : NavigationWindow
    {
        private readonly string App_Name = "マンガの本棚";

        /// <summary>
        /// Work folder under the user's roaming AppData; each ZIP is extracted here, and the shelf
        /// then lists this folder instead of the archive.
        /// </summary>
        private string my出力先 = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\MangaBook_Work";

        readonly DispatcherTimer MyTimer = new DispatcherTimer();

        /// <summary>
        /// Both pages are created once and kept for the window's life, so navigation reuses their
        /// state, and Content is compared against these instances to route input.
        /// </summary>
        private readonly PageBookShelfs g_PageBookShelfs = new PageBookShelfs();

        private readonly PageComics g_PageComics = new PageComics();

        /// <summary>
        /// After a ZIP is opened this holds the work folder, not the archive path.
        /// </summary>
        public string g_ComicsAPath { get; set; } = "";

        public MainWindow()
        {
            InitializeComponent();

            // The shared entries below are filled before the timer starts, because OnMyTimer
            // unboxes the book flag as bool, which fails on a missing entry.
            Title = App_Name;

            // 出力先がなければ作る
            Directory.CreateDirectory(my出力先);

            // マウスの状態を初期化する
            Application.Current.Properties["マウスカーソル"] = Cursors.Arrow;

            // 移動先
            Application.Current.Properties["本に移動"] = false;

            // 絶対パスを教える
            Application.Current.Properties["絶対パス"] = "";

            // 読み込んだ時に表示する部分
            Application.Current.Properties["開くページ"] = 0;

            // ファイル一覧です
            NavigationService.Navigate(g_PageBookShelfs);

            // ファイル ドロップの準備
            AllowDrop = true;

            // タイマーを準備する
            MyTimer.Tick += new EventHandler(OnMyTimer);
            MyTimer.Interval = TimeSpan.FromMilliseconds(100);
            MyTimer.IsEnabled = true;
            MyTimer.Start();
        }

        /// <summary>
        /// Applies requests left in the shared properties: the cursor entry is copied onto the
        /// window every tick, and a set book flag leads to one navigation plus OpenBook on the
        /// shared absolute path.
        /// </summary>
        private void OnMyTimer(object obj, EventArgs e)
        {
            // Stopped while this runs and restarted at the end, so the next tick comes one full
            // interval after this work finishes, however long OpenBook takes.
            MyTimer.Stop();

            Cursor = (Cursor)Application.Current.Properties["マウスカーソル"];

            if ((bool)Application.Current.Properties["本に移動"])
            {
                // Cleared before navigating so each request opens the book once, not on every
                // later tick.
                Application.Current.Properties["本に移動"] = false;

                NavigationService.Navigate(g_PageComics);

                // 開く
                g_PageComics.OpenBook(Application.Current.Properties["絶対パス"].ToString());
            }

            MyTimer.Start();
        }

        /// <summary>
        /// Handles a drop according to the page on display: the comics page opens an existing file
        /// as a book, while the shelf page clears its list and opens a folder, or a .zip after
        /// extraction. Other paths leave the shelf empty. For example, a dropped folder
        /// C:\Comics\Vol1 becomes c:\comics\vol1, and the title reads vol1(c:\comics\vol1).
        /// </summary>
        private void NavigationWindow_PreviewDrop(object sender, DragEventArgs e)
        {
            // カーソルを戻す
            Cursor = Cursors.Arrow;

            // ドラッグ＆ドロップの時はマンガを開く
            if (Content == g_PageComics)
            {
                // The dropped path is lower-cased, or empty when the drop holds no files, which
                // history skips and File.Exists rejects.
                g_ComicsAPath = GetDraggedPath(sender, e);

                // 歴史をセーブする
                var oUseDBHistories = new UseDBHistories();
                // History is written before the existence check, so a missing path is still passed
                // on, and the history menu is rebuilt after each write.
                oUseDBHistories.歴史に追加する(g_ComicsAPath);

                // 歴史記メニューを作る

                g_PageBookShelfs.MakeHistoriesMenu();

                // A dropped folder on the comics page changes only the history.
                if (File.Exists(g_ComicsAPath))
                {
                    Title = Path.GetFileName(g_ComicsAPath) + "(" + g_ComicsAPath + ")";

                    g_PageComics.OpenBook(g_ComicsAPath);
                }
            }
            else if (Content == g_PageBookShelfs)
            {
                // 本棚の一覧を削除します
                g_PageBookShelfs.ItemsClear();

                g_ComicsAPath = GetDraggedPath(sender, e);

                // 歴史をセーブする
                var oUseDBHistories = new UseDBHistories();
                oUseDBHistories.歴史に追加する(g_ComicsAPath);

                // 歴史記メニューを作る

                g_PageBookShelfs.MakeHistoriesMenu();

                // フォルダがドロップされた事

                // 本棚を表示する
                if (Directory.Exists(g_ComicsAPath))
                {
                    Title = Path.GetFileName(g_ComicsAPath) + "(" + g_ComicsAPath + ")";

                    g_PageBookShelfs.OpenBookShelf(g_ComicsAPath);
                }
                // ZIPファイルを表示する
                else if (File.Exists(g_ComicsAPath) && Path.GetExtension(g_ComicsAPath).ToLower() == ".zip")
                {
                    // 歴史をセーブする
                    oUseDBHistories.歴史に追加する(g_ComicsAPath);

                    // 歴史記メニューを作る

                    g_PageBookShelfs.MakeHistoriesMenu();

                    // Set on the window too: the timer can't tick while the extraction holds this
                    // thread, and it puts the cursor back on its next tick after.
                    Application.Current.Properties["マウスカーソル"] = Cursors.Wait;
                    Cursor = Cursors.Wait;

                    // ZIPを開きます
                    new MSUnZip().OpenZIP(g_ComicsAPath, my出力先);

                    // 画像ファイルを以外を消去する
                    new MSUnZip().画像ファイル以外を消去する(my出力先);

                    // From here the work folder replaces the archive path, so the title reads
                    // MangaBook_Work(…\AppData\Roaming\MangaBook_Work) and the shelf lists the
                    // extracted files.
                    g_ComicsAPath = my出力先;
                    Title = Path.GetFileName(g_ComicsAPath) + "(" + g_ComicsAPath + ")";

                    // 本棚を表示
                    g_PageBookShelfs.OpenBookShelf(g_ComicsAPath);

                    // Only the shared entry is reset; the window cursor returns to the arrow on
                    // the next tick, which copies this entry onto it.
                    Application.Current.Properties["マウスカーソル"] = Cursors.Arrow;
                }
            }
        }

        /// <summary>
        /// コマンドラインのパスを返します
        /// </summary>
        private string GetCommandLinePath()
        {
            // The caller stores the result in g_ComicsAPath itself.
            var myAPath = "";

            // ファイル名を取得
            string[] args = Environment.GetCommandLineArgs();

            // 引数を確認
            if (args.Length > 1)
            {
                // args[0] is the program itself, so the last argument is taken and any earlier
                // ones are ignored.
                myAPath = args[args.Length - 1];
            }
            else
            {
                myAPath = "";
            }

            // This path keeps its original case, so the extension is compared exactly as given; a
            // shortcut is then replaced by its target.
            if (Path.GetExtension(myAPath) == ".lnk")
            {
                // shortcut file
                var shell = new WshShell(); // 先頭のWshの中にあるShellの項目を呼ぶ
                var link = (IWshShortcut)shell.CreateShortcut(myAPath);

                myAPath = link.TargetPath; // リンク先のパス
            }

            return myAPath;
        }

        /// <summary>
        /// Returns the first dropped item in lower case, following a .lnk shortcut to its target as
        /// stored; later items in a multi-file drop are ignored.
        /// </summary>
        private string GetDraggedPath(object sender, DragEventArgs e)
        {
            // ドロップされたとき
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var dFilePath = ((string[])e.Data.GetData(DataFormats.FileDrop))[0].ToLower();

                // 拡張子 =".lnk" shortcut file
                if (Path.GetExtension(dFilePath) == ".lnk")
                {
                    var shell = new WshShell(); // 先頭のWshの中にあるShellの項目を呼ぶ
                    var link = (IWshShortcut)shell.CreateShortcut(dFilePath);

                    dFilePath = link.TargetPath; // リンク先のパス
                }

                return dFilePath;
            }
            // Empty when the drop holds no files, as for no command-line argument.
            return "";
        }

        /// <summary>
        /// Left moves forward and Right moves back, by two pages in two-page mode. Going forward
        /// past G_最大ページ clamps to the last even index in two-page mode: with a maximum of 9 and
        /// page 8, 8+2=10 exceeds 9, which is odd, so the page becomes 8; with a maximum of 10,
        /// page 10 is kept. Going back stops at 0.
        /// </summary>
        private void 左右のキーでページを移動する(KeyEventArgs e)
        {
            // 次のページ
            if (e.Key == Key.Left)
            {
                if (g_PageComics.G_２ページモード)
                {
                    g_PageComics.G_今のページ += 2;
                }
                else
                {
                    g_PageComics.G_今のページ += 1;
                }
                if (g_PageComics.G_今のページ > g_PageComics.G_最大ページ)
                {
                    if (g_PageComics.G_２ページモード)
                    {
                        if (g_PageComics.G_最大ページ % 2 == 0)
                        {
                            g_PageComics.G_今のページ = g_PageComics.G_最大ページ;
                        }
                        else if (g_PageComics.G_最大ページ % 2 == 1)
                        {
                            g_PageComics.G_今のページ = g_PageComics.G_最大ページ - 1;
                        }
                    }
                    else
                    {
                        g_PageComics.G_今のページ = g_PageComics.G_最大ページ;
                    }
                }
                g_PageComics.Display();
            }

            // 前のページ
            if (e.Key == Key.Right)
            {
                if (g_PageComics.G_２ページモード)
                {
                    g_PageComics.G_今のページ -= 2;
                }
                else
                {
                    g_PageComics.G_今のページ -= 1;
                }

                if (g_PageComics.G_今のページ < 0)
                {
                    g_PageComics.G_今のページ = 0;
                }

                g_PageComics.Display();
            }

            // O
            if (e.Key == Key.O)
            {
                // The chosen file opens directly, without the history entry or title update that
                // drops and the command line get.
                var dialog = new CommonOpenFileDialog();
                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    var myAPath = dialog.FileName;
                    g_PageComics.OpenBook(myAPath);
                }
            }

            // 1番
            if (e.Key == Key.D1 || e.Key == Key.NumPad1)
            {
                // Switching modes keeps G_今のページ unchanged and only redraws.
                g_PageComics.G_２ページモード = false;

                g_PageComics.Display();
            }

            // 2
            if (e.Key == Key.D2 || e.Key == Key.NumPad2)
            {
                g_PageComics.G_２ページモード = true;

                g_PageComics.Display();
            }
        }

        /// <summary>
        /// Uses the same stepping and clamping as the arrow keys: scrolling down (negative Delta)
        /// moves forward, scrolling up moves back, and a zero Delta does nothing.
        /// </summary>
        private void マウスホイールでページを移動する(MouseWheelEventArgs e)
        {
            if (e.Delta < 0)
            {
                if (g_PageComics.G_２ページモード)
                {
                    g_PageComics.G_今のページ += 2;
                }
                else
                {
                    g_PageComics.G_今のページ += 1;
                }
                if (g_PageComics.G_今のページ > g_PageComics.G_最大ページ)
                {
                    if (g_PageComics.G_２ページモード)
                    {
                        if (g_PageComics.G_最大ページ % 2 == 0)
                        {
                            g_PageComics.G_今のページ = g_PageComics.G_最大ページ;
                        }
                        else if (g_PageComics.G_最大ページ % 2 == 1)
                        {
                            g_PageComics.G_今のページ = g_PageComics.G_最大ページ - 1;
                        }
                    }
                    else
                    {
                        g_PageComics.G_今のページ = g_PageComics.G_最大ページ;
                    }
                }
                g_PageComics.Display();
            }

            if (e.Delta > 0)
            {
                if (g_PageComics.G_２ページモード)
                {
                    g_PageComics.G_今のページ -= 2;
                }
                else
                {
                    g_PageComics.G_今のページ -= 1;
                }

                if (g_PageComics.G_今のページ < 0)
                {
                    g_PageComics.G_今のページ = 0;
                }

                g_PageComics.Display();
            }
        }

        /// <summary>
        /// Handles the command-line path as a drop is handled, except that the path keeps its case;
        /// the page to open first is reset to 0 beforehand. With no argument the path is empty, so
        /// both existence checks fail and only the shelf list is cleared.
        /// </summary>
        private void ファイルを開くときの処理(object sender, RoutedEventArgs e)
        {
            // 最初に表示するページは表紙
            Application.Current.Properties["開くページ"] = 0;

            // コマンドラインのパスを取得する
            g_ComicsAPath = GetCommandLinePath();

            // 歴史をセーブする
            var oUseDBHistories = new UseDBHistories();
            oUseDBHistories.歴史に追加する(g_ComicsAPath);

            // 歴史記メニューを作る

            g_PageBookShelfs.MakeHistoriesMenu();

            if (Content == g_PageComics)
            {
                if (File.Exists(g_ComicsAPath))
                {
                    Title = Path.GetFileName(g_ComicsAPath) + "(" + g_ComicsAPath + ")";

                    g_PageComics.OpenBook(g_ComicsAPath);
                }
            }
            else if (Content == g_PageBookShelfs)
            {
                // 本棚の一覧を削除します
                g_PageBookShelfs.ItemsClear();

                // フォルダが指定された時
                if (Directory.Exists(g_ComicsAPath))
                {
                    Title = Path.GetFileName(g_ComicsAPath) + "(" + g_ComicsAPath + ")";

                    g_PageBookShelfs.OpenBookShelf(g_ComicsAPath);
                }
                // ZIPファイルを表示する
                else if (File.Exists(g_ComicsAPath) && Path.GetExtension(g_ComicsAPath).ToLower() == ".zip")
                {
                    // Here the shared entry is reset before the shelf opens, and the next tick
                    // restores the window's arrow.
                    Application.Current.Properties["マウスカーソル"] = Cursors.Wait;
                    Cursor = Cursors.Wait;

                    // ZIPを開きます
                    new MSUnZip().OpenZIP(g_ComicsAPath, my出力先);

                    // 画像ファイルを以外を消去する
                    new MSUnZip().画像ファイル以外を消去する(my出力先);

                    Application.Current.Properties["マウスカーソル"] = Cursors.Arrow;

                    g_ComicsAPath = my出力先;
                    Title = Path.GetFileName(g_ComicsAPath) + "(" + g_ComicsAPath + ")";

                    // 本棚を表示
                    g_PageBookShelfs.OpenBookShelf(g_ComicsAPath);
                }
            }
        }

        /// <summary>
        /// On the shelf only Enter is handled, and it runs the same ダブルクリック時 as the page's own
        /// handler name suggests.
        /// </summary>
        private void NavigationWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // マンガを開くとき
            if (Content == g_PageComics)
            {
                左右のキーでページを移動する(e);
            }
            // 本棚を開くとき
            else if (Content == g_PageBookShelfs)
            {
                if (e.Key == Key.Return)
                {
                    g_PageBookShelfs.ダブルクリック時();
                }
            }
        }

        private void NavigationWindow_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // マンガを開くとき
            if (Content == g_PageComics)
            {
                マウスホイールでページを移動する(e);
            }
        }

        private void NavigationWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // ファイル一覧のとき
            if (Content == g_PageBookShelfs)
            {
                ファイルを開くときの処理(sender, e);
            }
        }

        /// <summary>
        /// The timer is stopped first so no tick navigates or opens a book while the work folder
        /// goes to お掃除する.
        /// </summary>
        private void NavigationWindow_Closing(object sender, CancelEventArgs e)
        {
            // タイマーを止める
            MyTimer.Interval = TimeSpan.FromSeconds(0);
            MyTimer.IsEnabled = false;
            MyTimer.Stop();

            // お掃除する
            new お掃除().お掃除する(my出力先);
        }
    }
}
