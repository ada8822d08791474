/*
 * Decides whether a host connection still points at a given host. It resolves the connection's
 * host entry and checks each resolved address against the host's known IP addresses. One overload
 * takes those addresses from a HostSystemEntity's service console NICs, the other from a plain
 * list. The first matching address returns true, and no match returns false.
 */
using System;
using System.Net;
using System.Collections.Generic;
using Zalvitec.Logging;

using Zalvitec.Common.Domain.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;

namespace Zalvitec.Vmware.Vim
{
	public class HostComparer
	{
		public static bool IsSameHost(HostSystemEntity host, HostConnectionDTO hostConnection)
		{
			using (new Tracer())
			{
				// The connection entity comes from ConnectionFactory; its HostEntry supplies the
				// resolved addresses checked below.
				IConnectionBE connection = ConnectionFactory.CreateConnectionEntity(hostConnection);

				foreach (IPAddress ip in connection.HostEntry.AddressList)
				{
					Logger.Get().WriteDebug("checking to see if IP address {0} is assigned to COS", ip);
					if (host.ServiceConsoleNics.ContainsKey(ip))
					{
						Logger.Get().WriteDebug("yep, we're still running on this same host");
						return true;
					}
				}
				Logger.Get().WriteDebug("VMotion occurred since last replication pass completed!");
				return false;
			}
		}

		public static bool IsSameHost(List<IPAddress> hostIPs, HostConnectionDTO hostConnection)
		{
			using (new Tracer())
			{

				IConnectionBE connection = ConnectionFactory.CreateConnectionEntity(hostConnection);

				foreach (IPAddress ip in connection.HostEntry.AddressList)
				{
					Logger.Get().WriteDebug("Checking to see if IP address {0} is assigned to COS", ip);
					// Compares each resolved address with every listed one, so an empty list
					// always yields false.
					foreach (IPAddress address in hostIPs)
					{
						if (address.Equals(ip))
						{
							Logger.Get().WriteDebug("Yep, we're still running on this same host");
							return true;
						}
					}
				}
				Logger.Get().WriteDebug("VMotion occurred since last task completed!");
				return false;
			}
		}
	}
}
