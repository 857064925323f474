// Stand-in for the maker's WebBaseClass (Db_Operation and its PetaPoco), which is not to be had here.
// Only the members that src/ calls, on PostgreSQL in place of SQL Server: Npgsql opens the connections
// and Dapper does the parameter and mapping work.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Dapper;
using Npgsql;

namespace WebBaseClass
{
    public static class Db_Operation
    {
        public enum DbType { SqlServer }

        /// <summary>
        /// Takes a SQL Server connection string (server, database, uid, pwd) and opens it on the
        /// PostgreSQL that stands in for SQL Server; a server of (local) is this machine.
        /// </summary>
        public static PetaPoco.Database GetConnection(string connectionString, DbType dbType)
        {
            var given = new DbConnectionStringBuilder { ConnectionString = connectionString };
            string server = given["server"].ToString();
            var builder = new NpgsqlConnectionStringBuilder
            {
                Host = server == "(local)" ? "localhost" : server,
                Database = given["database"].ToString(),
                Username = given["uid"].ToString(),
                Password = given["pwd"].ToString(),
            };
            return new PetaPoco.Database(builder.ConnectionString);
        }
    }
}

namespace WebBaseClass.PetaPoco
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TableNameAttribute : Attribute
    {
        public TableNameAttribute(string value) { Value = value; }
        public string Value { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class PrimaryKeyAttribute : Attribute
    {
        public PrimaryKeyAttribute(string value) { Value = value; }
        public string Value { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnAttribute : Attribute { }

    /// <summary>
    /// SQL takes its arguments as @0, @1, … in order; each call opens a pooled connection of its own.
    /// </summary>
    public class Database
    {
        private readonly string connectionString;

        public Database(string connectionString) { this.connectionString = connectionString; }

        public T SingleOrDefault<T>(string sql, params object[] args) => Run(c => c.QuerySingleOrDefault<T>(Translate(sql), Parameters(args)));

        public List<T> Fetch<T>(string sql, params object[] args) => Run(c => c.Query<T>(Translate(sql), Parameters(args)).ToList());

        public T ExecuteScalar<T>(string sql, params object[] args) => Run(c => c.ExecuteScalar<T>(Translate(sql), Parameters(args)));

        public int Execute(string sql, params object[] args) => Run(c => c.Execute(Translate(sql), Parameters(args)));

        /// <summary>
        /// Writes every [Column] but the primary key, which the table numbers, and sets that number on the poco.
        /// </summary>
        public object Insert(object poco)
        {
            var type = poco.GetType();
            var key = type.GetProperty(type.GetCustomAttribute<PrimaryKeyAttribute>().Value);
            var columns = Columns(type).Where(p => p != key).ToList();
            string sql = "insert into " + Table(type) + " (" + string.Join(", ", columns.Select(p => p.Name)) +
                ") values (" + string.Join(", ", columns.Select((p, i) => "@c" + i)) + ") returning " + key.Name;
            object id = Run(c => c.ExecuteScalar(sql, Values(poco, columns)));
            key.SetValue(poco, Convert.ChangeType(id, key.PropertyType));
            return id;
        }

        /// <summary>
        /// Writes just the named columns of the row whose primary key is primaryKeyValue.
        /// </summary>
        public int Update(object poco, object primaryKeyValue, IEnumerable<string> columns)
        {
            var type = poco.GetType();
            var set = columns.Select(name => type.GetProperty(name)).ToList();
            var values = Values(poco, set);
            values.Add("PrimaryKeyValue", primaryKeyValue);
            string sql = "update " + Table(type) + " set " + string.Join(", ", set.Select((p, i) => p.Name + " = @c" + i)) +
                " where " + type.GetCustomAttribute<PrimaryKeyAttribute>().Value + " = @PrimaryKeyValue";
            return Run(c => c.Execute(sql, values));
        }

        private TResult Run<TResult>(Func<NpgsqlConnection, TResult> work)
        {
            using var connection = new NpgsqlConnection(connectionString);
            return work(connection);
        }

        // "select top N …" is the one T-SQL form in the given SQL that PostgreSQL lacks.
        private static string Translate(string sql)
        {
            sql = Regex.Replace(sql, @"^\s*select\s+top\s+(\d+)\s+(.*)$", "select $2 limit $1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return Regex.Replace(sql, @"@(\d+)", "@p$1");
        }

        private static DynamicParameters Parameters(object[] args)
        {
            var parameters = new DynamicParameters();
            for (int i = 0; i < args.Length; i++) parameters.Add("p" + i, args[i]);
            return parameters;
        }

        private static DynamicParameters Values(object poco, IEnumerable<PropertyInfo> columns)
        {
            var values = new DynamicParameters();
            int i = 0;
            foreach (var p in columns) values.Add("c" + i++, p.GetValue(poco));
            return values;
        }

        private static IEnumerable<PropertyInfo> Columns(Type type) => type.GetProperties().Where(p => p.IsDefined(typeof(ColumnAttribute)));

        private static string Table(Type type) => type.GetCustomAttribute<TableNameAttribute>().Value;
    }
}
