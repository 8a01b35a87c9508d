/*
 * Tests the history and favorites stores against a SQLite database placed inside a per-test temp
 * folder. Pointing XDG_CONFIG_HOME there moves ApplicationData on Mono, so the tests never touch a
 * real profile.
 */
using MangaBook.Models;
using Microsoft.Data.Sqlite;
using System;
using System.IO;
using Xunit;

namespace MangaBook.Tests
{
    /// <summary>
    /// 履歴とお気に入り。MangaBook.db はこのテストの一時フォルダの中に作る（Mono では
    /// ApplicationData が XDG_CONFIG_HOME に従う）。同じクラスの中なので順に走る。
    /// </summary>
    public class UseDBTests : IDisposable
    {
        readonly string 置き場 = Path.Combine(Path.GetTempPath(), "MangaBookTests_" + Guid.NewGuid().ToString("N"));

        public UseDBTests()
        {
            Directory.CreateDirectory(置き場);
            // コードは「\MangaBook」を足すので、Linux ではこのフォルダの隣、置き場の中に名前ができる。
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(置き場, "config"));
        }

        public void Dispose()
        {
            // Closes pooled connections before the folder that holds the database file is deleted.
            SqliteConnection.ClearAllPools();
            Directory.Delete(置き場, true);
        }

        [Fact]
        public void 履歴_空と作業フォルダは残さず小文字で残し大文字小文字を問わず消す()
        {
            var oUseDBHistories = new UseDBHistories();
            oUseDBHistories.歴史に追加する(@"C:\Comics\ワンピース");
            oUseDBHistories.歴史に追加する("");
            // The app's own work folder, expected to be left out of the history.
            oUseDBHistories.歴史に追加する(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\MangaBook_Work");
            oUseDBHistories.歴史に追加する(@"D:\Zips\Book1.ZIP");

            // A fresh instance reads back from the database: entries are lowercased and kept in
            // insertion order, and the empty entry and the work folder are gone.
            Assert.Equal(new[] { @"c:\comics\ワンピース", @"d:\zips\book1.zip" }, new UseDBHistories().歴史の一覧の取得());

            oUseDBHistories.歴史から削除する(@"C:\COMICS\ワンピース");

            Assert.Equal(new[] { @"d:\zips\book1.zip" }, new UseDBHistories().歴史の一覧の取得());
        }

        [Fact]
        public void お気に入り_追加して削除したものはハートの一覧から消える()
        {
            var oUseDBFavorites = new UseDBFavorites();
            // The caller lowercases these paths itself, unlike the history test.
            oUseDBFavorites.お気に入りに追加する(@"C:\Comics\ワンピース".ToLower());
            oUseDBFavorites.お気に入りに追加する(@"D:\Zips\Book1.ZIP".ToLower());

            oUseDBFavorites.お気に入りから削除する(@"C:\Comics\ワンピース".ToLower());

            Assert.Equal(new[] { @"d:\zips\book1.zip" }, new UseDBFavorites().ハートの一覧の取得());
        }
    }
}
