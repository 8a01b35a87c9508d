/*
 * Tests MSUnZip.OpenZIP against archives built on the spot inside a uniquely named temp folder.
 * The constructor creates that folder and Dispose deletes it recursively, so each test starts with
 * nothing on disk and leaves nothing behind.
 */
using MangaBook.Models;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Xunit;

namespace MangaBook.Tests
{
    public class MSUnZipTests : IDisposable
    {
        readonly string 置き場 = Path.Combine(Path.GetTempPath(), "MangaBookTests_" + Guid.NewGuid().ToString("N"));

        public MSUnZipTests()
        {
            Directory.CreateDirectory(置き場);
        }

        public void Dispose()
        {
            Directory.Delete(置き場, true);
        }

        [Fact]
        public void OpenZIP_作業フォルダを空けてからShiftJISの名前のまま解凍する()
        {
            string zip = Path.Combine(置き場, "本.zip");
            byte[] 画像 = { 1, 2, 3, 4 };
            // Entry names are written in Shift-JIS, so the test passes only if OpenZIP reads the
            // names back in that encoding.
            using (var archive = new ZipArchive(File.Create(zip), ZipArchiveMode.Create, false, Encoding.GetEncoding("shift-jis")))
            using (Stream stream = archive.CreateEntry("第一巻/表紙.jpg").Open())
            {
                stream.Write(画像, 0, 画像.Length);
            }
            string 出力先 = Path.Combine(置き場, "MangaBook_Work");
            // Stale content left from an earlier book; the assertions expect OpenZIP to remove it.
            Directory.CreateDirectory(Path.Combine(出力先, "前の本"));
            File.WriteAllText(Path.Combine(出力先, "前の本", "1.jpg"), "old");
            File.WriteAllText(Path.Combine(出力先, "前のページ.png"), "old");

            new MSUnZip().OpenZIP(zip, 出力先);

            // A folder path sorts before its own children, so entries[0] is 第一巻 and entries[1] is
            // 表紙.jpg.
            string[] entries = Directory.GetFileSystemEntries(出力先, "*", SearchOption.AllDirectories).OrderBy(x => x).ToArray();
            Assert.Equal(new[] { Path.Combine(出力先, "第一巻"), Path.Combine(出力先, "第一巻", "表紙.jpg") }, entries);
            Assert.Equal(画像, File.ReadAllBytes(entries[1]));
        }

        [Fact]
        public void OpenZIP_ZIPでないファイルは空の作業フォルダを残す()
        {
            string notZip = Path.Combine(置き場, "本.zip");
            File.WriteAllText(notZip, "not a zip");
            // The parent folder まだない does not exist yet, so OpenZIP is expected to create the
            // whole path even when the archive fails to open.
            string 出力先 = Path.Combine(置き場, "まだない", "MangaBook_Work");

            new MSUnZip().OpenZIP(notZip, 出力先);

            Assert.True(Directory.Exists(出力先));
            Assert.Empty(Directory.GetFileSystemEntries(出力先));
        }
    }
}
