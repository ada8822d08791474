/*
 * Manages stored connections. It saves, validates and removes them through ConnectionDTOEventArgs,
 * and lists them by kind: all virtual, virtual center, host or physical. It also fetches a single
 * connection by id and searches for stored credentials by a string. It hands out the adapter
 * factory as well.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Facade.Arguments;

namespace Zalvitec.ixleVan.Facade.Interfaces.Providers
{
	public interface IConnectionProvider
	{
		void SaveAsync(ConnectionDTOEventArgs e);

		void ValidateAsync(ConnectionDTOEventArgs e);

		/// <summary>
		/// This overload lets the caller choose whether validation also resolves a shell account
		/// and opens ports.
		/// </summary>
		void ValidateAsync(ConnectionDTOEventArgs e, bool resolveShellAccount, bool openPorts);

		IAdapterFactory GetAdapterFactory();

		void Remove(ConnectionDTOEventArgs args);

		WebServiceConnectionDTO[] GetAllVirtualConnections();

		WebServiceConnectionDTO[] GetVirtualCenterConnections();

		WebServiceConnectionDTO[] GetHostConnections();

		WebServiceConnectionDTO[] GetPhysicalConnections();

		WebServiceConnectionDTO GetConnection(Guid connectionId);

		WebServiceConnectionDTO GetVirtualCenterConnection(Guid connectionId);

		WebServiceConnectionDTO GetHostConnection(Guid connectionId);

		/// <summary>
		/// This returns the general connection DTO; the variants below return host, Vc or physical
		/// connection DTOs for the same kind of string key.
		/// </summary>
		WebServiceConnectionDTO SearchForCredentials(string s);

		HostConnectionDTO SearchForHostCredentials(string s);

        VcConnectionDTO SearchForVcCredentials(string s);

		HostConnectionDTO SearchForHostCredentialsByHostName(string hostName);

		PhysicalMachineConnectionDTO SearchForPhysicalCredentials(string s);

	}
}
