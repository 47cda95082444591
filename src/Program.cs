/*
 * Shows the login dialog first and runs the message loop on the main form that the login exposes
 * only when the login returns OK; otherwise the program ends.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace L_Note
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FormLogin login = new FormLogin();
            if (login.ShowDialog() == DialogResult.OK)
            {
                Application.Run(login.Main);
            }
        }

        /// <summary>
        /// conf\DB_conf.txt の最終行のデータベース。無ければ同梱のスキーマ L_Note.sql から作成する
        /// </summary>
        internal static string DbFile()
        {
            // The conf path is relative to the working directory, and Last() throws on an empty
            // conf file.
            string strDbFile = File.ReadAllLines(Path.Combine("conf", "DB_conf.txt")).Last();
            if (!File.Exists(strDbFile))
            {
                // Opening a SQLite connection to a missing file creates it; the whole schema
                // script then runs as one command text.
                using (var con = new SQLiteConnection("Data Source=" + strDbFile))
                {
                    con.Open();
                    SQLiteCommand cmd = con.CreateCommand();
                    // The schema is read from the program folder, unlike the conf and database
                    // paths, which may be relative.
                    cmd.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "L_Note.sql"));
                    cmd.ExecuteNonQuery();
                }
            }
            return strDbFile;
        }
    }
}
