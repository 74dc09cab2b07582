// Stand-in for the SQL Server database server. It answers Microsoft SQL Server's TDS protocol (the part that
// System.Data.SqlClient uses: pre-login without encryption, login, SQL batches, RPC sp_executesql, transaction requests,
// attention, browse-mode key information) on 127.0.0.1 and runs each statement on PostgreSQL through Npgsql after
// rewriting it from T-SQL (see Sql.cs). Usage: SqlServerStandIn <port> <schema.sql>
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using Npgsql;
using NpgsqlTypes;

static class Program
{
    public static NpgsqlDataSource Pg;

    static void Main(string[] args)
    {
        // getdate() gives the machine's local time, as SQL Server does
        Pg = NpgsqlDataSource.Create("Host=127.0.0.1;Database=shop;Username=shop;Password=shop;Include Error Detail=true"
            + ";Timezone=" + TimeZoneInfo.Local.Id);
        using (var c = Pg.OpenConnection())
        {
            if (Scalar(c, "select to_regclass('bd_shop')::text") is DBNull)
            {
                using var tx = c.BeginTransaction();
                foreach (var s in Sql.Split(File.ReadAllText(args[1])))
                    new NpgsqlCommand(Sql.Rewrite(s), c).ExecuteNonQuery();
                tx.Commit();
                Console.WriteLine("schema applied from " + args[1]);
            }
            // SQL Server's + on strings
            if (Scalar(c, "select 1 from pg_operator where oprname = '+' and oprleft = 'text'::regtype") == null)
                new NpgsqlCommand("create operator + (leftarg = text, rightarg = text, function = textcat)", c).ExecuteNonQuery();
        }
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + args[0]);
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }

    static object Scalar(NpgsqlConnection c, string sql) => new NpgsqlCommand(sql, c).ExecuteScalar();
}

class Session
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static readonly DateTime Base = new DateTime(1900, 1, 1);
    readonly TcpClient client;
    NetworkStream net;
    NpgsqlConnection db;
    BinaryWriter w;
    bool fmtOnly, browse, inTran;
    long tranId;

    public Session(TcpClient c) { client = c; }

    public void Run()
    {
        try
        {
            net = client.GetStream();
            while (true)
            {
                var (type, status, d) = Receive();
                if (d == null) break;
                var buf = new MemoryStream();
                w = new BinaryWriter(buf, Encoding.Unicode);
                if ((status & 0x18) != 0) Reset();
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: Login(); break;
                    case 0x01: Batch(d); break;
                    case 0x03: Rpc(d); break;
                    case 0x0E: Tran(d); break;
                    // Attention gets an acknowledging done at once. Each request runs to its end
                    // before the next one is read, so nothing is cancelled, unlike SQL Server,
                    // which stops the running request.
                    case 0x06: Done(0xFD, 0x20, 0, 0); break;
                    default: Error(50000, "unsupported request " + type); Done(0xFD, 2, 0, 0); break;
                }
                Send(buf.ToArray());
            }
        }
        catch (Exception e) when (e is IOException || e is SocketException) { }
        catch (Exception e) { Console.WriteLine(e); }
        finally { db?.Dispose(); client.Dispose(); }
    }

    (byte, byte, byte[]) Receive()
    {
        var msg = new MemoryStream();
        var h = new byte[8];
        byte type = 0, status = 0;
        do
        {
            if (!Fill(h)) return (0, 0, null);
            var body = new byte[(h[2] << 8 | h[3]) - 8];
            if (!Fill(body)) return (0, 0, null);
            if (msg.Length == 0) { type = h[0]; status = h[1]; }
            msg.Write(body);
        } while ((h[1] & 1) == 0);
        return (type, status, msg.ToArray());
    }

    bool Fill(byte[] b)
    {
        for (int n = 0, r; n < b.Length; n += r)
            if ((r = net.Read(b, n, b.Length - n)) == 0) return false;
        return true;
    }

    void Send(byte[] data)
    {
        const int max = 4096 - 8;
        int off = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(max, data.Length - off);
            var p = new byte[n + 8];
            p[0] = 4; p[1] = (byte)(off + n == data.Length ? 1 : 0);
            p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[5] = 51; p[6] = id++;
            Array.Copy(data, off, p, 8, n);
            net.Write(p);
            off += n;
        } while (off < data.Length);
    }

    void Reset()
    {
        fmtOnly = browse = false;
        if (inTran) { Pg("rollback"); inTran = false; }
    }

    void Pg(string sql) => new NpgsqlCommand(sql, db).ExecuteNonQuery();

    // ---- requests ----

    void PreLogin()
    {
        // options VERSION, ENCRYPTION (2 = not supported), INSTOPT, MARS; then their data
        w.Write(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 11, 0, 0, 0, 0, 0, 2, 0, 0 });
    }

    void Login()
    {
        // The login name, password and database that the client sends are ignored: any login
        // succeeds once a PostgreSQL connection opens, unlike SQL Server, which checks the
        // credentials.
        try { db = Program.Pg.OpenConnection(); }
        catch (Exception e) { Error(18456, "Login failed: " + e.Message); Done(0xFD, 2, 0, 0); return; }
        Token(0xAD, b => { b.Write((byte)1); b.Write(new byte[] { 0x74, 0, 0, 4 }); BVar(b, "Microsoft SQL Server"); b.Write(new byte[] { 11, 0, 0, 0 }); });
        EnvChange(1, Encoding.Unicode.GetBytes("shop"), Encoding.Unicode.GetBytes("master"), true);
        EnvChange(7, Collation, new byte[0], false);
        Done(0xFD, 0, 0, 0);
    }

    void Batch(byte[] d)
    {
        int p = BitConverter.ToInt32(d, 0);
        string text = Encoding.Unicode.GetString(d, p, d.Length - p);
        bool ok = true;
        foreach (var part in Sql.SplitOptions(text))
        {
            // Only FMTONLY is told apart: every other SET part turns browse mode on or off, and no
            // SET option is otherwise applied, whereas SQL Server sets the option that is named.
            if (part.StartsWith("SET ", StringComparison.Ordinal))
            {
                bool on = part.EndsWith("ON");
                if (part.Contains("FMTONLY")) fmtOnly = on; else browse = on;
            }
            else if (ok)
                foreach (var s in Sql.Split(part))
                    if (!(ok = Exec(s, new List<NpgsqlParameter>(), 0xFD))) break;
        }
        Done(0xFD, (ushort)(ok ? 0 : 2), 0, 0);
    }

    void Rpc(byte[] d)
    {
        int p = BitConverter.ToInt32(d, 0);
        int nameLen = U16(d, ref p);
        string proc = nameLen == 0xFFFF ? (U16(d, ref p) == 10 ? "sp_executesql" : "?") : Str(d, ref p, nameLen * 2);
        p += 2;
        var args = new List<NpgsqlParameter>();
        while (p < d.Length && d[p] != 0xFF && d[p] != 0x80)
        {
            int nl = d[p++];
            string name = Str(d, ref p, nl * 2);
            p++; // status
            var prm = ReadParam(d, ref p);
            prm.ParameterName = name;
            args.Add(prm);
        }
        bool ok = false;
        // Only sp_executesql runs, and every other procedure name gets error 2812, where SQL
        // Server would run the procedure. Its second argument, the parameter declarations, is
        // skipped, so each parameter's type comes from the TDS type of its value.
        if (proc != "sp_executesql" || args.Count == 0)
            Error(2812, "Could not find stored procedure '" + proc + "'.");
        else
            ok = Exec((string)args[0].Value, args.Skip(2).ToList(), 0xFF);
        w.Write((byte)0x79); w.Write(ok ? 0 : -6); // RETURNSTATUS
        Done(0xFE, (ushort)(ok ? 0 : 2), 0xE0, 0);
    }

    void Tran(byte[] d)
    {
        int p = BitConverter.ToInt32(d, 0);
        int req = U16(d, ref p);
        var id = BitConverter.GetBytes(tranId);
        try
        {
            // Only begin, commit and rollback are carried out. Any other transaction request
            // number is answered as done without doing anything, where SQL Server would act on it.
            if (req == 5) { Pg("begin"); inTran = true; EnvChange(8, BitConverter.GetBytes(++tranId), new byte[0], false); }
            else if (req == 7 || req == 8)
            {
                Pg(req == 7 ? "commit" : "rollback"); inTran = false;
                EnvChange((byte)(req == 7 ? 9 : 10), new byte[0], id, false);
            }
            Done(0xFD, 0, 0, 0);
        }
        catch (Exception e) { Error(e); Done(0xFD, 2, 0, 0); }
    }

    // ---- running a statement ----

    bool Exec(string tsql, List<NpgsqlParameter> args, byte done)
    {
        List<object[]> rows = new();
        System.Collections.ObjectModel.ReadOnlyCollection<Npgsql.Schema.NpgsqlDbColumn> cols = null;
        int affected;
        try
        {
            using var cmd = new NpgsqlCommand(Sql.Rewrite(tsql), db);
            cmd.Parameters.AddRange(args.ToArray());
            using (var r = cmd.ExecuteReader((fmtOnly ? CommandBehavior.SchemaOnly : 0) | (browse ? CommandBehavior.KeyInfo : 0)))
            {
                if (r.FieldCount > 0)
                {
                    while (r.Read()) { var v = new object[r.FieldCount]; r.GetValues(v); rows.Add(v); }
                    cols = r.GetColumnSchema();
                }
                affected = r.RecordsAffected;
            }
        }
        catch (Exception e) { Error(e); Done(done, 3, 0, 0); return false; }
        if (cols != null)
        {
            Results(cols, rows);
            Done(done, 0x11, 0xC1, rows.Count);
        }
        else
        {
            string verb = tsql.TrimStart().Split(' ', '\t', '\r', '\n')[0].ToLowerInvariant();
            ushort cur = verb switch { "insert" => 0xC3, "update" => 0xC5, "delete" => 0xC4, _ => 0 };
            Done(done, (ushort)(affected >= 0 ? 0x11 : 1), cur, Math.Max(affected, 0));
        }
        return true;
    }

    enum Kind { Int, Bit, Float, Dec, Guid, Date, Str }

    void Results(IList<Npgsql.Schema.NpgsqlDbColumn> cols, List<object[]> rows)
    {
        int n = cols.Count;
        var kinds = new Kind[n];
        var scale = new byte[n];
        var tables = new List<string>();
        w.Write((byte)0x81); w.Write((ushort)n);
        for (int i = 0; i < n; i++)
        {
            var c = cols[i];
            var k = kinds[i] = c.DataTypeName switch
            {
                "smallint" or "integer" or "bigint" => Kind.Int,
                "boolean" => Kind.Bit,
                "real" or "double precision" => Kind.Float,
                "numeric" => Kind.Dec,
                "uuid" => Kind.Guid,
                "date" => Kind.Date,
                _ when c.DataTypeName.StartsWith("timestamp") => Kind.Date,
                _ => Kind.Str
            };
            bool isTable = c.BaseTableName != null && c.BaseColumnName != null;
            if (isTable && !tables.Contains(c.BaseTableName)) tables.Add(c.BaseTableName);
            w.Write(0u);
            w.Write((ushort)((c.AllowDBNull == false ? 0 : 1) | (isTable ? 8 : 0)));
            switch (k)
            {
                case Kind.Int: w.Write(new byte[] { 0x26, 4 }); break;
                case Kind.Bit: w.Write(new byte[] { 0x68, 1 }); break;
                case Kind.Float: w.Write(new byte[] { 0x6D, 8 }); break;
                case Kind.Guid: w.Write(new byte[] { 0x24, 16 }); break;
                case Kind.Date: w.Write(new byte[] { 0x6F, 8 }); break;
                case Kind.Dec:
                    scale[i] = (byte)(c.NumericScale ?? rows.Select(r => r[i] is decimal m ? m.Scale : 0).DefaultIfEmpty(0).Max());
                    w.Write(new byte[] { 0x6A, 17, (byte)(c.NumericPrecision is > 0 and <= 38 ? c.NumericPrecision : 38), scale[i] });
                    break;
                // Every other column type is sent as an nvarchar capped at 4000 characters,
                // carrying the value as invariant-culture text, where SQL Server sends each type
                // in its own TDS form.
                default:
                    int size = c.ColumnSize is > 0 and <= 4000 ? c.ColumnSize.Value : 4000;
                    w.Write((byte)0xE7); w.Write((ushort)(size * 2)); w.Write(Collation);
                    break;
            }
            // Column names go out upper-cased, unlike SQL Server, which returns them as they are
            // written in the query or table.
            BVar(w, c.ColumnName.ToUpperInvariant());
        }
        if (browse)
        {
            Token(0xA4, b => { foreach (var t in tables) { b.Write((byte)1); b.Write((ushort)t.Length); b.Write(Encoding.Unicode.GetBytes(t.ToUpperInvariant())); } });
            Token(0xA5, b =>
            {
                for (int i = 0; i < n; i++)
                {
                    var c = cols[i];
                    int t = c.BaseColumnName == null ? 0 : tables.IndexOf(c.BaseTableName) + 1;
                    b.Write((byte)(i + 1)); b.Write((byte)t);
                    b.Write((byte)((t == 0 ? 0x04 : 0) | (c.IsKey == true ? 0x08 : 0)));
                }
            });
        }
        foreach (var row in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < n; i++) Value(kinds[i], scale[i], row[i]);
        }
    }

    void Value(Kind k, byte scale, object v)
    {
        if (v is DBNull)
        {
            if (k == Kind.Str) w.Write((ushort)0xFFFF); else w.Write((byte)0);
            return;
        }
        switch (k)
        {
            case Kind.Int: w.Write((byte)4); w.Write(Convert.ToInt32(v)); break;
            case Kind.Bit: w.Write((byte)1); w.Write((byte)((bool)v ? 1 : 0)); break;
            case Kind.Float: w.Write((byte)8); w.Write(Convert.ToDouble(v)); break;
            case Kind.Guid: w.Write((byte)16); w.Write(((Guid)v).ToByteArray()); break;
            case Kind.Date:
                {
                    var t = (DateTime)v;
                    long ticks = (long)Math.Round((t - t.Date).Ticks * 300.0 / TimeSpan.TicksPerSecond);
                    int days = (int)(t.Date - Base).TotalDays;
                    if (ticks >= 25920000) { days++; ticks -= 25920000; }
                    w.Write((byte)8); w.Write(days); w.Write((uint)ticks);
                    break;
                }
            case Kind.Dec:
                {
                    decimal m = Math.Round((decimal)v, scale);
                    var bits = decimal.GetBits(m);
                    var mant = ((BigInteger)(uint)bits[2] << 64 | (BigInteger)(uint)bits[1] << 32 | (uint)bits[0]) * BigInteger.Pow(10, scale - m.Scale);
                    var bytes = new byte[16];
                    mant.TryWriteBytes(bytes, out _, isUnsigned: true);
                    w.Write((byte)17); w.Write((byte)(m < 0 ? 0 : 1)); w.Write(bytes);
                    break;
                }
            default:
                {
                    var b = Encoding.Unicode.GetBytes(v is DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm:ss.fff") : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                    w.Write((ushort)b.Length); w.Write(b);
                    break;
                }
        }
    }

    // TYPE_INFO and value of one RPC parameter
    NpgsqlParameter ReadParam(byte[] d, ref int p)
    {
        byte t = d[p++];
        object v = DBNull.Value;
        NpgsqlDbType type;
        switch (t)
        {
            case 0x26: case 0x68: case 0x6D: case 0x24: case 0x6F:
                {
                    p++;
                    int len = d[p++];
                    type = t switch { 0x26 => NpgsqlDbType.Integer, 0x68 => NpgsqlDbType.Boolean, 0x6D => NpgsqlDbType.Double, 0x24 => NpgsqlDbType.Uuid, _ => NpgsqlDbType.Timestamp };
                    if (len > 0)
                    {
                        var s = new ReadOnlySpan<byte>(d, p, len);
                        v = t switch
                        {
                            0x26 => len switch { 1 => (object)(int)s[0], 2 => (int)BitConverter.ToInt16(s), 4 => BitConverter.ToInt32(s), _ => BitConverter.ToInt64(s) },
                            0x68 => s[0] != 0,
                            0x6D => len == 4 ? BitConverter.ToSingle(s) : BitConverter.ToDouble(s),
                            0x24 => new Guid(s),
                            _ => len == 4
                                ? Base.AddDays(BitConverter.ToUInt16(s)).AddMinutes(BitConverter.ToUInt16(s.Slice(2)))
                                : Base.AddDays(BitConverter.ToInt32(s)).AddTicks((long)Math.Round(BitConverter.ToUInt32(s.Slice(4)) * (double)TimeSpan.TicksPerSecond / 300))
                        };
                        if (v is long) type = NpgsqlDbType.Bigint;
                    }
                    p += len;
                    break;
                }
            case 0x6A: case 0x6C:
                {
                    byte scale = d[p + 2];
                    p += 3;
                    int len = d[p++];
                    type = NpgsqlDbType.Numeric;
                    if (len > 0)
                    {
                        var mant = new BigInteger(new ReadOnlySpan<byte>(d, p + 1, len - 1), isUnsigned: true);
                        var m = (decimal)mant / (decimal)BigInteger.Pow(10, scale);
                        v = d[p] == 0 ? -m : m;
                    }
                    p += len;
                    break;
                }
            case 0xE7: case 0xA7: case 0xEF: case 0xAF: case 0x63: case 0x23:
                {
                    bool uni = t == 0xE7 || t == 0xEF || t == 0x63;
                    bool text = t == 0x63 || t == 0x23;
                    int max = text ? BitConverter.ToInt32(d, p) : U16(d, ref p);
                    if (text) p += 4;
                    p += 5; // collation
                    byte[] bytes = null;
                    if (max == 0xFFFF && !text)
                    {
                        ulong total = BitConverter.ToUInt64(d, p); p += 8;
                        if (total != ulong.MaxValue)
                        {
                            var ms = new MemoryStream();
                            for (int c; (c = BitConverter.ToInt32(d, p)) != 0; p += 4 + c) ms.Write(d, p + 4, c);
                            p += 4;
                            bytes = ms.ToArray();
                        }
                    }
                    else
                    {
                        int len = text ? BitConverter.ToInt32(d, p) : U16(d, ref p);
                        if (text) p += 4;
                        if (len != 0xFFFF && len >= 0) { bytes = d[p..(p + len)]; p += len; }
                    }
                    type = NpgsqlDbType.Unknown;
                    if (bytes != null) v = (uni ? Encoding.Unicode : Encoding.Latin1).GetString(bytes);
                    break;
                }
            default:
                throw new NotSupportedException("parameter type 0x" + t.ToString("X2"));
        }
        return new NpgsqlParameter { NpgsqlDbType = type, Value = v };
    }

    // ---- tokens ----

    void Done(byte token, ushort status, ushort cmd, long count)
    {
        w.Write(token); w.Write(status); w.Write(cmd); w.Write(count);
    }

    /// <summary>
    /// Only two PostgreSQL error states are mapped to their own SQL Server error numbers. Every
    /// other failure is reported as 50000 with the PostgreSQL message, unlike SQL Server, which
    /// gives each error its own number.
    /// </summary>
    void Error(Exception e)
    {
        if (e is PostgresException pe)
            Error(pe.SqlState == "23505" ? 2627 : pe.SqlState == "23502" ? 515 : 50000, pe.MessageText + (pe.Detail != null ? " " + pe.Detail : ""));
        else
            Error(50000, e.Message);
        Console.WriteLine(e.Message);
    }

    void Error(int number, string message)
    {
        Token(0xAA, b =>
        {
            b.Write(number); b.Write((byte)1); b.Write((byte)16);
            b.Write((ushort)message.Length); b.Write(Encoding.Unicode.GetBytes(message));
            BVar(b, "127.0.0.1"); BVar(b, ""); b.Write(1);
        });
    }

    void EnvChange(byte type, byte[] now, byte[] old, bool chars)
    {
        Token(0xE3, b =>
        {
            b.Write(type);
            b.Write((byte)(chars ? now.Length / 2 : now.Length)); b.Write(now);
            b.Write((byte)(chars ? old.Length / 2 : old.Length)); b.Write(old);
        });
    }

    void Token(byte type, Action<BinaryWriter> body)
    {
        w.Write(type);
        var ms = new MemoryStream();
        body(new BinaryWriter(ms, Encoding.Unicode));
        w.Write((ushort)ms.Length); w.Write(ms.ToArray());
    }

    static void BVar(BinaryWriter b, string s) { b.Write((byte)s.Length); b.Write(Encoding.Unicode.GetBytes(s)); }

    static int U16(byte[] d, ref int p) { int v = BitConverter.ToUInt16(d, p); p += 2; return v; }

    static string Str(byte[] d, ref int p, int bytes) { var s = Encoding.Unicode.GetString(d, p, bytes); p += bytes; return s; }
}
