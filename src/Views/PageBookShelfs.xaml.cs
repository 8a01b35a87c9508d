/*
 * Lists the manga shelves and pages a reader opens from a folder or a zip file, and passes the
 * chosen book or page to the rest of the app. OpenBookShelf fills g_BookShelfs with zip files as
 * books and g_Pages with image files. Zip books are unpacked into the single work folder my出力先
 * before their pages can be listed or previewed. Search and the favourites button fill
 * g_SearchedBookShelfs, and LvBookShelfs shows whichever of the two collections is its
 * DataContext. Opening a book or page does not navigate here: it writes the path, the page index
 * and a flag into Application.Current.Properties.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MangaBook.Models;

namespace MangaBook.Views
{
    public partial class PageBookShelfs : Page
    {
        /// <summary>
        /// Used as the title of the history-delete confirmation box.
        /// </summary>
        string g_AppName = "マンガの本棚";
        /// <summary>
        /// One shared work folder under the roaming ApplicationData folder. Every unzip on this
        /// page writes into it, so it holds the content of only the most recently unpacked archive.
        /// </summary>
        String my出力先 = String.Concat(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"\MangaBook_Work");
        /// <summary>
        /// The whole shelf. g_SearchedBookShelfs holds a subset of the same MyBook objects, so a
        /// heart set on one shows in the other.
        /// </summary>
        ObservableCollection<MyBook> g_BookShelfs = new ObservableCollection<MyBook>();
        ObservableCollection<MyBook> g_SearchedBookShelfs = new ObservableCollection<MyBook>();
        ObservableCollection<MyPage> g_Pages = new ObservableCollection<MyPage>();
        /// <summary>
        /// Path.GetFullPath resolves these relative paths against the process's current directory
        /// when the page is constructed, not against the executable's folder.
        /// </summary>
        string APath_MyHeart = System.IO.Path.GetFullPath(new System.Uri("Images/red_heart.ico", System.UriKind.Relative).ToString());
        string APath_MyHeart_Blank = System.IO.Path.GetFullPath(new System.Uri("Images/blank_heart.ico", System.UriKind.Relative).ToString());
        /// <summary>
        /// Bound to the history menu and rebuilt from the database by MakeHistoriesMenu.
        /// </summary>
        ObservableCollection<string> g_Histories = new ObservableCollection<string>();

        public PageBookShelfs()
        {
            InitializeComponent();

            FontSize = 18;
            MakeHistoriesMenu();        // メニューの［履歴］を作る。
            右クリックメニューの設定();
            // The DataContext is later switched between g_BookShelfs and g_SearchedBookShelfs, and
            // ハートを反映させる decides what to refresh by comparing against these two instances.
            LvBookShelfs.DataContext = g_BookShelfs;        // ListViewにコレクションをセットする。
            LvPages.DataContext = g_Pages;                  // ListViewにコレクションをセットする。
        }
        /// <summary>
        /// Reloads the history menu from the database, sorted and then de-duplicated, so the menu
        /// lists each stored path once in order.
        /// </summary>
        public void MakeHistoriesMenu()
        {
            g_Histories.Clear();
            foreach (var x in new UseDBHistories().歴史の一覧の取得().OrderBy(x => x).Distinct())
            {
                g_Histories.Add(x);
            }
            // Setting null first makes the binding re-read the collection even though the same
            // instance is assigned again.
            MnuHistories.DataContext = null;
            MnuHistories.DataContext = g_Histories;
        }

        /// <summary>
        /// Replaces the current shelf with the contents of a folder or a zip file. Any other path
        /// returns without changing anything.
        /// </summary>
        public void OpenBookShelf(string APath){
            if (!System.IO.Directory.Exists(APath) && !(System.IO.File.Exists(APath) && Path.GetExtension(APath).ToLower() == ".zip")) { return; }
            if (Path.GetExtension(APath).ToLower() == ".zip") {
                // The zip is unpacked into the work folder and non-image files are deleted there.
                // From here on, the work folder is treated as the shelf folder.
                new MSUnZip().OpenZIP(APath, my出力先);
                new MSUnZip().画像ファイル以外を消去する(my出力先);
                APath = my出力先;
            }
            // Read before the lists are cleared; APath is a folder here, as a file that is not a
            // zip returned above.
            string[] files = System.IO.Directory.GetFiles(APath, "*.*", System.IO.SearchOption.AllDirectories);
            TxbSearch.Text = "";
            Img表紙.DataContext = null;
            g_SearchedBookShelfs.Clear();       // 検索バーをクリアした時、入力されたテキストにマッチしたアイテムが残っているので。
            g_BookShelfs.Clear();               // クリアしないと、別の棚に、前に開いた棚のアイテムが残る。
            g_Pages.Clear();                    // クリアしないと、別の棚に、前に開いた棚のアイテムが残る。

            LvBookShelfs.DataContext = g_BookShelfs;
            // After the zip branch, APath names the work folder, so the extension is never .zip
            // here. The shelf folder itself is therefore always added as the first book.
            if (Path.GetExtension(APath).ToLower() != ".zip"){
                var myBook = new MyBook(){
                    APath = APath,
                    Alias = Path.GetFileName(APath)
                };
                g_BookShelfs.Add(myBook);
            }
            // One counter numbers both pages and books in file order. With a.jpg, b.zip and c.png,
            // they get 0, 1 and 2, so page numbers can skip values.
            int i = 0;
            foreach (string file in files){
                string ext = Path.GetExtension(file).ToLower();
                if (isImage(file)){
                    MyPage page = new MyPage();
                    page.APath = file;
                    page.Alias = Path.GetFileName(file);
                    page.Number = i++;
                    g_Pages.Add(page);
                }
                if (ext == ".zip"){
                    MyBook myBook = new MyBook();
                    myBook.APath = file;
                    myBook.Alias = Path.GetFileName(file);
                    myBook.Number = i++;
                    g_BookShelfs.Add(myBook);
                }
            }
            // Hearts are refreshed only on the collection currently shown, which at this point is
            // g_BookShelfs.
            ハートを反映させる();
        }
        /// <summary>
        /// Shows a cover for the selected book and, for zip books, lists every page.
        /// </summary>
        private void LvBookShelfs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LvBookShelfs.SelectedIndex == -1) { return; }   // フォーカスがない場合に発生する（SelectedIndex==-1）
            MyBook item = LvBookShelfs.Items[LvBookShelfs.SelectedIndex] as MyBook;
            if (item != null){
                String strAPath = item.APath.ToString();
                // This cleans the work folder and unzips the book to get its first image. 全ページの表示
                // then relies on that cleaned folder.
                解凍した１枚目のページを表示する(strAPath);    // ページ数を知るためには解凍が必要。
                // A folder book keeps the page list built when the shelf was opened.
                if (!System.IO.Directory.Exists(item.APath)){
                    全ページの表示(item);                           // 全ページを[LvPage]に表示する
                }
            }
            // Brings the first page into view after the list has been refilled.
            if (g_Pages.Count > 0)
            {
                LvPages.ScrollIntoView(LvPages.Items[0]);
            }
        }
        /// <summary>
        /// Unpacks the book into the work folder without cleaning it first, so it expects its
        /// caller to have cleaned it. It then lists every file left there as a page, in GetFiles
        /// order.
        /// </summary>
        private void 全ページの表示(MyBook myBook)
        {
            g_Pages.Clear();
            Application.Current.Properties["マウスカーソル"] = Cursors.Wait;
            new MSUnZip().OpenZIP(myBook.APath, my出力先);
            new MSUnZip().画像ファイル以外を消去する(my出力先);
            Application.Current.Properties["マウスカーソル"] = Cursors.Arrow;
            string[] images = System.IO.Directory.GetFiles(my出力先, "*.*", System.IO.SearchOption.AllDirectories);
            foreach (string image in images)
            {
                MyPage page = new MyPage();
                page.APath = image;
                page.Alias = Path.GetFileName(image);
                g_Pages.Add(page);
            }
            LvPages.DataContext = g_Pages;
        }
        /// <summary>
        /// Empties the work folder and all three collections before another shelf is opened.
        /// </summary>
        public void ItemsClear()
        {
            new お掃除().お掃除する(my出力先);
            g_BookShelfs.Clear();
            g_SearchedBookShelfs.Clear();
            g_Pages.Clear();
        }

        /// <summary>
        /// Sets the preview image. For a zip, this is the first file GetFiles returns after
        /// unpacking; for an image path, it is that image. For a folder, nothing is shown.
        /// </summary>
        private void 解凍した１枚目のページを表示する(string myAPath)
        {
            if (System.IO.Path.GetExtension(myAPath).ToLower() == ".zip")
            {
                Application.Current.Properties["マウスカーソル"] = Cursors.Wait;
                // Cleaning first stops images from an earlier archive from being picked as
                // files[0].
                new お掃除().お掃除する(my出力先);
                new MSUnZip().OpenZIP(myAPath, my出力先);
                new MSUnZip().画像ファイル以外を消去する(my出力先);
                Application.Current.Properties["マウスカーソル"] = Cursors.Arrow;
                string[] files = System.IO.Directory.GetFiles(my出力先, "*.*", System.IO.SearchOption.AllDirectories);
                if (files.Length > 0)
                {
                    Img表紙.DataContext = new MakeBitmapFromAPath().GetBitmapImage(files[0]);
                }
            }
            else
            {
                if (isImage(myAPath)){
                    Img表紙.DataContext = new MakeBitmapFromAPath().GetBitmapImage(myAPath);
                }
            }
        }

        /// <summary>
        /// The check looks only at the extension, compared in lower case: "a.PNG" passes, while "a"
        /// or "a.pdf" does not. The file's contents are never read.
        /// </summary>
        private bool isImage(string path)
        {
            string ext = Path.GetExtension(path).ToLower();
            if (ext == ".jpg" || ext == ".jpeg" || ext == ".bmp" || ext == ".gif" || ext == ".png" || ext == ".tif" || ext == ".tiff" || ext == ".webp")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Both lists are checked. When both have a selection, the page handler runs last, so its
        /// path and index overwrite the book's.
        /// </summary>
        public void ダブルクリック時()
        {
            if (LvBookShelfs.SelectedIndex != -1) { LvBookShelfs_PreviewMouseDoubleClick(null, null); }
            if (LvPages.SelectedIndex != -1) { LvPages_PreviewMouseDoubleClick(null,null); }
        }
        /// <summary>
        /// Hands the selected book to the reader through app-wide properties. Setting 本に移動 to true
        /// is what signals that a book should be opened.
        /// </summary>
        public void LvBookShelfs_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (LvBookShelfs.SelectedIndex == -1) { return; }   // フォーカスがない場合に発生するっぽい（SelectedIndex==-1）
            MyBook item = LvBookShelfs.Items[LvBookShelfs.SelectedIndex] as MyBook;
            if (item != null){
                String myAPath = item.APath.ToString();
                Application.Current.Properties["絶対パス"] = myAPath;
                // A book always opens at its first page.
                Application.Current.Properties["開くページ"] = 0;
                Application.Current.Properties["本に移動"] = true;
            }
        }
        /// <summary>
        /// Filters the full shelf by every typed word. Empty text restores the full shelf instead.
        /// </summary>
        private void BtnSearch_Click(object sender, RoutedEventArgs e)
        {
            if (TxbSearch.Text == "") { LvBookShelfs.DataContext = g_BookShelfs; return; }
            g_SearchedBookShelfs.Clear();
            List<MyBook> books = g_BookShelfs.ToList();
            // The text is split on both the ASCII space and the full-width space. Doubled spaces
            // produce empty words, which Contains matches for every alias, so they do not narrow
            // the result.
            string[] words = TxbSearch.Text.ToLower().Split(new Char[] { ' ', '　' });
            for (int i = 0; i < words.Length; i++)
            {
                string word = words[i];
                // Each pass narrows the previous result, so all words must appear. "one piece"
                // keeps "One Piece 01.zip" but drops "one shot.zip".
                books = books.Where(a => a.Alias.ToLower().Contains(word.ToLower())).ToList();
            }

            foreach (MyBook item in books)
            {
                g_SearchedBookShelfs.Add(item);
            }
            // The filtered list is shown in place of the full shelf. Hearts are not refreshed
            // here.
            LvBookShelfs.DataContext = g_SearchedBookShelfs;
        }

        /// <summary>
        /// Selecting a page only previews it; double-clicking is what opens it.
        /// </summary>
        private void LvPages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LvPages.SelectedIndex == -1) { return; }   // フォーカスがない場合に発生する（SelectedIndex==-1）
            // A page left from a book that the reader has since unpacked over the work folder is gone.
            if (!File.Exists(((MyPage)LvPages.SelectedItem).APath)) { return; }
            Img表紙.DataContext = new MakeBitmapFromAPath().GetBitmapImage(((MyPage)LvPages.SelectedItem).APath);
        }
        /// <summary>
        /// Opens at the selected page. The index passed is the position in the page list, not
        /// MyPage.Number.
        /// </summary>
        private void LvPages_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (LvPages.SelectedIndex == -1) { return; }   // フォーカスがない場合に発生する（SelectedIndex==-1）
            MyPage item = LvPages.Items[LvPages.SelectedIndex] as MyPage;
            if (item != null)
            {
                String myAPath = item.APath.ToString();
                Application.Current.Properties["絶対パス"] = myAPath;
                int i = LvPages.SelectedIndex; if (i == -1) { i = 0; }
                Application.Current.Properties["開くページ"] = i;
                Application.Current.Properties["本に移動"] = true;
            }
        }
        /// <summary>
        /// The context menu belongs to the shelf list only. Both items act on the book that is
        /// selected when the menu is used.
        /// </summary>
        private void 右クリックメニューの設定()
        {
            // 右クリックメニューの設定。
            ContextMenu contextMenu = new ContextMenu();
            MenuItem mnu1 = new MenuItem();
            MenuItem mnu2 = new MenuItem();
            mnu1.Header = "お気に入りに追加";
            mnu1.Name = "RegisterFav";
            mnu1.Click += new System.Windows.RoutedEventHandler(MenuItem_お気に入りに追加_Click);
            mnu2.Header = "お気に入りから削除";
            mnu2.Name = "RemoveFav";
            mnu2.Click += new System.Windows.RoutedEventHandler(MenuItem_お気に入りから削除_Click);
            contextMenu.Items.Add(mnu1);
            contextMenu.Items.Add(mnu2);
            LvBookShelfs.ContextMenuOpening += new System.Windows.Controls.ContextMenuEventHandler(ContextMenu_Click);
            LvBookShelfs.ContextMenu = contextMenu;
        }
        void ContextMenu_Click(object sender, ContextMenuEventArgs e)
        {
        }
        //［お気に入りに追加］が押された時の
        private void MenuItem_お気に入りに追加_Click(object sender, RoutedEventArgs e)
        {
            // The menu item's parent ContextMenu gives its PlacementTarget, which is the list the
            // menu was opened on.
            ContextMenu contextMenu = (e.Source as MenuItem).Parent as ContextMenu;
            UIElement uie = contextMenu.PlacementTarget;
            if (uie is ListView){
                ListView listView = (ListView)uie;
                if (listView.SelectedIndex != -1)
                {
                    MyBook item = (MyBook)listView.Items[listView.SelectedIndex];
                    // Paths are stored in lower case. ハートを反映させる also compares in lower case, so
                    // case differences in stored paths still match.
                    new UseDBFavorites().お気に入りに追加する(item.APath.ToLower());
                }
                // 全てのブックシェルフを判定するよりも、表示されているものだけ判定するほうが早い。
                ハートを反映させる();
            }
        }
        //［お気に入りから削除］が押された時の
        private void MenuItem_お気に入りから削除_Click(object sender, RoutedEventArgs e)
        {
            ContextMenu contextMenu = (e.Source as MenuItem).Parent as ContextMenu;
            UIElement uie = contextMenu.PlacementTarget;
            if (uie is ListView)
            {
                ListView listView = (ListView)uie;
                if (listView.SelectedIndex != -1)
                {
                    MyBook item = (MyBook)listView.Items[listView.SelectedIndex];
                    new UseDBFavorites().お気に入りから削除する(item.APath.ToLower());
                }
                // 全てのブックシェルフを判定するよりも、表示されているものだけ判定するほうが早い。
                ハートを反映させる();
            }
        }
        private bool isExistInFavorites(string APath)
        {
            bool result = false; var list = new UseDBFavorites().ハートの一覧の取得();
            foreach (string favorite in list) {             // お気に入り
                foreach(MyBook book in g_BookShelfs){       // ブックシェルフ
                    if (book.APath.ToLower() == favorite.ToLower())
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Redraws the heart of every book in the list currently shown. First every heart is set
        /// blank, then only the books whose lower-cased path matches a favourite get a red heart.
        /// </summary>
        private void ハートを反映させる()
        {
            // お気に入りに入っているのを取得する。
            string[] favorites = new UseDBFavorites().ハートの一覧の取得();
            if (LvBookShelfs.DataContext == g_BookShelfs) { 

                // いったん空白のハートを入れる。
                foreach (MyBook book in g_BookShelfs)
                {
                    book.MyHeart = APath_MyHeart_Blank;
                }

                // 空ではないハートを書き込む。
                foreach (string favorite in favorites)
                {
                    foreach (MyBook book in g_BookShelfs)
                    {
                        if (book.APath.ToLower() == favorite.ToLower())
                        {
                            book.MyHeart = APath_MyHeart;
                            // Only the first matching book per favourite is marked.
                            break;
                        }
                    }
                }
                // Rebinding through null is what makes the list show the changed MyHeart values.
                LvBookShelfs.DataContext = null;
                LvBookShelfs.DataContext = g_BookShelfs;
            }
            else if (LvBookShelfs.DataContext == g_SearchedBookShelfs)
            {
                foreach (MyBook book in g_SearchedBookShelfs)
                {
                    book.MyHeart = APath_MyHeart_Blank;
                }
                foreach (string favorite in favorites)
                {
                    foreach (MyBook book in g_SearchedBookShelfs)
                    {
                        if (book.APath.ToLower() == favorite.ToLower())
                        {
                            book.MyHeart = APath_MyHeart;
                            break;
                        }
                    }
                }
                LvBookShelfs.DataContext = null;
                LvBookShelfs.DataContext = g_SearchedBookShelfs;
            }
        }
        //対象のUIスレッドのDispatcher上で指定された一連のアクションを実行し、Dispatcherのメッセージキューで保留中のすべてのメッセージを処理します。
        private void DoEvents()
        {
            // Runs a nested message loop until a Background-priority callback ends the frame. This
            // lets queued messages of higher priority be processed before it returns.
            DispatcherFrame frame = new DispatcherFrame();
            DispatcherOperationCallback cb = delegate (object obj)
            {
                ((DispatcherFrame)obj).Continue = false;
                return null;
            };
            //Waitを設定
            Dispatcher.CurrentDispatcher.BeginInvoke(
                 DispatcherPriority.Background, cb, frame);
            //Waitが設定されたFrameを待つ
            Dispatcher.PushFrame(frame);
        }

        /// <summary>
        /// Shows only favourite books from the current shelf, listed in the order the database
        /// returns the favourites. It also clears the search box and the page list.
        /// </summary>
        private void BtnHeart_Click(object sender, RoutedEventArgs e)
        {
            TxbSearch.Clear();
            g_Pages.Clear();                      // 本棚に移動するため。
            g_SearchedBookShelfs.Clear();           // 検索バーをクリアした時、入力されたテキストにマッチしたアイテムが残っているので。
            string[] favorites = new UseDBFavorites().ハートの一覧の取得();
            foreach (string favorite in favorites)
            {
                foreach (MyBook book in g_BookShelfs)
                {
                    if (book.APath.ToLower() == favorite.ToLower())
                    {
                        g_SearchedBookShelfs.Add(book);
                    }
                }
            }
            LvBookShelfs.DataContext = null;
            LvBookShelfs.DataContext = g_SearchedBookShelfs;
            ハートを反映させる();
        }

        private void BtnBlankHeart_Click(object sender, RoutedEventArgs e)
        {
            // Returns to the full shelf without recomputing hearts.
            LvBookShelfs.DataContext = g_BookShelfs;
        }

        /// <summary>
        /// A right-click on a history entry's TextBlock deletes that path from the history after an
        /// OK confirmation. The menu is then rebuilt from the database.
        /// </summary>
        private void MnuHistories_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource is TextBlock) {
                if (MessageBox.Show("履歴を本当に削除しますか？", g_AppName, MessageBoxButton.OKCancel, MessageBoxImage.Question) != MessageBoxResult.OK) { return; }
                // Lower-cased to match the form used when opening from history.
                var item = ((TextBlock)e.OriginalSource).Text.ToLower();
                new UseDBHistories().歴史から削除する(item);
                g_Histories.Remove(item);
                MakeHistoriesMenu();
            }
        }
        /// <summary>
        /// A click can land on the Run inside the entry or on its TextBlock, so both are handled
        /// the same way. The lower-cased path is opened after the current shelf is cleared.
        /// </summary>
        private void MnuHistories_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource is Run)
            {
                var item = ((Run)e.OriginalSource).Text.ToLower();
                ItemsClear();               // 今表示しているものを削除する。
                OpenBookShelf(item);        // 選択した本棚を開く。
                // The added entry is replaced when MakeHistoriesMenu reloads from the database, so
                // the menu shows what the database holds.
                g_Histories.Add(item);      // 最後に開いた本棚の履歴が消えていたので。
                MakeHistoriesMenu();        // それをもとに、もう一回メニューの［履歴］を作る。
            }
            else if (e.OriginalSource is TextBlock)
            {
                var item = ((TextBlock)e.OriginalSource).Text.ToLower();
                ItemsClear();               // 今表示しているものを削除する。
                OpenBookShelf(item);        // 選択した本棚を開く。
                g_Histories.Add(item);      // 最後に開いた本棚の履歴が消えていたので。
                MakeHistoriesMenu();        // それをもとに、もう一回メニューの［履歴］を作る。
            }
        }

        /// <summary>
        /// Clearing the box and rerunning the search takes the empty-text branch, which shows the
        /// full shelf again.
        /// </summary>
        private void Btn削除_Click(object sender, RoutedEventArgs e)
        {
            TxbSearch.Clear();
            BtnSearch_Click(sender, e);
        }

        private void MnuClose_Click(object sender, RoutedEventArgs e)
        {
            // Closing works only when this page sits directly in a NavigationWindow. Any other
            // parent leaves parent null.
            var parent = this.Parent as System.Windows.Navigation.NavigationWindow;
            parent.Close();
        }

        /// <summary>
        /// The path is opened first and then stored in the history, which makes it appear in the
        /// rebuilt menu.
        /// </summary>
        private void MnuOpenFolder_Click(object sender, RoutedEventArgs e)
        {
            // フォルダ選択ダイアログの宣言と各プロパティの設定。
            // ファイルを開くダイアログと同じインターフェース。
            var folderDialog = new CommonOpenFileDialog
            {
                IsFolderPicker = true       // フォルダ選択モードにする。
            };
            // もしも、フォルダ選択ダイアログが開かれたら（当たり前）。
            if (folderDialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                var path = folderDialog.FileName;
                OpenBookShelf(path);        // 選択した本棚を開く。
                new UseDBHistories().歴史に追加する(path);
                MakeHistoriesMenu();        // 歴史メニューを作る。フォルダを開いた時。
            }
        }

        /// <summary>
        /// Any file can be picked. OpenBookShelf acts only on zip files and returns for anything
        /// else.
        /// </summary>
        private void MnuOpenFile_Click(object sender, RoutedEventArgs e)
        {
            // ファイル選択ダイアログの宣言と各プロパティの設定。
            var fileDialog = new CommonOpenFileDialog
            {
                IsFolderPicker = false       // フォルダ選択モードにしない。
            };
            // もしも、ファイル選択ダイアログが開かれたら（当たり前）。
            if (fileDialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                var path = fileDialog.FileName;
                OpenBookShelf(path);        // 選択した本棚を開く。
                new UseDBHistories().歴史に追加する(path);
                MakeHistoriesMenu();        // メニューの［履歴］を作る。ファイルを開いた時。
            }
        }

        /// <summary>
        /// Opens a fixed web page through Process.Start.
        /// </summary>
        private void BtnAltetra_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://blog.example/sample-author/");
        }
    }
}
