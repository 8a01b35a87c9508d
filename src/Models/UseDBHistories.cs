/*
 * Keeps a history of opened paths in the Histories table of the same MangaBook.db file that
 * UseDBFavorites uses. The constructor ensures the folder and the table exist; each method then
 * opens its own short-lived connection for one parameterized statement. Paths are lower-cased both
 * when written and when deleted, so adding and removing match whatever case the caller uses, and
 * the list is returned lower-cased too.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;


namespace MangaBook.Models
{
    class UseDBHistories
    {
        //DBの場所
        private string g_MyDBFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\MangaBook";

        /// <summary>
        /// This is the temporary folder that archives are extracted into; it is kept out of the
        /// history.
        /// </summary>
        private string my出力先 = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\MangaBook_Work";
        public UseDBHistories()
        {
            // The folder is created before the first open because SQLite will create the database
            // file but not its folder.
            Directory.CreateDirectory(this.g_MyDBFolder);
            this.CreateTables();
        }

        private void CreateTables()
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + this.g_MyDBFolder + "\\MangaBook.db"))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }

                using (SqliteCommand command = connection.CreateCommand())
                {
                    //[Histories]テーブルが存在していなければ作る
                    command.CommandText = "CREATE TABLE IF NOT EXISTS [Histories]([id] INTEGER PRIMARY KEY,[APath] TEXT NOT NULL,[Level] INTEGER,[Color] INTEGER)";
                    command.ExecuteNonQuery();
                }
            }
        }


        public void 歴史に追加する(string APath)
        {

            // Empty paths and the extraction folder itself are skipped. The comparison with my出力先
            // is exact and case-sensitive, so only that same spelling is filtered out.
            if (APath == "") { return; }
            if (APath == my出力先) { return; }

            using (SqliteConnection connection = new SqliteConnection("Data Source=" + this.g_MyDBFolder + "\\MangaBook.db"))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }

                using (SqliteCommand command = connection.CreateCommand())
                {
                    // No uniqueness is enforced, so opening the same book again adds another row
                    // with Level 1 and a NULL Color.
                    command.CommandText = "INSERT INTO [Histories]([APath],[Level]) VALUES ($APath,$Level)";
                    command.Parameters.Add(new SqliteParameter { ParameterName = "$APath", Value = APath.ToLower() });
                    command.Parameters.Add(new SqliteParameter { ParameterName = "$Level", Value = 1 });
                    command.ExecuteNonQuery();
                }
            }
        }

        public void 歴史から削除する(string APath)
        {
            // An empty path is ignored instead of running a delete.
            if (APath == "") { return; }


            using (SqliteConnection connection = new SqliteConnection("Data Source=" + this.g_MyDBFolder + "\\MangaBook.db"))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }

                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = "DELETE FROM [Histories] WHERE [APath] = $APath";
                    // Lower-casing here mirrors 歴史に追加する. For example, "C:\Books\A.zip" deletes the
                    // row stored as "c:\books\a.zip", together with any duplicates of it.
                    command.Parameters.Add(new SqliteParameter { ParameterName = "$APath", Value = APath.ToLower() });
                    command.ExecuteNonQuery();
                }
            }
        }

        public string[] 歴史の一覧の取得()
        {
            List<string> list = new List<string>();
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + this.g_MyDBFolder + "\\MangaBook.db"))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }

                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT [APath],[Level] FROM [Histories]";

                    // Rows are read in whatever order SQLite returns them, since the query has no
                    // ORDER BY; an empty table gives an empty array.
                    SqliteDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        string APath = ((string)reader["APath"]).ToLower();
                        long Level = (long)reader["Level"];
                        list.Add(APath.ToLower());
                    }
                }
            }

            return list.ToArray();
        }

    }
}
