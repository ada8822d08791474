/*
 * Contract for attaching client callbacks by Guid, with a bool result, and detaching them, plus
 * current service settings and a support log toggled by SetupSupportLogging.
 */
using System;
using Zalvitec.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Licensing;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.BugReport;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
	public interface IClientRegistration : IService
	{
		bool RegisterClient(Guid clientID, IClientCallback callBack);
		void UnregisterClient(Guid clientID);
		ServiceSettingsDTO CurrentServiceSettings();
		void SetupSupportLogging(bool enable);
		string GetSupportLog();
	}
}
