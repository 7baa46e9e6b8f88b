/*
 * Wraps one MySqlConnection and runs commands on it. Each Execute method opens the connection if
 * it is not already open, binds the command to it and removes the command timeout. A failure to
 * open becomes ServerOpenConnectionException, and a failing command becomes ServerCommandException
 * carrying the caller's message with the original error inside. Scalar and non-query calls close
 * the connection when they finish, while a returned reader keeps it open until the reader is
 * closed.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;

namespace obdeza.cu.DataProvider
{
    public class DBConnection
    {
        MySqlConnection conn;
        public ConnectionState State { get { return conn.State; } }
        private MySqlConnection MySqlConnection { get { return conn; } set { conn = value; } }

        public DBConnection(string connectionString)
        {
            conn = new MySqlConnection(connectionString);
        }

        /// <summary>
        /// The state check means calling Open on an already open connection does nothing. A wrong
        /// server address or bad credentials both surface here as ServerOpenConnectionException.
        /// </summary>
        private void Open()
        {
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
            }
            catch (Exception e)
            {
                throw (new ServerOpenConnectionException("Der Datenbankserver ist nicht erreichbar!", e));
            }
        }

        private void Close()
        {
            if (conn.State == ConnectionState.Open)
            {
                conn.Close();
            }
        }

        public MySqlDataReader ExecuteReader(MySqlCommand cmd, string errorMessage)
        {
            MySqlDataReader ret = null;
            Open();
            cmd.Connection = conn;
            
            // A timeout of 0 means no limit, so a slow query waits instead of failing.
            cmd.CommandTimeout = 0;
            
            try
            {
                // With CommandBehavior.CloseConnection, closing the returned reader also closes
                // the connection, so the caller's Close on the reader releases it.
                ret = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception e)
            {
                // Without a reader nothing else closes the connection.
                Close();
                throw (new ServerCommandException(errorMessage, e));
            }

            return ret;
        }

        public object ExecuteScalar(MySqlCommand cmd, string errorMessage)
        {
            object ret = null;
            Open();
            cmd.Connection = conn;
            cmd.CommandTimeout = 0;

            try
            {
                ret = cmd.ExecuteScalar();
            }
            catch (Exception e)
            {
                throw (new ServerCommandException(errorMessage, e));
            }
            finally
            {
                // Runs after both success and failure, so the connection is closed once the scalar
                // has been read.
                Close();
            }

            return ret;
        }

        public void ExecuteNonQuery(MySqlCommand cmd, string errorMessage)
        {
            Open();
            cmd.Connection = conn;
            cmd.CommandTimeout = 0;

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw (new ServerCommandException(errorMessage, e));
            }
            finally
            {
                Close();
            }
        }
    }
}
