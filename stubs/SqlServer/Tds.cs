// Stand-in for SQL Server (not to be had here): the TDS 7.4 messages that SqlClient exchanges with
// a server, read and written on one connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>A parameter of an RPC request, with its value as a .NET object (DBNull for NULL).</summary>
    public class TdsParameter
    {
        public string Name;
        public object Value;
    }

    public enum ColumnKind { Int, Decimal, DateTime, NVarChar }

    public class Column
    {
        public string Name;
        public ColumnKind Kind;
        public byte Scale;
    }

    public class TdsConnection
    {
        public const byte SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, TransactionManager = 0x0E, Login7 = 0x10, PreLogin = 0x12;
        public const int BeginTransaction = 5, CommitTransaction = 7, RollbackTransaction = 8;
        private static readonly DateTime BaseDate = new DateTime(1900, 1, 1);
        // Latin1_General, case-insensitive (LCID 1033, sort id 52): SQL Server's default collation.
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly Stream _stream;
        private readonly MemoryStream _out = new MemoryStream();

        public TdsConnection(Stream stream)
        {
            _stream = stream;
        }

        /// <summary>Reads one whole message (its packets joined); null when the client has gone.</summary>
        public byte[] ReadMessage(out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFully(header, 8)) return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                if (!ReadFully(body, body.Length)) return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        private bool ReadFully(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = _stream.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        /// <summary>Sends what was written since the last call as one message of type 4 (reply).</summary>
        public void Flush()
        {
            byte[] data = _out.ToArray();
            _out.SetLength(0);
            const int max = 4096 - 8;
            int offset = 0;
            byte packetId = 1;
            do
            {
                int size = Math.Min(max, data.Length - offset);
                bool last = offset + size == data.Length;
                byte[] packet = new byte[size + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((size + 8) >> 8);
                packet[3] = (byte)(size + 8);
                packet[6] = packetId++;
                Buffer.BlockCopy(data, offset, packet, 8, size);
                _stream.Write(packet, 0, packet.Length);
                offset += size;
            } while (offset < data.Length);
            _stream.Flush();
        }

        private void Byte(int b) { _out.WriteByte((byte)b); }
        private void UShort(int v) { Byte(v); Byte(v >> 8); }
        private void Int(int v) { _out.Write(BitConverter.GetBytes(v), 0, 4); }
        private void Long(long v) { _out.Write(BitConverter.GetBytes(v), 0, 8); }
        private void Bytes(byte[] b) { _out.Write(b, 0, b.Length); }
        private void BVarChar(string s) { Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        private void UsVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        /// <summary>Pre-login answer: version 11.0, encryption not supported, no instance, no MARS.</summary>
        public void WritePreLoginResponse()
        {
            // Encryption is always refused, and the client's pre-login options are never read. SQL
            // Server answers according to those options.
            byte[] options = { 0x00, 0x01, 0x02, 0x03, 0x04 };
            byte[][] values = {
                new byte[] { 11, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0x00 },
                new byte[] { 0, 0, 0, 0 }, new byte[] { 0x00 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                Byte(options[i]);
                Byte(offset >> 8); Byte(offset);
                Byte(values[i].Length >> 8); Byte(values[i].Length);
                offset += values[i].Length;
            }
            Byte(0xFF);
            foreach (byte[] value in values) Bytes(value);
        }

        /// <summary>Login answer: database, collation and packet size, then LOGINACK for TDS 7.4.</summary>
        public void WriteLoginAck()
        {
            // The database is always reported as master, whatever the login asked for. SQL Server
            // switches to the requested database.
            EnvChange(1, "master", "master");
            Byte(0xE3); UShort(3 + Collation.Length); Byte(7); Byte(Collation.Length); Bytes(Collation); Byte(0);
            // The packet size is fixed at 4096, and Flush splits replies at that size. SQL Server
            // uses the size the client asks for.
            EnvChange(4, "4096", "4096");
            string name = "SQL Server stand-in";
            Byte(0xAD); UShort(1 + 4 + 1 + name.Length * 2 + 4);
            Byte(1); Byte(0x74); Byte(0x00); Byte(0x00); Byte(0x04);
            BVarChar(name);
            Byte(11); Byte(0); Byte(0); Byte(0);
            WriteDone(0xFD, 0, 0, -1);
        }

        private void EnvChange(int type, string newValue, string oldValue)
        {
            Byte(0xE3); UShort(1 + 1 + newValue.Length * 2 + 1 + oldValue.Length * 2);
            Byte(type); BVarChar(newValue); BVarChar(oldValue);
        }

        /// <summary>
        /// Answer to a transaction request: ENVCHANGE 8 (begun) with the new descriptor, or 9 or 10
        /// (committed, rolled back) with the old one, then DONE.
        /// </summary>
        public void WriteTransaction(int request, long descriptor)
        {
            Byte(0xE3); UShort(1 + 1 + 8 + 1);
            if (request == BeginTransaction) { Byte(8); Byte(8); Long(descriptor); Byte(0); }
            else { Byte(request == CommitTransaction ? 9 : 10); Byte(0); Byte(8); Long(descriptor); }
            WriteDone(0xFD, 0, 0, -1);
        }

        /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF); a count of -1 is left out.</summary>
        public void WriteDone(int token, int status, int command, long count)
        {
            Byte(token);
            UShort(status | (count >= 0 ? 0x10 : 0));
            UShort(command);
            Long(Math.Max(count, 0));
        }

        public void WriteReturnStatus(int status)
        {
            Byte(0x79); Int(status);
        }

        public void WriteError(int number, string message)
        {
            string server = "SQL Server stand-in";
            Byte(0xAA);
            UShort(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4);
            Int(number); Byte(1); Byte(16);
            UsVarChar(message); BVarChar(server); BVarChar(""); Int(1);
        }

        public void WriteColumns(IList<Column> columns)
        {
            Byte(0x81); UShort(columns.Count);
            foreach (Column column in columns)
            {
                // Every column is sent as nullable with user type 0 and no other flags, such as
                // identity or updatable, that SQL Server would set.
                Int(0); UShort(0x0001);
                switch (column.Kind)
                {
                    case ColumnKind.Int: Byte(0x26); Byte(4); break;
                    // Decimal columns always claim precision 38, and values are rounded to the
                    // column's scale before they are sent.
                    case ColumnKind.Decimal: Byte(0x6A); Byte(17); Byte(38); Byte(column.Scale); break;
                    case ColumnKind.DateTime: Byte(0x6F); Byte(8); break;
                    // Text columns are always sent as nvarchar(max) in the fixed collation, never
                    // with the declared length.
                    default: Byte(0xE7); UShort(0xFFFF); Bytes(Collation); break;
                }
                BVarChar(column.Name);
            }
        }

        public void WriteRow(IList<Column> columns, object[] values)
        {
            Byte(0xD1);
            for (int i = 0; i < columns.Count; i++)
            {
                object value = values[i];
                bool isNull = value == null || value is DBNull;
                switch (columns[i].Kind)
                {
                    case ColumnKind.Int:
                        if (isNull) { Byte(0); break; }
                        Byte(4); Int(Convert.ToInt32(value));
                        break;
                    case ColumnKind.Decimal:
                        if (isNull) { Byte(0); break; }
                        decimal d = Math.Round(Convert.ToDecimal(value), columns[i].Scale);
                        BigInteger scaled = new BigInteger(decimal.Truncate(Math.Abs(d) * Pow10(columns[i].Scale)));
                        byte[] magnitude = new byte[16];
                        byte[] raw = scaled.ToByteArray();
                        Buffer.BlockCopy(raw, 0, magnitude, 0, Math.Min(raw.Length, 16));
                        Byte(17); Byte(d < 0 ? 0 : 1); Bytes(magnitude);
                        break;
                    case ColumnKind.DateTime:
                        if (isNull) { Byte(0); break; }
                        DateTime t = value is DateTime ? (DateTime)value : DateTime.Parse(value.ToString());
                        Byte(8); Int((t.Date - BaseDate).Days);
                        Int((int)Math.Round(t.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond));
                        break;
                    default:
                        if (isNull) { Long(-1); break; }
                        byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                        Long(text.Length);
                        if (text.Length > 0) { Int(text.Length); Bytes(text); }
                        Int(0);
                        break;
                }
            }
        }

        private static decimal Pow10(int n)
        {
            decimal p = 1;
            for (int i = 0; i < n; i++) p *= 10;
            return p;
        }

        /// <summary>The text of a SQL batch, after its ALL_HEADERS.</summary>
        public static string ReadBatch(byte[] message)
        {
            int headers = BitConverter.ToInt32(message, 0);
            return Encoding.Unicode.GetString(message, headers, message.Length - headers);
        }

        /// <summary>The parameters of an RPC request (sp_executesql: statement, declarations, values).</summary>
        public static List<TdsParameter> ReadRpc(byte[] message)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            r.ReadBytes(r.ReadInt32() - 4);
            int nameLength = r.ReadUInt16();
            if (nameLength == 0xFFFF)
            {
                int procId = r.ReadUInt16();
                // Only sp_executesql is accepted, by procedure id 10 or by name. SQL Server runs
                // any procedure named in an RPC.
                if (procId != 10) throw new NotSupportedException("Only sp_executesql is supported (procedure id " + procId + ").");
            }
            else
            {
                string name = Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
                if (!name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                    throw new NotSupportedException("Only sp_executesql is supported (" + name + ").");
            }
            r.ReadUInt16();
            List<TdsParameter> parameters = new List<TdsParameter>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                TdsParameter p = new TdsParameter();
                p.Name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2)).Trim();
                // The parameter status byte is skipped, so output parameters never get their
                // values sent back as they do from SQL Server.
                r.ReadByte();
                p.Value = ReadValue(r);
                parameters.Add(p);
            }
            return parameters;
        }

        private static object ReadValue(BinaryReader r)
        {
            byte type = r.ReadByte();
            int length;
            switch (type)
            {
                case 0x26: // INTN
                    r.ReadByte();
                    length = r.ReadByte();
                    if (length == 0) return DBNull.Value;
                    byte[] b = r.ReadBytes(length);
                    return length == 1 ? b[0] : length == 2 ? BitConverter.ToInt16(b, 0) : length == 4 ? (object)BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
                case 0x6A: case 0x6C: // DECIMALN, NUMERICN
                    r.ReadByte(); r.ReadByte();
                    byte scale = r.ReadByte();
                    length = r.ReadByte();
                    if (length == 0) return DBNull.Value;
                    bool positive = r.ReadByte() == 1;
                    byte[] magnitude = r.ReadBytes(length - 1);
                    byte[] unsigned = new byte[magnitude.Length + 1];
                    Buffer.BlockCopy(magnitude, 0, unsigned, 0, magnitude.Length);
                    decimal d = (decimal)new BigInteger(unsigned) / Pow10(scale);
                    return positive ? d : -d;
                case 0x6F: // DATETIMN
                    r.ReadByte();
                    length = r.ReadByte();
                    if (length == 0) return DBNull.Value;
                    return BaseDate.AddDays(r.ReadInt32()).AddTicks((long)Math.Round(r.ReadUInt32() * (double)TimeSpan.TicksPerSecond / 300));
                case 0xE7: // NVARCHAR
                    int max = r.ReadUInt16();
                    r.ReadBytes(5);
                    if (max == 0xFFFF)
                    {
                        if (r.ReadUInt64() == ulong.MaxValue) return DBNull.Value;
                        MemoryStream text = new MemoryStream();
                        for (int chunk = r.ReadInt32(); chunk > 0; chunk = r.ReadInt32())
                            text.Write(r.ReadBytes(chunk), 0, chunk);
                        return Encoding.Unicode.GetString(text.ToArray());
                    }
                    length = r.ReadUInt16();
                    return length == 0xFFFF ? DBNull.Value : (object)Encoding.Unicode.GetString(r.ReadBytes(length));
                case 0x63: // NTEXT
                    r.ReadInt32();
                    r.ReadBytes(5);
                    length = r.ReadInt32();
                    if (length < 0) return DBNull.Value;
                    return Encoding.Unicode.GetString(r.ReadBytes(length));
                default:
                    // Only int, decimal, numeric, datetime, nvarchar and ntext parameters are
                    // read. Others, such as bit, float or varbinary, fail here, while SQL Server
                    // accepts them.
                    throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported.");
            }
        }
    }
}
