// Stand-in for SQL Server's client (System.Data.SqlClient): the types and members that the program
// calls, handing on to SQLite through Mono.Data.Sqlite. The program's T-SQL stays as it is; the forms
// SQLite lacks are rewritten (N'..', ISNULL, '+' joining strings, the first word of CONVERT, DATEDIFF
// and DATEADD) or registered as functions (CONCAT, GETDATE, CONVERT, DATEDIFF, DATEADD) so that they
// give SQL Server's results. A stored procedure's SQL is kept in the database's DbProcedure table.
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlConnection : IDisposable
    {
        internal SqliteConnection Connection;

        public SqlConnection(string connectionString)
        {
            Connection = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Close()
        {
            Connection.Close();
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }

    public class SqlParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }

        public SqlParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }
    }

    public class SqlParameterCollection : List<SqlParameter>
    {
        public SqlParameter AddWithValue(string parameterName, object value)
        {
            SqlParameter parameter = new SqlParameter(parameterName, value);
            Add(parameter);
            return parameter;
        }

        /// <summary>
        /// The SqlDbType is ignored in this stub. SqlClient would give the new parameter that type.
        /// Here its value starts as null, which CreateSqliteCommand sends as DBNull unless it is
        /// set first.
        /// </summary>
        public SqlParameter Add(string parameterName, SqlDbType sqlDbType)
        {
            return AddWithValue(parameterName, null);
        }
    }

    public class SqlCommand
    {
        public string CommandText { get; set; }
        public SqlConnection Connection { get; set; }
        public CommandType CommandType { get; set; }
        public SqlParameterCollection Parameters { get; private set; }

        static SqlCommand()
        {
            SqliteFunction.RegisterFunction(typeof(ConcatFunction));
            SqliteFunction.RegisterFunction(typeof(GetDateFunction));
            SqliteFunction.RegisterFunction(typeof(ConvertFunction));
            SqliteFunction.RegisterFunction(typeof(DateDiffFunction));
            SqliteFunction.RegisterFunction(typeof(DateAddFunction));
        }

        public SqlCommand()
        {
            CommandType = CommandType.Text;
            Parameters = new SqlParameterCollection();
        }

        public SqlCommand(string commandText, SqlConnection connection) : this()
        {
            CommandText = commandText;
            Connection = connection;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = CreateSqliteCommand())
                return command.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand command = CreateSqliteCommand())
                return command.ExecuteScalar();
        }

        /// <summary>
        /// The SQLite command that runs this one: the procedure's SQL for a stored procedure, the
        /// rewritten text otherwise, with the parameters by name.
        /// </summary>
        internal SqliteCommand CreateSqliteCommand()
        {
            string text = CommandText;
            if (CommandType == CommandType.StoredProcedure)
            {
                using (SqliteCommand procedure = new SqliteCommand("select ProcText from DbProcedure where ProcName=@ProcName", Connection.Connection))
                {
                    procedure.Parameters.AddWithValue("@ProcName", CommandText);
                    text = procedure.ExecuteScalar() as string;
                }
                if (text == null)
                    throw new InvalidOperationException("Could not find stored procedure '" + CommandText + "'.");
            }
            SqliteCommand command = new SqliteCommand(Translate(text), Connection.Connection);
            foreach (SqlParameter parameter in Parameters)
                command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value ?? DBNull.Value);
            return command;
        }

        /// <summary>
        /// Rewrites the T-SQL forms that SQLite does not parse, outside string literals.
        /// </summary>
        internal static string Translate(string sql)
        {
            string[] parts = Regex.Split(sql, @"((?:\bN)?'(?:[^']|'')*')");
            for (int i = 0; i < parts.Length; i++)
            {
                if (i % 2 == 1)
                {
                    parts[i] = parts[i].TrimStart('N');
                    continue;
                }
                string code = Regex.Replace(parts[i], @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
                code = Regex.Replace(code, @"\b(CONVERT|DATEDIFF|DATEADD)\s*\(\s*(\w+)\s*,", "$1('$2',", RegexOptions.IgnoreCase);
                // '+' beside a string literal joins strings, as SQL Server does.
                if (i > 0)
                    code = Regex.Replace(code, @"^\s*\+", " || ");
                if (i < parts.Length - 1)
                    code = Regex.Replace(code, @"\+\s*$", " || ");
                parts[i] = code;
            }
            return string.Concat(parts);
        }

        internal static DateTime ToDate(object value)
        {
            return DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        internal static string FromDate(DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        [SqliteFunction(Name = "CONCAT", Arguments = -1, FuncType = FunctionType.Scalar)]
        class ConcatFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                string result = "";
                foreach (object arg in args)
                    result += arg is DBNull ? "" : Convert.ToString(arg, CultureInfo.InvariantCulture);
                return result;
            }
        }

        [SqliteFunction(Name = "GETDATE", Arguments = 0, FuncType = FunctionType.Scalar)]
        class GetDateFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return FromDate(DateTime.Now);
            }
        }

        /// <summary>
        /// CONVERT(date, x) gives yyyy-mm-dd; CONVERT(varchar, x, 103) gives dd/mm/yyyy.
        /// </summary>
        [SqliteFunction(Name = "CONVERT", Arguments = -1, FuncType = FunctionType.Scalar)]
        class ConvertFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[1] is DBNull)
                    return DBNull.Value;
                string type = Convert.ToString(args[0]).ToLowerInvariant();
                if (type == "date")
                    return ToDate(args[1]).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                // The style argument is ignored. Any target type other than date gives dd/mm/yyyy
                // in this stub. SQL Server formats by the style, so CONVERT(varchar, x, 120) would
                // give yyyy-mm-dd there.
                return ToDate(args[1]).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// DATEDIFF(YY, a, b) counts the year boundaries crossed from a to b.
        /// </summary>
        [SqliteFunction(Name = "DATEDIFF", Arguments = 3, FuncType = FunctionType.Scalar)]
        class DateDiffFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[1] is DBNull || args[2] is DBNull)
                    return DBNull.Value;
                // The datepart in args[0] is ignored in this stub: every call gives the difference
                // of calendar years. SQL Server counts boundaries of the named part, so
                // DATEDIFF(mm, '2020-01-15', '2020-06-15') gives 5 there but 0 here.
                return ToDate(args[2]).Year - ToDate(args[1]).Year;
            }
        }

        /// <summary>
        /// DATEADD(mm, n, d) adds n months to d.
        /// </summary>
        [SqliteFunction(Name = "DATEADD", Arguments = 3, FuncType = FunctionType.Scalar)]
        class DateAddFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[2] is DBNull)
                    return DBNull.Value;
                // The datepart in args[0] is ignored, so every call adds months. DATEADD(yy, 1, d)
                // adds one month here, where SQL Server adds a year.
                return FromDate(ToDate(args[2]).AddMonths(Convert.ToInt32(args[1])));
            }
        }
    }

    public class SqlDataAdapter
    {
        public SqlCommand SelectCommand { get; set; }

        public SqlDataAdapter(SqlCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public SqlDataAdapter(string selectCommandText, SqlConnection selectConnection)
            : this(new SqlCommand(selectCommandText, selectConnection))
        {
        }

        public int Fill(DataSet dataSet)
        {
            return Fill(dataSet, "Table");
        }

        /// <summary>
        /// Opens a closed connection for the fill and closes it again, as a data adapter does.
        /// </summary>
        public int Fill(DataSet dataSet, string srcTable)
        {
            SqliteConnection connection = SelectCommand.Connection.Connection;
            bool wasClosed = connection.State == ConnectionState.Closed;
            if (wasClosed)
                connection.Open();
            try
            {
                using (SqliteCommand command = SelectCommand.CreateSqliteCommand())
                using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
                    return adapter.Fill(dataSet, srcTable);
            }
            finally
            {
                if (wasClosed)
                    connection.Close();
            }
        }
    }
}
