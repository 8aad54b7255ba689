// Stand-in for the Microsoft Jet 4.0 OLE DB provider (System.Data.OleDb), which does not exist on
// Linux or Mono. It holds only the members the program calls and hands on to System.Data.SQLite:
// the connection string's "data source" names an SQLite file holding the movie database's tables.
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal SQLiteConnection Connection { get; private set; }

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;

            // Like Jet, opening a database file that is not there fails.
            SQLiteConnectionStringBuilder sqlite = new SQLiteConnectionStringBuilder();
            sqlite.DataSource = (string)builder["data source"];
            sqlite.FailIfMissing = true;
            Connection = new SQLiteConnection(sqlite.ConnectionString);
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Close()
        {
            Connection.Close();
        }
    }

    public class OleDbDataAdapter
    {
        private readonly string _selectCommandText;
        private readonly OleDbConnection _connection;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            _selectCommandText = selectCommandText;
            _connection = selectConnection;
        }

        /// <summary>
        /// Runs the query and adds its rows to the data set as the table "Table". As with Jet, a
        /// column name that several tables of the result share comes back as "Table.Column".
        /// </summary>
        public int Fill(DataSet dataSet)
        {
            DataTable table = dataSet.Tables.Add("Table");

            using (SQLiteCommand command = new SQLiteCommand(_selectCommandText, _connection.Connection))
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                List<string> names = new List<string>();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    names.Add(reader.GetName(i).ToLowerInvariant());
                }
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    string name = reader.GetName(i);
                    if (names.IndexOf(names[i]) != names.LastIndexOf(names[i]))
                    {
                        name = reader.GetTableName(i) + "." + name;
                    }
                    table.Columns.Add(name, reader.GetFieldType(i));
                }

                object[] values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    table.Rows.Add(values);
                }
            }

            return table.Rows.Count;
        }
    }
}
