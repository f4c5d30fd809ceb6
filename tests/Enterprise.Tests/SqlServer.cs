/*
 * Starts the stubs/SqlServer program with dotnet on a free port, passing a data.sqlite path in the
 * given folder and Database/schema.sql, and blocks until it prints "listening on". Open hands out
 * opened SqlConnections to it, and Dispose stops the process.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;

namespace Enterprise.Tests
{
    /// <summary>The SQL Server stand-in (stubs/SqlServer) on a fresh SQLite file in a temp folder.</summary>
    public sealed class SqlServer : IDisposable
    {
        readonly Process _process;
        public readonly string ConnectionString;

        public SqlServer(string folder)
        {
            var port = Programs.FreePort();
            var dll = Path.Combine(Programs.Output("stubs/SqlServer", "net10.0"), "SqlServer.dll");
            var schema = Path.Combine(Programs.Root, "Database", "schema.sql");
            _process = Programs.StartServer(Programs.StartInfo("dotnet", folder, dll, port.ToString(), Path.Combine(folder, "data.sqlite"), schema), "listening on");
            // Pooling=false makes each Open create its own connection instead of reusing a pooled
            // one.
            ConnectionString = "Data Source=127.0.0.1," + port + ";Initial Catalog=Enterprise;User ID=sa;Password=x;Pooling=false";
        }

        public SqlConnection Open()
        {
            // The caller owns the returned connection and must dispose it.
            var connection = new SqlConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        public void Dispose() => Programs.Stop(_process);
    }
}
