/*
 * Carries one service-wide flag that turns support logging on or off.
 */
using System;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.DTO
{
	[Serializable()]
	public class ServiceSettingsDTO : DTOBase
	{
		public bool SuppportLoggingEnabled { get; set; }
	}
}
