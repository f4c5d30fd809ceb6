// Stand-in for SQL Server: listens on 127.0.0.1:<port>, answers TDS (Tds.cs) from a SQLite file,
// which is made from the schema file when it does not exist yet.
// Usage: SqlServer <port> <sqlite-file> <schema.sql>
using System.Net;
using System.Net.Sockets;
using Microsoft.Data.Sqlite;

bool isNew = !File.Exists(args[1]);
var db = new SqliteConnection("Data Source=" + args[1]);
db.Open();
if (isNew)
{
    using var cmd = db.CreateCommand();
    cmd.CommandText = Tds.Rewrite(File.ReadAllText(args[2]));
    cmd.ExecuteNonQuery();
}
var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
Console.WriteLine("listening on 127.0.0.1:" + args[0]);
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => new Tds(client.GetStream(), db).Run()).Start();
}
