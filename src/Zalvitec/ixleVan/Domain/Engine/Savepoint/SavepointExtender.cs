/*
 * Saves a savepoint DTO by wrapping it in an entity from the factory, logging it, saving, and
 * copying the entity's assigned ID back into the DTO.
 */
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;

namespace Zalvitec.ixleVan.Domain.Engine.Savepoint
{
	internal static class SavepointExtender
	{
		public static void SaveToDb(this SavePointDTO savePoint, ISavePointFactory savepointFactory)
		{
			using (ISavePointBE savepointToSaveToDb = savepointFactory.CreateSavePoint(savePoint))
			{
				Logger.Get().WriteObject("Savepoint to be saved.", savepointToSaveToDb, true);
				savepointToSaveToDb.Save();

				savePoint.ID = savepointToSaveToDb.ID;
			}
		}
	}
}
