/*
 * Contract for stored ConnectionDTO records: save or append arrays, remove one, read all back, and
 * find by Guid id or by address, which may match several.
 */
using System;
using Zalvitec.Common.DTO.Authorization;

namespace Zalvitec.Vmware
{
	public interface IConnectionInfoRepositoryManager
	{
		void SaveBulk(params ConnectionDTO[] connectionInfoArray);
		void Append(params ConnectionDTO[] connectionInfoArray);
		void Remove(ConnectionDTO connectionInfo);
		ConnectionDTO[] ReadBulk();
		ConnectionDTO SearchForConnectionById(Guid connectionId);
		ConnectionDTO[] SearchForConnectionByAddress(string connectionAddress);
	}
}
