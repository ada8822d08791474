using System;
using System.Data;

namespace Zalvitec.DataAccess
{
	/// <summary>
	/// A data reader with typed getters by column ordinal or name, and getters that give null for DBNull.
	/// </summary>
	public interface INullableDataReader : IDataReader
	{
		Guid GetGuid(string name);
		string GetString(string name);
		bool GetBoolean(string name);
		byte GetByte(string name);
		int GetInt32(string name);
		DateTime GetDateTime(string name);
		decimal GetDecimal(string name);
		byte[] GetBinary(int i);
		byte[] GetBinary(string name);

		string GetNullableString(int i);
		string GetNullableString(string name);
		Guid? GetNullableGuid(int i);
		Guid? GetNullableGuid(string name);
		DateTime? GetNullableDateTime(int i);
		DateTime? GetNullableDateTime(string name);
		int? GetNullableInt32(int i);
		int? GetNullableInt32(string name);
		byte? GetNullableByte(int i);
		byte? GetNullableByte(string name);
		byte[] GetNullableBinary(int i);
		byte[] GetNullableBinary(string name);
	}
}
