/*
 * Checks for schemas, tables and columns in MariaDB's information_schema and creates or widens
 * custom-currency tables, opening a fresh connection for each statement through Run. The
 * connection string names no default database, so each created or altered table is qualified with
 * its schema. Identifiers cannot be bound as parameters, so Quote escapes them before they are
 * spliced into the SQL, while values go in as @0, @1 and so on.
 */
using MySqlConnector;
using System;

namespace FilterAPI
{
    public class Database
    {
        private readonly string ConnectionString;

        private readonly string CustomCurrencyDB;

        public Database(Authentication Auth)
        {
            ConnectionString = new MySqlConnectionStringBuilder
            {
                Server = Auth.ConfigValues["SQLHost"],
                Port = Convert.ToUInt32(Auth.ConfigValues["SQLPort"]),
                UserID = Auth.ConfigValues["SQLUser"],
                Password = Auth.ConfigValues["SQLPassword"]
            }.ConnectionString;
            // This is the schema that CreateCCTable and AddObtainedToTable write into; the
            // existence checks take their schema as an argument instead.
            CustomCurrencyDB = Auth.ConfigValues["CustomCurrencyDB"];
        }

        public bool DatabaseExists(string Name)
        {
            return Exists("SELECT COUNT(*) FROM information_schema.SCHEMATA WHERE SCHEMA_NAME = @0", Name);
        }

        public bool TableExists(string Database, string Table)
        {
            return Exists("SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = @0 AND TABLE_NAME = @1", Database, Table);
        }

        public bool TableHasColumn(string Database, string Table, string Column)
        {
            return Exists("SELECT COUNT(*) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = @0 AND TABLE_NAME = @1 AND COLUMN_NAME = @2", Database, Table, Column);
        }

        public void CreateCCTable(string Table, string IdColumn)
        {
            // A new table gets the given key column and an Amount starting at 0; CREATE TABLE
            // fails if the table is already there, so callers check TableExists first.
            Run(string.Format("CREATE TABLE {0}.{1} ({2} INT NOT NULL PRIMARY KEY, Amount INT NOT NULL DEFAULT 0)", new object[]
            {
                Quote(CustomCurrencyDB),
                Quote(Table),
                Quote(IdColumn)
            }));
        }

        public void AddObtainedToTable(string Table)
        {
            Run(string.Format("ALTER TABLE {0}.{1} ADD Obtained INT NOT NULL DEFAULT 0", new object[]
            {
                Quote(CustomCurrencyDB),
                Quote(Table)
            }));
        }

        private bool Exists(string Query, params string[] Values)
        {
            // ExecuteScalar hands back the COUNT(*) as an object, which is converted here so that
            // any match gives true and none gives false.
            return Convert.ToInt64(Run(Query, Values)) > 0;
        }

        private object Run(string Query, params string[] Values)
        {
            using (MySqlConnection Connection = new MySqlConnection(ConnectionString))
            using (MySqlCommand Command = new MySqlCommand(Query, Connection))
            {
                for (int Index = 0; Index < Values.Length; Index++)
                {
                    // Values bind by position: TableExists("db", "t") binds @0 to db and @1 to t.
                    Command.Parameters.AddWithValue("@" + Index, Values[Index]);
                }
                Connection.Open();
                return Command.ExecuteScalar();
            }
        }

        private static string Quote(string Name)
        {
            // Doubling each backtick keeps a name inside its quotes: a`b becomes `a``b`.
            return "`" + Name.Replace("`", "``") + "`";
        }
    }
}
