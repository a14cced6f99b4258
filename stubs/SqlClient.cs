// Stand-in for System.Data.SqlClient and SQL Server LocalDB, for building and running off Windows.
// Only the members that src/ calls. The file named by AttachDbFilename (|DataDirectory| resolved
// from the AppDomain) is a SQLite database, made from stubs/BalanceApp.sql and opened through
// Mono.Data.Sqlite under the schema name dbo. Values come back with SQL Server's .NET types.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlConnection : IDisposable
    {
        private readonly string _archivo;
        internal SqliteConnection Conexion { get; private set; }

        /// <summary>
        /// Only AttachDbFilename is read in this stub; SqlClient also uses the other keys, such as
        /// Data Source, which are ignored here.
        /// </summary>
        public SqlConnection(string connectionString)
        {
            var cs = new DbConnectionStringBuilder { ConnectionString = connectionString };
            string dataDir = Convert.ToString(AppDomain.CurrentDomain.GetData("DataDirectory"));
            _archivo = ((string)cs["AttachDbFilename"]).Replace("|DataDirectory|", dataDir)
                .Replace('\\', Path.DirectorySeparatorChar);
        }

        public void Open()
        {
            // A missing file raises FileNotFoundException in this stub, whereas SqlClient reports
            // a failed attach as a SqlException.
            if (!File.Exists(_archivo))
                throw new FileNotFoundException("No se encontró la base de datos", _archivo);
            Conexion = new SqliteConnection("Data Source=:memory:");
            Conexion.Open();
            using (var cmd = Conexion.CreateCommand())
            {
                cmd.CommandText = "ATTACH DATABASE @archivo AS dbo;";
                cmd.Parameters.AddWithValue("@archivo", _archivo);
                cmd.ExecuteNonQuery();
            }
        }

        public SqlTransaction BeginTransaction() => new SqlTransaction(Conexion.BeginTransaction());

        public void Dispose() => Conexion?.Dispose();
    }

    public sealed class SqlTransaction : IDisposable
    {
        internal SqliteTransaction Transaccion { get; }

        internal SqlTransaction(SqliteTransaction transaccion) { Transaccion = transaccion; }

        public void Commit() => Transaccion.Commit();
        public void Rollback() => Transaccion.Rollback();
        public void Dispose() => Transaccion.Dispose();
    }

    public sealed class SqlParameter
    {
        public SqlParameter(string parameterName, SqlDbType dbType)
        {
            ParameterName = parameterName;
            SqlDbType = dbType;
        }

        /// <summary>
        /// The size argument is dropped in this stub, while SqlClient keeps it as the parameter's
        /// Size.
        /// </summary>
        public SqlParameter(string parameterName, SqlDbType dbType, int size) : this(parameterName, dbType) { }

        public string ParameterName { get; }
        public SqlDbType SqlDbType { get; }
        public object Value { get; set; }
    }

    public sealed class SqlCommand : IDisposable
    {
        private readonly string _sql;
        private readonly SqlConnection _cn;
        private readonly SqlTransaction _tx;

        public SqlCommand(string cmdText, SqlConnection connection) : this(cmdText, connection, null) { }

        public SqlCommand(string cmdText, SqlConnection connection, SqlTransaction transaction)
        {
            _sql = cmdText;
            _cn = connection;
            _tx = transaction;
        }

        public List<SqlParameter> Parameters { get; } = new List<SqlParameter>();

        public int ExecuteNonQuery()
        {
            using (var cmd = Preparar())
                return cmd.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            DataTable dt = Llenar(new DataTable());
            return dt.Rows.Count == 0 ? null : dt.Rows[0][0];
        }

        /// <summary>
        /// The whole result is read into a table before this returns, while SqlClient's reader
        /// streams rows from the server as Read is called.
        /// </summary>
        public SqlDataReader ExecuteReader() => new SqlDataReader(Llenar(new DataTable()));

        public void Dispose() { }

        // The two T-SQL words that the given SQL uses become SQLite's, and a Date is stored as
        // yyyy-MM-dd so that it compares as text in date order.
        private SqliteCommand Preparar()
        {
            SqliteCommand cmd = _cn.Conexion.CreateCommand();
            cmd.CommandText = Regex.Replace(_sql, @"\bISNULL\(", "IFNULL(", RegexOptions.IgnoreCase)
                .Replace("SYSDATETIME()", "datetime('now', 'localtime')");
            cmd.Transaction = _tx?.Transaccion;
            foreach (SqlParameter p in Parameters)
            {
                // A null Value is sent as NULL in this stub, whereas SqlClient treats a parameter
                // whose Value is null as not supplied, and the command then fails.
                object valor = p.Value ?? DBNull.Value;
                if (p.SqlDbType == SqlDbType.Date && valor is DateTime fecha)
                    valor = fecha.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                else if (valor is decimal monto)
                    valor = monto.ToString(CultureInfo.InvariantCulture);
                cmd.Parameters.AddWithValue(p.ParameterName, valor);
            }
            return cmd;
        }

        internal DataTable Llenar(DataTable dt)
        {
            using (SqliteCommand cmd = Preparar())
            using (SqliteDataReader rd = cmd.ExecuteReader())
            {
                var tipos = new Type[rd.FieldCount];
                for (int i = 0; i < rd.FieldCount; i++)
                {
                    tipos[i] = TipoSqlServer(rd.GetDataTypeName(i));
                    dt.Columns.Add(rd.GetName(i), tipos[i] ?? typeof(object));
                }
                while (rd.Read())
                {
                    var fila = new object[rd.FieldCount];
                    for (int i = 0; i < fila.Length; i++)
                    {
                        object valor = rd.GetValue(i);
                        fila[i] = valor == DBNull.Value || tipos[i] == null
                            ? valor
                            : Convert.ChangeType(valor, tipos[i], CultureInfo.InvariantCulture);
                    }
                    dt.Rows.Add(fila);
                }
            }
            return dt;
        }

        // The .NET type that SQL Server gives for a column declared so; null keeps SQLite's value.
        private static Type TipoSqlServer(string declarado)
        {
            declarado = (declarado ?? "").ToUpperInvariant();
            if (declarado.StartsWith("TINYINT")) return typeof(byte);
            if (declarado.StartsWith("BIT")) return typeof(bool);
            if (declarado.Contains("INT")) return typeof(int);
            if (declarado.StartsWith("DECIMAL")) return typeof(decimal);
            if (declarado.StartsWith("DATE")) return typeof(DateTime);
            return null;
        }
    }

    public sealed class SqlDataReader : IDisposable
    {
        private readonly DataTable _tabla;
        private int _fila = -1;

        internal SqlDataReader(DataTable tabla) { _tabla = tabla; }

        private object Valor(int i) => _tabla.Rows[_fila][i];

        public bool Read() => ++_fila < _tabla.Rows.Count;
        public bool IsDBNull(int i) => Valor(i) == DBNull.Value;
        public int GetInt32(int i) => Convert.ToInt32(Valor(i));
        public byte GetByte(int i) => Convert.ToByte(Valor(i));
        public decimal GetDecimal(int i) => Convert.ToDecimal(Valor(i));
        public DateTime GetDateTime(int i) => Convert.ToDateTime(Valor(i), CultureInfo.InvariantCulture);
        public string GetString(int i) => (string)Valor(i);
        public void Dispose() { }
    }

    public sealed class SqlDataAdapter : IDisposable
    {
        private readonly SqlCommand _cmd;

        public SqlDataAdapter(SqlCommand selectCommand) { _cmd = selectCommand; }

        public int Fill(DataTable dataTable) => _cmd.Llenar(dataTable).Rows.Count;

        public void Dispose() { }
    }
}
