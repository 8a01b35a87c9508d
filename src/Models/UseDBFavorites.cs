/*
 * Keeps a list of favorite paths in the SQLite file MangaBook.db under the user's roaming
 * application-data folder. The constructor makes sure the folder and the Favorites table exist.
 * Each later call opens its own connection, runs one parameterized statement and closes it again,
 * so no connection is held between calls. Adding stores the path as given, while the list comes
 * back lower-cased.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;

namespace MangaBook.Models
{
    class UseDBFavorites
    {
        //DBの場所
        private string g_MyDBFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\MangaBook";

        /// <summary>
        /// The folder is created first because SQLite creates a missing database file on open, but
        /// not a missing folder.
        /// </summary>
        public UseDBFavorites()
        {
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
                    //[Favorites]テーブルが存在していなければ作る
                    command.CommandText = "CREATE TABLE IF NOT EXISTS [Favorites]([id] INTEGER PRIMARY KEY,[APath] TEXT NOT NULL,[Level] INTEGER,[Color] INTEGER)";
                    // The Color column is created, but no method here writes or reads it.
                    command.ExecuteNonQuery();
                }
            }
        }

        public void お気に入りに追加する(string APath)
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
                    // Level is always 1 and Color stays NULL. APath has no unique constraint, so
                    // adding the same path twice gives two rows.
                    command.CommandText = "INSERT INTO [Favorites]([APath],[Level]) VALUES ($APath,$Level)";
                    // The path is stored with its case unchanged.
                    command.Parameters.Add(new SqliteParameter { ParameterName = "$APath", Value = APath });
                    command.Parameters.Add(new SqliteParameter { ParameterName = "$Level", Value = 1 });
                    command.ExecuteNonQuery();
                }
            }
        }

        public void お気に入りから削除する(string APath)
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
                    command.CommandType = CommandType.Text;
                    // Removes every row whose text equals APath exactly. SQLite's default =
                    // comparison on TEXT is case-sensitive, so the path must be passed in the case
                    // it was stored in.
                    command.CommandText = "DELETE FROM [Favorites] WHERE [APath] = $APath";
                    command.Parameters.Add(new SqliteParameter { ParameterName = "$APath", Value = APath });
                    command.ExecuteNonQuery();
                }
            }
        }

        public string[] ハートの一覧の取得()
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
                    command.CommandText = "SELECT [APath],[Level] FROM [Favorites]";

                    // Rows come back in whatever order SQLite chooses, as the query has no ORDER
                    // BY.
                    SqliteDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        string APath = (string)reader["APath"];
                        long Level = (long)reader["Level"];
                        // Returned paths are lower-cased, and duplicate rows come back as
                        // duplicate entries; an empty table gives an empty array.
                        list.Add(APath.ToLower());
                    }
                }
            }

            return list.ToArray();
        }

    }
}
