/*
 * Empties a folder by deleting its files and then its subfolders, leaving the folder itself in
 * place. Any item that cannot be deleted is silently skipped.
 */
using System;
using System.IO;

namespace MangaBook.Models
{
    class お掃除
    {

        public bool お掃除する(string OutAPath)
        {
            // お掃除
            DirectoryInfo directory = new DirectoryInfo(OutAPath);

            //指定したディレクトリ以下のすべてのファイル、ディレクトリの削除
            FileInfo[] files = directory.GetFiles();
            // Only top-level files are deleted here; files deeper down go with their folder below.
            foreach (FileInfo file in files)
            {
                try
                {
                    //ファイルを削除
                    file.Delete();
                }
                catch
                {

                }
            }

            //サブディレクトリもすべて削除
            DirectoryInfo[] subdirectories = directory.GetDirectories();
            foreach (DirectoryInfo subdirectory in subdirectories)
            {
                try
                {
                    subdirectory.Delete(true);
                }
                catch
                {

                }
            }
            Console.WriteLine("Files and Sub-directories deleted successfully");

            // Returns true in every case, even when some deletes failed.
            return true;
        }

    }
}
