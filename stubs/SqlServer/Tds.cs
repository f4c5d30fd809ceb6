// Stand-in for SQL Server: one client connection speaking TDS 7.4 (prelogin without encryption,
// login7, SQL batch, RPC sp_executesql), each statement run on the shared SQLite connection after
// the few rewrites the programs' T-SQL needs; result columns are typed from their declared types.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

class Tds(Stream s, SqliteConnection db)
{
    static readonly Encoding U = Encoding.Unicode;
    static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34];
    static readonly DateTime Base = new(1900, 1, 1);
    MemoryStream ms;
    BinaryWriter w;
    byte packetId;

    public static string Rewrite(string sql)
    {
        sql = Regex.Replace(sql, @"\[dbo\]\.|\(max\)", "", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)\s+PRIMARY\s+KEY", "integer PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
        var m = Regex.Match(sql, @"\s+OUTPUT\s+inserted\.(\w+)", RegexOptions.IgnoreCase);
        return m.Success ? sql.Remove(m.Index, m.Length).TrimEnd() + " RETURNING " + m.Groups[1].Value : sql;
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                var m = new MemoryStream();
                var h = new byte[8];
                do
                {
                    s.ReadExactly(h);
                    var b = new byte[(h[2] << 8 | h[3]) - 8];
                    s.ReadExactly(b);
                    m.Write(b);
                } while ((h[1] & 1) == 0);
                ms = new();
                w = new(ms, U);
                var r = new BinaryReader(new MemoryStream(m.ToArray()), U);
                try
                {
                    switch (h[0])
                    {
                        // The prelogin reply always says encryption is not supported, whatever the
                        // client asks for, whereas SQL Server can negotiate TLS at this step.
                        case 0x12: w.Write([0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 2, 0, 0]); break;
                        case 0x10: Login(m.ToArray()); break;
                        case 0x01: r.ReadBytes(r.ReadInt32() - 4); Exec(U.GetString(r.ReadBytes((int)m.Length)), [], false); break;
                        case 0x03: Rpc(r); break;
                        default: throw new NotSupportedException("TDS packet type " + h[0]);
                    }
                }
                catch (Exception e) when (e is not IOException)
                {
                    ms.SetLength(0);
                    // Every failure is reported as error 50000, severity 16, carrying the
                    // exception's message, whereas SQL Server sends a distinct number for each
                    // kind of error.
                    Token(0xAA, b => { b.Write(50000); b.Write((byte)1); b.Write((byte)16); b.Write((ushort)e.Message.Length); b.Write(U.GetBytes(e.Message)); BVar(b, "SqlServer"); BVar(b, ""); b.Write(1); });
                    Done(0xFD, 2, 0);
                }
                var d = ms.ToArray();
                for (int o = 0; o < d.Length; o += 4088)
                {
                    int n = Math.Min(4088, d.Length - o);
                    s.Write([4, (byte)(o + n == d.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 51, ++packetId, 0]);
                    s.Write(d, o, n);
                }
            }
        }
        catch (IOException) { }
        s.Dispose();
    }

    void Login(byte[] m)
    {
        // Any user and password are accepted. The database named at login is echoed back, but
        // every statement still runs on the one SQLite file, whereas SQL Server checks the login
        // and refuses a database that does not exist.
        string name = U.GetString(m, BitConverter.ToUInt16(m, 68), BitConverter.ToUInt16(m, 70) * 2);
        Token(0xAD, b => { b.Write((byte)1); b.Write([0x74, 0, 0, 4]); BVar(b, "Microsoft SQL Server"); b.Write([16, 0, 0, 0]); });
        Token(0xE3, b => { b.Write((byte)1); BVar(b, name); BVar(b, name); });
        Token(0xE3, b => { b.Write((byte)7); b.Write((byte)5); b.Write(Collation); b.Write((byte)0); });
        // The packet size is fixed at 4096, and Run cuts replies to match whatever the client
        // asked for, whereas SQL Server grants the requested size within its limits.
        Token(0xE3, b => { b.Write((byte)4); BVar(b, "4096"); BVar(b, "4096"); });
        Done(0xFD, 0, 0);
    }

    void Rpc(BinaryReader r)
    {
        r.ReadBytes(r.ReadInt32() - 4);
        int n = r.ReadUInt16();
        string proc = n == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "") : U.GetString(r.ReadBytes(n * 2));
        // Only sp_executesql is run here, whereas SQL Server calls any procedure the RPC names.
        if (!proc.EndsWith("sp_executesql")) throw new NotSupportedException("procedure " + proc);
        r.ReadUInt16();
        var ps = new List<(string, object)>();
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            string name = U.GetString(r.ReadBytes(r.ReadByte() * 2));
            r.ReadByte();
            ps.Add((name, Value(r)));
        }
        Exec((string)ps[0].Item2, ps.Skip(2), true);
    }

    // A parameter's TYPE_INFO and value, as SQLite stores it (dates as text, bits as 0/1).
    static object Value(BinaryReader r)
    {
        byte t = r.ReadByte();
        if (t is 0x26 or 0x68 or 0x6F)
        {
            r.ReadByte();
            var b = r.ReadBytes(r.ReadByte());
            return b.Length == 0 ? null
                : t == 0x6F ? (object)Base.AddDays(BitConverter.ToInt32(b)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3)).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)
                : b.Length switch { 1 => b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => BitConverter.ToInt64(b) };
        }
        if (t is not (0xE7 or 0xEF or 0x63 or 0xA7 or 0xAF)) throw new NotSupportedException("parameter type 0x" + t.ToString("X2"));
        int max = t == 0x63 ? r.ReadInt32() : r.ReadUInt16();
        r.ReadBytes(5);
        byte[] v;
        if (t == 0x63) { int len = r.ReadInt32(); v = len < 0 ? null : r.ReadBytes(len); }
        else if (max != 0xFFFF) { int len = r.ReadUInt16(); v = len == 0xFFFF ? null : r.ReadBytes(len); }
        else if (r.ReadInt64() == -1) v = null;
        else
        {
            var m = new MemoryStream();
            for (int len; (len = r.ReadInt32()) > 0;) m.Write(r.ReadBytes(len));
            v = m.ToArray();
        }
        return v == null ? null : t is 0xA7 or 0xAF ? Encoding.Latin1.GetString(v) : U.GetString(v);
    }

    void Exec(string sql, IEnumerable<(string, object)> ps, bool rpc)
    {
        byte done = rpc ? (byte)0xFF : (byte)0xFD;
        lock (db)
        {
            using var cmd = db.CreateCommand();
            cmd.CommandText = Rewrite(sql);
            foreach (var (n, v) in ps) cmd.Parameters.AddWithValue(n, v ?? DBNull.Value);
            using var r = cmd.ExecuteReader();
            do
            {
                if (r.FieldCount == 0) continue;
                var types = Enumerable.Range(0, r.FieldCount).Select(i => Type(r.GetDataTypeName(i))).ToArray();
                w.Write((byte)0x81);
                w.Write((ushort)r.FieldCount);
                for (int i = 0; i < r.FieldCount; i++)
                {
                    w.Write(0);
                    w.Write((ushort)1);
                    w.Write(types[i]);
                    if (types[i][0] == 0xE7) w.Write(Collation);
                    BVar(w, r.GetName(i));
                }
                long rows = 0;
                for (; r.Read(); rows++)
                {
                    w.Write((byte)0xD1);
                    for (int i = 0; i < r.FieldCount; i++) Write(types[i], r.GetValue(i));
                }
                Done(done, 0x11, rows);
            } while (r.NextResult());
            Done(done, r.RecordsAffected < 0 ? 0 : 0x10, Math.Max(r.RecordsAffected, 0));
        }
        if (!rpc) return;
        w.Write((byte)0x79);
        w.Write(0);
        Done(0xFE, 0, 0);
    }

    // SQLite names the identity key (INTEGER PRIMARY KEY) and a column that has no declared type
    // by its value's type, in capitals ("INTEGER"): both are SQL Server's int here.
    static byte[] Type(string decl)
    {
        string d = decl.ToLowerInvariant();
        return d.Contains("date") ? [0x6F, 8] : d.Contains("bit") ? [0x68, 1] : d.Contains("tinyint") ? [0x26, 1]
            : d.Contains("smallint") ? [0x26, 2] : d.Contains("bigint") ? [0x26, 8] : d.Contains("int") ? [0x26, 4] : [0xE7, 0xFF, 0xFF];
    }

    void Write(byte[] type, object v)
    {
        if (type[0] == 0xE7)
        {
            if (v is DBNull) { w.Write(-1L); return; }
            var b = U.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
            w.Write((long)b.Length);
            if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
            w.Write(0);
            return;
        }
        if (v is DBNull) { w.Write((byte)0); return; }
        w.Write(type[1]);
        if (type[0] == 0x26) w.Write(BitConverter.GetBytes(Convert.ToInt64(v)), 0, type[1]);
        else if (type[0] == 0x68) w.Write((byte)(Convert.ToInt64(v) != 0 ? 1 : 0));
        else
        {
            var d = v is string t ? DateTime.Parse(t, CultureInfo.InvariantCulture) : Convert.ToDateTime(v);
            w.Write((d.Date - Base).Days);
            w.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
        }
    }

    void Token(byte t, Action<BinaryWriter> f)
    {
        var m = new MemoryStream();
        f(new BinaryWriter(m, U));
        w.Write(t);
        w.Write((ushort)m.Length);
        w.Write(m.ToArray());
    }

    static void BVar(BinaryWriter b, string v)
    {
        b.Write((byte)v.Length);
        b.Write(U.GetBytes(v));
    }

    void Done(byte t, int status, long count)
    {
        w.Write(t);
        w.Write((ushort)status);
        w.Write((ushort)0);
        w.Write(count);
    }
}
