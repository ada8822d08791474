using System;
using System.Data;

namespace Zalvitec.DataAccess
{
	/// <summary>
	/// Wraps the reader of a stored procedure's result. The typed getters convert what MariaDB hands back
	/// (BIGINT counts, TINYINT flags, CHAR(36) or BINARY(16) uniqueidentifiers) to the types the DAOs read.
	/// </summary>
	public class NullableDataReader : INullableDataReader
	{
		private readonly IDataReader _reader;

		public NullableDataReader(IDataReader reader)
		{
			_reader = reader;
		}

		#region Typed getters

		public Guid GetGuid(int i)
		{
			object value = _reader.GetValue(i);
			if (value is Guid)
				return (Guid)value;
			byte[] bytes = value as byte[];
			if (bytes != null)
				return bytes.Length == 16 ? new Guid(bytes) : new Guid(System.Text.Encoding.ASCII.GetString(bytes));
			return new Guid(value.ToString());
		}

		public Guid GetGuid(string name) { return GetGuid(_reader.GetOrdinal(name)); }

		public string GetString(int i) { return Convert.ToString(_reader.GetValue(i)); }
		public string GetString(string name) { return GetString(_reader.GetOrdinal(name)); }

		public bool GetBoolean(int i) { return Convert.ToBoolean(_reader.GetValue(i)); }
		public bool GetBoolean(string name) { return GetBoolean(_reader.GetOrdinal(name)); }

		public byte GetByte(int i) { return Convert.ToByte(_reader.GetValue(i)); }
		public byte GetByte(string name) { return GetByte(_reader.GetOrdinal(name)); }

		public short GetInt16(int i) { return Convert.ToInt16(_reader.GetValue(i)); }

		public int GetInt32(int i) { return Convert.ToInt32(_reader.GetValue(i)); }
		public int GetInt32(string name) { return GetInt32(_reader.GetOrdinal(name)); }

		public long GetInt64(int i) { return Convert.ToInt64(_reader.GetValue(i)); }

		public DateTime GetDateTime(int i) { return Convert.ToDateTime(_reader.GetValue(i)); }
		public DateTime GetDateTime(string name) { return GetDateTime(_reader.GetOrdinal(name)); }

		public decimal GetDecimal(int i) { return Convert.ToDecimal(_reader.GetValue(i)); }
		public decimal GetDecimal(string name) { return GetDecimal(_reader.GetOrdinal(name)); }

		public byte[] GetBinary(int i) { return (byte[])_reader.GetValue(i); }
		public byte[] GetBinary(string name) { return GetBinary(_reader.GetOrdinal(name)); }

		#endregion

		#region Nullable getters

		public string GetNullableString(int i) { return _reader.IsDBNull(i) ? null : GetString(i); }
		public string GetNullableString(string name) { return GetNullableString(_reader.GetOrdinal(name)); }

		public Guid? GetNullableGuid(int i) { return _reader.IsDBNull(i) ? (Guid?)null : GetGuid(i); }
		public Guid? GetNullableGuid(string name) { return GetNullableGuid(_reader.GetOrdinal(name)); }

		public DateTime? GetNullableDateTime(int i) { return _reader.IsDBNull(i) ? (DateTime?)null : GetDateTime(i); }
		public DateTime? GetNullableDateTime(string name) { return GetNullableDateTime(_reader.GetOrdinal(name)); }

		public int? GetNullableInt32(int i) { return _reader.IsDBNull(i) ? (int?)null : GetInt32(i); }
		public int? GetNullableInt32(string name) { return GetNullableInt32(_reader.GetOrdinal(name)); }

		public byte? GetNullableByte(int i) { return _reader.IsDBNull(i) ? (byte?)null : GetByte(i); }
		public byte? GetNullableByte(string name) { return GetNullableByte(_reader.GetOrdinal(name)); }

		public byte[] GetNullableBinary(int i) { return _reader.IsDBNull(i) ? null : GetBinary(i); }
		public byte[] GetNullableBinary(string name) { return GetNullableBinary(_reader.GetOrdinal(name)); }

		#endregion

		#region IDataReader

		public object this[int i] { get { return _reader[i]; } }
		public object this[string name] { get { return _reader[name]; } }
		public int Depth { get { return _reader.Depth; } }
		public bool IsClosed { get { return _reader.IsClosed; } }
		public int RecordsAffected { get { return _reader.RecordsAffected; } }
		public int FieldCount { get { return _reader.FieldCount; } }

		public void Close() { _reader.Close(); }
		public void Dispose() { _reader.Dispose(); }
		public DataTable GetSchemaTable() { return _reader.GetSchemaTable(); }
		public bool NextResult() { return _reader.NextResult(); }
		public bool Read() { return _reader.Read(); }
		public char GetChar(int i) { return _reader.GetChar(i); }
		public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) { return _reader.GetBytes(i, fieldOffset, buffer, bufferoffset, length); }
		public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) { return _reader.GetChars(i, fieldoffset, buffer, bufferoffset, length); }
		public IDataReader GetData(int i) { return _reader.GetData(i); }
		public string GetDataTypeName(int i) { return _reader.GetDataTypeName(i); }
		public double GetDouble(int i) { return Convert.ToDouble(_reader.GetValue(i)); }
		public Type GetFieldType(int i) { return _reader.GetFieldType(i); }
		public float GetFloat(int i) { return Convert.ToSingle(_reader.GetValue(i)); }
		public string GetName(int i) { return _reader.GetName(i); }
		public int GetOrdinal(string name) { return _reader.GetOrdinal(name); }
		public object GetValue(int i) { return _reader.GetValue(i); }
		public int GetValues(object[] values) { return _reader.GetValues(values); }
		public bool IsDBNull(int i) { return _reader.IsDBNull(i); }

		#endregion
	}
}
