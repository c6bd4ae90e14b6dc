// Stands in for the SQL Server that holds a Sage 200 company's database, which the connectors read through
// System.Data.SqlClient (no SQL Server can be had here). It listens on a free port of 127.0.0.1 and speaks the part
// of the TDS protocol that SqlClient uses: pre-login (no encryption), login, SQL batches and sp_executesql calls,
// answered with column metadata, rows, done and error tokens. The login's database names a company folder under
// the company root; at each login the company's store is read into an SQLite database (by the loader of the
// Sage200SqlOdbc stand-in, libsage200sqlodbc.so), on which each query runs once translated from T-SQL (TSql.cs).
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Sage200SqlServer
{
	public sealed class SqlServerStandIn : IDisposable
	{
		private readonly string _root;
		private readonly string _loader;
		private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
		private readonly List<TcpClient> _clients = new List<TcpClient>();

		/// <summary>A server over the companies under <paramref name="companyRoot"/>, loading stores with the given library.</summary>
		public SqlServerStandIn(string companyRoot, string loaderLibrary)
		{
			_root = companyRoot;
			_loader = loaderLibrary;
		}

		public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

		/// <summary>The server's address as a connection string's Data Source names it.</summary>
		public string Address => "127.0.0.1," + Port;

		/// <summary>Every SQL text the server was sent, as sent.</summary>
		public List<string> Queries { get; } = new List<string>();

		public SqlServerStandIn Start()
		{
			_listener.Start();
			new Thread(Accept) { IsBackground = true }.Start();
			return this;
		}

		public void Dispose()
		{
			_listener.Stop();
			lock (_clients)
				foreach (TcpClient c in _clients) c.Close();
		}

		private void Accept()
		{
			while (true)
			{
				TcpClient client;
				try { client = _listener.AcceptTcpClient(); }
				catch (Exception) { return; }
				lock (_clients) _clients.Add(client);
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}

		#region Loader

		[DllImport("libdl.so.2")] private static extern IntPtr dlopen(string file, int mode);
		[DllImport("libdl.so.2")] private static extern IntPtr dlsym(IntPtr handle, string name);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate int BuildDatabase(string folder, string path);
		private static BuildDatabase _build;

		/// <summary>Reads the company's store into an SQLite file; false when the folder holds no store.</summary>
		private bool Load(string folder, string path)
		{
			if (_build == null)
			{
				IntPtr lib = dlopen(_loader, 2);
				if (lib == IntPtr.Zero) throw new DllNotFoundException(_loader);
				_build = Marshal.GetDelegateForFunctionPointer<BuildDatabase>(dlsym(lib, "sage200_build_database"));
			}
			lock (typeof(SqlServerStandIn))
				return _build(folder, path) != 0;
		}

		#endregion

		#region Connection

		private sealed class Session
		{
			public Stream Stream;
			public SQLiteConnection Db;
			public string Database;
		}

		private void Serve(TcpClient client)
		{
			var session = new Session { Stream = client.GetStream() };
			try
			{
				while (true)
				{
					byte type;
					byte[] message = Read(session.Stream, out type);
					if (message == null) break;
					switch (type)
					{
						case 0x12: Send(session, PreLogin()); break;
						case 0x10: if (!Login(session, message)) return; break;
						case 0x01: Batch(session, message); break;
						case 0x03: Rpc(session, message); break;
						case 0x06: Send(session, Done(0x20, 0, 0, 0xFD)); break;
						case 0x0E: Send(session, Done(0, 0, 0, 0xFD)); break;
						default: return;
					}
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			finally
			{
				session.Db?.Dispose();
				client.Close();
				lock (_clients) _clients.Remove(client);
			}
		}

		/// <summary>One message: its packets joined, up to the one marked last.</summary>
		private static byte[] Read(Stream stream, out byte type)
		{
			type = 0;
			var message = new MemoryStream();
			while (true)
			{
				byte[] header = ReadExactly(stream, 8);
				if (header == null) return null;
				type = header[0];
				int length = (header[2] << 8) | header[3];
				byte[] body = ReadExactly(stream, length - 8);
				if (body == null) return null;
				message.Write(body, 0, body.Length);
				if ((header[1] & 0x01) != 0) return message.ToArray();
			}
		}

		private static byte[] ReadExactly(Stream stream, int count)
		{
			byte[] buffer = new byte[count];
			for (int done = 0; done < count; )
			{
				int n = stream.Read(buffer, done, count - done);
				if (n <= 0) return null;
				done += n;
			}
			return buffer;
		}

		/// <summary>Sends a tabular result message, in packets of at most 4096 bytes.</summary>
		private static void Send(Session session, byte[] data)
		{
			const int size = 4096 - 8;
			byte id = 1;
			for (int offset = 0; offset < data.Length || offset == 0; offset += size)
			{
				int n = Math.Min(size, data.Length - offset);
				bool last = offset + size >= data.Length;
				byte[] packet = new byte[n + 8];
				packet[0] = 0x04;
				packet[1] = (byte)(last ? 0x01 : 0x00);
				packet[2] = (byte)((n + 8) >> 8);
				packet[3] = (byte)(n + 8);
				packet[6] = id++;
				Array.Copy(data, offset, packet, 8, n);
				session.Stream.Write(packet, 0, packet.Length);
				if (last) break;
			}
			session.Stream.Flush();
		}

		private static byte[] PreLogin()
		{
			// Options: version, encryption (not supported), instance, thread id, MARS (off).
			var w = new Tokens();
			byte[][] values = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
			int offset = values.Length * 5 + 1;
			for (int i = 0; i < values.Length; i++)
			{
				w.Byte((byte)i);
				w.UShortBE(offset);
				w.UShortBE(values[i].Length);
				offset += values[i].Length;
			}
			w.Byte(0xFF);
			foreach (byte[] v in values) w.Bytes(v);
			return w.ToArray();
		}

		/// <summary>Accepts a login whose database is a company with a store; refuses any other.</summary>
		private bool Login(Session session, byte[] m)
		{
			Func<int, string> field = at => Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2);
			string user = field(40), database = field(68);
			string folder = database.Length == 0 || database.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 ? null : Path.Combine(_root, database);
			string file = folder == null ? null : Path.Combine(folder, "company.tds.db");
			var w = new Tokens();
			if (user.Length == 0)
			{
				Error(w, 18456, 14, $"Login failed for user '{user}'.");
				w.Bytes(Done(0x02, 0, 0, 0xFD));
				Send(session, w.ToArray());
				return false;
			}
			if (folder == null || !Load(folder, file))
			{
				Error(w, 4060, 11, $"Cannot open database \"{database}\" requested by the login. The login failed.");
				w.Bytes(Done(0x02, 0, 0, 0xFD));
				Send(session, w.ToArray());
				return false;
			}
			session.Db = new SQLiteConnection("Data Source=" + file);
			session.Db.Open();
			session.Database = database;
			// Database and collation (Latin1_General_CI_AS) changes, the login acknowledgement and done.
			EnvChange(w, 1, Tokens.BVarChar(database), Tokens.BVarChar("master"));
			EnvChange(w, 7, new byte[] { 5, 0x09, 0x04, 0xD0, 0x00, 0x34 }, new byte[] { 0 });
			var ack = new Tokens();
			ack.Byte(1);
			ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
			ack.Bytes(Tokens.BVarChar("Microsoft SQL Server"));
			ack.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
			byte[] a = ack.ToArray();
			w.Byte(0xAD);
			w.UShort(a.Length);
			w.Bytes(a);
			w.Bytes(Done(0, 0, 0, 0xFD));
			Send(session, w.ToArray());
			return true;
		}

		private static void EnvChange(Tokens w, byte type, byte[] newValue, byte[] oldValue)
		{
			w.Byte(0xE3);
			w.UShort(1 + newValue.Length + oldValue.Length);
			w.Byte(type);
			w.Bytes(newValue);
			w.Bytes(oldValue);
		}

		private static void Error(Tokens w, int number, byte severity, string message)
		{
			var e = new Tokens();
			e.Int(number);
			e.Byte(1);
			e.Byte(severity);
			e.UShort(message.Length);
			e.Bytes(Encoding.Unicode.GetBytes(message));
			e.Bytes(Tokens.BVarChar("SAGE200"));
			e.Bytes(Tokens.BVarChar(""));
			e.Int(1);
			byte[] b = e.ToArray();
			w.Byte(0xAA);
			w.UShort(b.Length);
			w.Bytes(b);
		}

		private static byte[] Done(int status, int command, long rows, byte token)
		{
			var w = new Tokens();
			w.Byte(token);
			w.UShort(status);
			w.UShort(command);
			w.Long(rows);
			return w.ToArray();
		}

		#endregion

		#region Queries

		private void Batch(Session session, byte[] m)
		{
			int headers = BitConverter.ToInt32(m, 0);
			string sql = Encoding.Unicode.GetString(m, headers, m.Length - headers);
			var w = new Tokens();
			Run(session, sql, null, w, false);
			Send(session, w.ToArray());
		}

		/// <summary>A remote procedure call: sp_executesql (procedure 10 or by name) with its statement and parameters.</summary>
		private void Rpc(Session session, byte[] m)
		{
			var r = new TdsReader(m, BitConverter.ToInt32(m, 0));
			int nameLength = r.UShort();
			string procedure = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "?") : r.Chars(nameLength);
			r.UShort();
			var values = new List<KeyValuePair<string, object>>();
			while (!r.End)
			{
				string name = r.Chars(r.Byte());
				r.Byte();
				values.Add(new KeyValuePair<string, object>(name, r.Value()));
			}
			var w = new Tokens();
			if (!procedure.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase) || values.Count == 0)
			{
				Error(w, 2812, 16, $"Could not find stored procedure '{procedure}'.");
				w.Bytes(Done(0x02, 0, 0, 0xFE));
			}
			else
			{
				var parameters = new Dictionary<string, object>();
				for (int i = 2; i < values.Count; i++) parameters[values[i].Key] = values[i].Value;
				bool ok = Run(session, Convert.ToString(values[0].Value), parameters, w, true);
				w.Byte(0x79);
				w.Int(ok ? 0 : -6);
				w.Bytes(Done(ok ? 0 : 0x02, 0xE0, 0, 0xFE));
			}
			Send(session, w.ToArray());
		}

		/// <summary>Runs a batch's statements, writing a result (or an error) for each.</summary>
		private bool Run(Session session, string sql, Dictionary<string, object> parameters, Tokens w, bool inProc)
		{
			lock (Queries) Queries.Add(sql);
			byte done = inProc ? (byte)0xFF : (byte)0xFD;
			List<string> statements = TSql.Statements(sql);
			for (int s = 0; s < statements.Count; s++)
			{
				int more = s < statements.Count - 1 ? 0x01 : 0x00;
				string text = TSql.Translate(statements[s]);
				if (text == null)
				{
					// A session setting (SET ...), which SQLite has no use for.
					w.Bytes(Done(more, 0, 0, done));
					continue;
				}
				try
				{
					using (var command = new SQLiteCommand(text, session.Db))
					{
						if (parameters != null)
							foreach (var p in parameters)
								command.Parameters.AddWithValue(p.Key, p.Value is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : p.Value ?? DBNull.Value);
						using (SQLiteDataReader reader = command.ExecuteReader())
						{
							if (reader.FieldCount == 0)
							{
								w.Bytes(Done(0x10 | more, 0xC3, Math.Max(0, reader.RecordsAffected), done));
								continue;
							}
							long count = Result(reader, w);
							w.Bytes(Done(0x10 | more, 0xC1, count, done));
						}
					}
				}
				catch (SQLiteException ex)
				{
					Error(w, 102, 16, ex.Message.Replace("\r", "").Replace("\n", " ") + " (in: " + text + ")");
					w.Bytes(Done(0x02, 0xC1, 0, done));
					return false;
				}
			}
			return true;
		}

		private enum Kind { Integer, Real, Date, Text }

		/// <summary>Writes the column metadata and the rows; each column takes the SQL type of the values it holds.</summary>
		private static long Result(SQLiteDataReader reader, Tokens w)
		{
			int n = reader.FieldCount;
			var rows = new List<object[]>();
			while (reader.Read())
			{
				var row = new object[n];
				for (int i = 0; i < n; i++) row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
				rows.Add(row);
			}
			var kinds = new Kind[n];
			for (int i = 0; i < n; i++)
			{
				Kind? kind = null;
				foreach (object[] row in rows)
				{
					object v = row[i];
					if (v == null) continue;
					Kind k = v is long || v is int || v is bool ? Kind.Integer : v is double || v is decimal ? Kind.Real : v is DateTime ? Kind.Date : Kind.Text;
					kind = kind == null || kind == k ? k : (kind == Kind.Integer && k == Kind.Real) || (kind == Kind.Real && k == Kind.Integer) ? Kind.Real : Kind.Text;
				}
				kinds[i] = kind ?? Kind.Text;
			}
			w.Byte(0x81);
			w.UShort(n);
			for (int i = 0; i < n; i++)
			{
				w.Int(0);
				w.UShort(0x0001);
				switch (kinds[i])
				{
					case Kind.Integer: w.Byte(0x26); w.Byte(8); break;
					case Kind.Real: w.Byte(0x6D); w.Byte(8); break;
					case Kind.Date: w.Byte(0x6F); w.Byte(8); break;
					default: w.Byte(0xE7); w.UShort(8000); w.Bytes(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); break;
				}
				w.Bytes(Tokens.BVarChar(reader.GetName(i)));
			}
			foreach (object[] row in rows)
			{
				w.Byte(0xD1);
				for (int i = 0; i < n; i++)
				{
					object v = row[i];
					if (kinds[i] == Kind.Text)
					{
						if (v == null) { w.UShort(0xFFFF); continue; }
						string s = v is double d ? d.ToString("R", CultureInfo.InvariantCulture) : v is DateTime t ? t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
						if (s.Length > 4000) s = s.Substring(0, 4000);
						w.UShort(s.Length * 2);
						w.Bytes(Encoding.Unicode.GetBytes(s));
						continue;
					}
					if (v == null) { w.Byte(0); continue; }
					w.Byte(8);
					switch (kinds[i])
					{
						case Kind.Integer: w.Long(Convert.ToInt64(v)); break;
						case Kind.Real: w.Bytes(BitConverter.GetBytes(Convert.ToDouble(v))); break;
						default:
							DateTime date = (DateTime)v;
							w.Int((int)(date.Date - new DateTime(1900, 1, 1)).TotalDays);
							w.Int((int)Math.Round((date - date.Date).TotalMilliseconds * 0.3));
							break;
					}
				}
			}
			return rows.Count;
		}

		#endregion

		/// <summary>Builds token streams (little-endian, as TDS writes them).</summary>
		private sealed class Tokens
		{
			private readonly MemoryStream _m = new MemoryStream();
			public void Byte(int b) => _m.WriteByte((byte)b);
			public void Bytes(byte[] b) => _m.Write(b, 0, b.Length);
			public void UShort(int v) { Byte(v); Byte(v >> 8); }
			public void UShortBE(int v) { Byte(v >> 8); Byte(v); }
			public void Int(int v) => Bytes(BitConverter.GetBytes(v));
			public void Long(long v) => Bytes(BitConverter.GetBytes(v));
			public byte[] ToArray() => _m.ToArray();
			public static byte[] BVarChar(string s)
			{
				byte[] b = Encoding.Unicode.GetBytes(s);
				byte[] o = new byte[b.Length + 1];
				o[0] = (byte)s.Length;
				Array.Copy(b, 0, o, 1, b.Length);
				return o;
			}
		}

		/// <summary>Reads the values of an RPC's parameters (the types SqlClient sends).</summary>
		private sealed class TdsReader
		{
			private readonly byte[] _m;
			private int _p;
			public TdsReader(byte[] m, int start) { _m = m; _p = start; }
			public bool End => _p >= _m.Length;
			public int Byte() => _m[_p++];
			public int UShort() { int v = BitConverter.ToUInt16(_m, _p); _p += 2; return v; }
			public int Int() { int v = BitConverter.ToInt32(_m, _p); _p += 4; return v; }
			public string Chars(int count) { string s = Encoding.Unicode.GetString(_m, _p, count * 2); _p += count * 2; return s; }
			private byte[] Take(int count) { byte[] b = new byte[count]; Array.Copy(_m, _p, b, 0, count); _p += count; return b; }

			public object Value()
			{
				int type = Byte();
				switch (type)
				{
					case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
					{
						int max = UShort();
						bool text = type != 0xA5 && type != 0xAD;
						if (text) Take(5);
						byte[] data;
						if (max == 0xFFFF)
						{
							long total = BitConverter.ToInt64(_m, _p); _p += 8;
							if (total == -1) return null;
							var all = new MemoryStream();
							for (int chunk = Int(); chunk > 0; chunk = Int()) { byte[] c = Take(chunk); all.Write(c, 0, c.Length); }
							data = all.ToArray();
						}
						else
						{
							int length = UShort();
							if (length == 0xFFFF) return null;
							data = Take(length);
						}
						if (!text) return data;
						return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(data) : Encoding.Default.GetString(data);
					}
					case 0x26: case 0x6D: case 0x68: case 0x6F: case 0x24:
					{
						Byte();
						int length = Byte();
						if (length == 0) return null;
						byte[] b = Take(length);
						switch (type)
						{
							case 0x26: return length == 1 ? b[0] : length == 2 ? BitConverter.ToInt16(b, 0) : length == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
							case 0x6D: return length == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
							case 0x68: return b[0] != 0;
							case 0x24: return new Guid(b).ToString();
							default:
								return length == 4
									? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2))
									: new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(BitConverter.ToInt32(b, 4) / 0.3);
						}
					}
					case 0x6A: case 0x6C:
					{
						Byte(); Byte(); int scale = Byte();
						int length = Byte();
						if (length == 0) return null;
						int sign = Byte();
						byte[] b = Take(length - 1);
						decimal v = 0;
						for (int i = b.Length - 1; i >= 0; i--) v = v * 256 + b[i];
						for (int i = 0; i < scale; i++) v /= 10;
						return sign == 1 ? v : -v;
					}
					case 0x28: case 0x2A:
					{
						int scale = type == 0x2A ? Byte() : 0;
						int length = Byte();
						if (length == 0) return null;
						byte[] b = Take(length);
						int timeLength = length - 3;
						long time = 0;
						for (int i = timeLength - 1; i >= 0; i--) time = time * 256 + b[i];
						int days = b[timeLength] | (b[timeLength + 1] << 8) | (b[timeLength + 2] << 16);
						long ticks = time;
						for (int i = scale; i < 7; i++) ticks *= 10;
						return new DateTime(1, 1, 1).AddDays(days).AddTicks(ticks);
					}
					default:
						throw new NotSupportedException($"Parameter type 0x{type:X2} is not read by this server.");
				}
			}
		}
	}
}
