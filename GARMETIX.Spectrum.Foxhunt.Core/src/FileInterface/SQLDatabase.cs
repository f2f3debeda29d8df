/*
 * Keeps one SQLite connection and one reusable command for a single database file.
 * CreateNewDataBase opens the file, builds the shared command and sets Connected, which gates both
 * execute methods. Non-query statements reuse the shared command, while queries run on a command
 * the caller gets from CreateCMD. Statement failures are logged as warnings and never rethrown.
 * CloseDB disposes everything and resets the gate.
 */
using System;
using log4net;
using System.Data.SQLite;

namespace GARMETIX.Spectrum.Foxhunt.Core.FileInterface
{
    class SQLDatabase
    {
        private static readonly ILog Logger = LogManager.GetLogger("SQL Database");
        private SQLiteCommand Cmd;
        private SQLiteConnection Conn;
        private bool Connected = false;

        internal void CloseDB()
        {
            if (Cmd != null)
            {
                Cmd.Dispose();
                Cmd = null;
            }
            if (Conn != null)
            {
                Conn.Close();
                Conn.Dispose();
                Conn = null;
            }
            // Clearing pools and running finalizers makes pooled or unfinalized connection objects
            // let go of the database file after closing.
            SQLiteConnection.ClearAllPools();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Connected = false;
        }

        /// <summary>
        /// Conn must already be open, so this only works after CreateNewDataBase.
        /// </summary>
        internal SQLiteCommand CreateCMD()
        {
            SQLiteCommand cmd = new SQLiteCommand();
            cmd = Conn.CreateCommand();
            return cmd;
        }

        internal void CreateNewDataBase(string filename)
        {
            ConnectDB(filename);
            Cmd = CreateCMD();
            Connected = true;
        }

        /// <summary>
        /// Does nothing when not connected; a failing statement is logged with its text and the
        /// message, and the caller is not told.
        /// </summary>
        internal void ExecuteNonQuerySQL(string SQL)
        {
            if (Connected)
            {
                try
                {
                    Cmd.CommandText = SQL;
                    Cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Logger.Warn("Command Exception - " + SQL.ToString());
                    Logger.Warn("Command Exception - " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns null when not connected or when the query fails; otherwise the caller owns the
        /// reader.
        /// </summary>
        internal SQLiteDataReader ExecuteQuerySQL(string SQL, SQLiteCommand cmd)
        {
            SQLiteDataReader dbread;

            if (Connected)
            {
                try
                {
                    cmd.CommandText = SQL;
                    dbread = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    Logger.Warn("Query Exception - " + SQL.ToString());
                    Logger.Warn("Query Exception - " + ex.Message);
                    dbread = null;
                }
            }
            else
                return null;
            return dbread;
        }

        /// <summary>
        /// Not gated by Connected; it binds to whatever Conn holds at the time.
        /// </summary>
        internal SQLiteDataAdapter GetDataSet(string SQL)
        {
            SQLiteDataAdapter ds = new SQLiteDataAdapter(SQL, Conn);
            return ds;
        }

        private void ConnectDB(string filename)
        {
            Conn = new SQLiteConnection();
            // Synchronous=Off lets SQLite skip waiting for writes to reach disk, which speeds
            // inserts but risks the file if power is lost.
            Conn.ConnectionString = "Data Source=" + filename + ";New=True;Compress=True;Synchronous=Off";
            Conn.Open();
        }
    }
}
