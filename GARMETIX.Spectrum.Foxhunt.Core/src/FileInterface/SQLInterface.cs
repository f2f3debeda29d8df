/*
 * Wraps a single SQLDatabase connection held in mySQL. A CreateNewDataBase overload must run first
 * to set it. After that, tables can be read, rows inserted or raw queries run, and CloseDatabase
 * releases the connection and nulls the field. Every other member dereferences mySQL, so calling
 * one before creation or after closing throws NullReferenceException.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace GARMETIX.Spectrum.Foxhunt.Core.FileInterface
{
    internal class SQLInterface
    {
        /// <summary>
        /// Static, so InsertRow calls are serialized across every instance, not just within one.
        /// </summary>
        private static readonly object locker = new object();
        private SQLDatabase mySQL = null;

        internal SQLInterface() { }

        internal void CloseDatabase()
        {
            mySQL.CloseDB();
            mySQL = null;
        }

        /// <summary>
        /// Runs each string as a non-query statement in list order, so a statement that depends on
        /// another must come after it.
        /// </summary>
        internal void CreateNewDataBase(string filename, List<string> tables)
        {
            mySQL = new SQLDatabase();
            mySQL.CreateNewDataBase(filename);
            foreach (string table in tables)
            {
                mySQL.ExecuteNonQuerySQL(table);
            }
        }

        internal void CreateNewDataBase(string filename)
        {
            mySQL = new SQLDatabase();
            mySQL.CreateNewDataBase(filename);
        }

        /// <summary>
        /// The table name is wrapped in double quotes with embedded quotes doubled: My"T becomes
        /// "My""T". Any failure is swallowed and returns a DataSet with no tables, which callers
        /// notice when Tables[0] throws.
        /// </summary>
        internal DataSet GetDataSet(string tableName)
        {
            DataSet ds = new DataSet();
            try
            {
                mySQL.GetDataSet("SELECT * FROM \"" + tableName.Replace("\"", "\"\"") + "\"").Fill(ds);
            }
            catch (System.Exception exc)
            {
            }
            return ds;
        }

        /// <summary>
        /// The argument is everything after INSERT INTO, so the caller supplies both the table and
        /// the values clause.
        /// </summary>
        internal void InsertRow(string row)
        {
            lock (locker)
            {
                mySQL.ExecuteNonQuerySQL("INSERT INTO " + row);
            }
        }

        /// <summary>
        /// The command is disposed before the reader is returned. The caller owns the reader and
        /// must close it.
        /// </summary>
        internal SQLiteDataReader Query(string query)
        {
            SQLiteCommand cmd = mySQL.CreateCMD();
            SQLiteDataReader dr = mySQL.ExecuteQuerySQL(query, cmd);

            cmd.Dispose();
            cmd = null;

            return dr;
        }
    }
}
