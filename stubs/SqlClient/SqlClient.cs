// Stand-in for System.Data.SqlClient (SQL Server can't run here). It is compiled into the data
// projects when not building on Windows, holds only the members their code calls, and hands every
// statement to MariaDB through MySqlConnector, rewriting the T-SQL forms that code uses:
// ISNULL, CONVERT(VARCHAR(n), x, 120), CONVERT(VARCHAR(n), x) and SELECT TOP n. As in T-SQL,
// ISNULL(date, 'yyyymmdd') stays a date. MariaDB errors come back as SqlException. As with
// SqlClient, a parameter whose value is null is not supplied, and the statement fails.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.SqlClient
{
    /// <summary>
    /// SqlClient's SqlException has no public constructor and carries error numbers and an error
    /// collection; this one holds only a message and, for MariaDB errors, the MySqlException as its
    /// inner exception.
    /// </summary>
    internal class SqlException : Exception
    {
        public SqlException(MySqlException inner) : base(inner.Message, inner)
        {
        }

        public SqlException(string message) : base(message)
        {
        }
    }

    internal class SqlConnection
    {
        internal readonly MySqlConnection Inner;

        public SqlConnection(string connectionString)
        {
            Inner = new MySqlConnection(connectionString);
        }

        public ConnectionState State
        {
            get { return Inner.State; }
        }

        public void Open()
        {
            TSql.Run(() => { Inner.Open(); return 0; });
        }

        public void Close()
        {
            Inner.Close();
        }
    }

    internal class SqlCommand
    {
        internal readonly MySqlCommand Inner;

        public SqlCommand(string commandText, SqlConnection connection)
        {
            Inner = new MySqlCommand(TSql.Rewrite(commandText), connection.Inner);
            Parameters = new SqlParameterCollection(Inner.Parameters);
        }

        public SqlParameterCollection Parameters { get; private set; }

        public int ExecuteNonQuery()
        {
            TSql.CheckSupplied(Inner.Parameters);
            return TSql.Run(Inner.ExecuteNonQuery);
        }
    }

    internal class SqlParameterCollection
    {
        private readonly MySqlParameterCollection inner;

        internal SqlParameterCollection(MySqlParameterCollection inner)
        {
            this.inner = inner;
        }

        public MySqlParameter AddWithValue(string parameterName, object value)
        {
            return inner.AddWithValue(parameterName, value);
        }

        public MySqlParameter Add(string parameterName, SqlDbType sqlDbType)
        {
            // The SqlDbType is ignored here, unlike SqlClient, where Add sets it on the parameter.
            // The new parameter starts with no value, so CheckSupplied rejects the statement until
            // one is set.
            return inner.Add(new MySqlParameter { ParameterName = parameterName });
        }
    }

    internal class SqlDataAdapter
    {
        public SqlDataAdapter(string selectCommandText, string selectConnectionString)
        {
            SelectCommand = new SqlCommand(selectCommandText, new SqlConnection(selectConnectionString));
        }

        public SqlCommand SelectCommand { get; private set; }

        public int Fill(DataTable dataTable)
        {
            // Like SqlDataAdapter, MySqlDataAdapter opens and closes the connection itself.
            TSql.CheckSupplied(SelectCommand.Inner.Parameters);
            return TSql.Run(() => new MySqlDataAdapter(SelectCommand.Inner).Fill(dataTable));
        }
    }

    internal static class TSql
    {
        private static readonly Regex Top = new Regex(@"^\s*SELECT\s+TOP\s+(\d+)\s", RegexOptions.IgnoreCase);
        private static readonly Regex IsNull = new Regex(@"\bISNULL\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex IsNullDate = new Regex(@"\bISNULL\s*\(([^()',]+),\s*'(\d{8})'\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex Convert = new Regex(@"\bCONVERT\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex Varchar = new Regex(@"^\s*VARCHAR\s*\(\s*(\d+)\s*\)\s*$", RegexOptions.IgnoreCase);

        internal static T Run<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (MySqlException ex)
            {
                throw new SqlException(ex);
            }
        }

        internal static void CheckSupplied(MySqlParameterCollection parameters)
        {
            foreach (MySqlParameter parameter in parameters)
            {
                if (parameter.Value == null)
                {
                    throw new SqlException("The parameterized query expects the parameter '" + parameter.ParameterName + "', which was not supplied.");
                }
            }
        }

        internal static string Rewrite(string sql)
        {
            Match top = Top.Match(sql);
            if (top.Success)
            {
                // SqlClient sends the text unchanged; here TOP n becomes a LIMIT at the end. For
                // example, SELECT TOP 1 Id FROM T ORDER BY Id becomes SELECT Id FROM T ORDER BY Id
                // LIMIT 1.
                sql = "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            }
            sql = IsNullDate.Replace(sql, "IFNULL($1, CAST('$2' AS DATETIME))");
            return RewriteConvert(IsNull.Replace(sql, "IFNULL("));
        }

        // CONVERT(VARCHAR(n), x, 120) becomes LEFT(DATE_FORMAT(x, ...), n); CONVERT(VARCHAR(n), x)
        // becomes CAST(x AS CHAR(n)). x may itself hold parentheses, quotes and commas.
        private static string RewriteConvert(string sql)
        {
            StringBuilder result = new StringBuilder();
            int pos = 0;
            for (Match m = Convert.Match(sql); m.Success; m = Convert.Match(sql, pos))
            {
                result.Append(sql, pos, m.Index - pos);
                int end;
                List<string> args = SplitArguments(sql, m.Index + m.Length, out end);
                string length = Varchar.Match(args[0]).Groups[1].Value;
                string value = RewriteConvert(args[1].Trim());
                if (args.Count > 2 && args[2].Trim() == "120")
                {
                    result.Append("LEFT(DATE_FORMAT(" + value + ", '%Y-%m-%d %H:%i:%s'), " + length + ")");
                }
                else
                {
                    result.Append("CAST(" + value + " AS CHAR(" + length + "))");
                }
                pos = end + 1;
            }
            result.Append(sql, pos, sql.Length - pos);
            return result.ToString();
        }

        // Splits the arguments that start at 'start' on their top-level commas; 'end' is the index
        // of the closing parenthesis.
        private static List<string> SplitArguments(string sql, int start, out int end)
        {
            List<string> args = new List<string>();
            int depth = 0;
            bool quoted = false;
            int from = start;
            for (end = start; end < sql.Length; end++)
            {
                char c = sql[end];
                if (c == '\'')
                {
                    quoted = !quoted;
                }
                else if (quoted)
                {
                    continue;
                }
                else if (c == '(')
                {
                    depth++;
                }
                else if (c == ')' && depth > 0)
                {
                    depth--;
                }
                else if (c == ')' || (c == ',' && depth == 0))
                {
                    args.Add(sql.Substring(from, end - from));
                    from = end + 1;
                    if (c == ')')
                    {
                        break;
                    }
                }
            }
            return args;
        }
    }
}
