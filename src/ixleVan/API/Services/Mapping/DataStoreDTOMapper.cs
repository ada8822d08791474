using System;
using ixleVan.API.Types.Common;

namespace ixleVan.API.Services.Mapping
{
	public class DataStoreDTOMapper : DescriptorDTOMapper
	{
		/// <summary>
		/// Maps an DataStoreDTO into a DataStore object.
		/// </summary>
		/// <typeparam name="T">Type must be <see cref="Datastore"/>.</typeparam>
		/// <param name="dto">A reference to a <see cref="DataStoreDTO"/> object.</param>
		/// <returns>Returns a reference to a <see cref="DataStore"/> object.</returns>
		public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
		{
			if (dto == null)
				return default(T);

			Datastore store = GetReturnObject<T>() as Datastore;

			Zalvitec.ixleVan.Facade.DTO.DatastoreDTO dtoStore = dto as Zalvitec.ixleVan.Facade.DTO.DatastoreDTO;
			if (store == null || dtoStore == null)
				throw new ArgumentException("Can only return Datastore from DatastoreDTO.");


			store.Capacity = dtoStore.CapacityInKB;
			store.FreeSpace = dtoStore.FreeSpaceInKB;
			store.IsNas = dtoStore.IsNas;
			store.IsVmfs = dtoStore.IsVmfs;
			store.Path = dtoStore.Path;
			store.URL = dtoStore.URL;
			store.UUID = dtoStore.UUID;

			store.Tag = dtoStore.Tag;
			store.VirtualizationObjectRefID = dtoStore.VirtualizationObjectRefID;
			store.ZalvitecID = dtoStore.ZalvitecID;
			store.Name = dtoStore.Name;

			return store as T;
		}

		/// <summary>
		/// Maps a Datastore object back into a DatastoreDTO.
		/// </summary>
		public override T ToDTO<T>(object descriptor)
		{
			if (descriptor == null)
				return default(T);

			Datastore store = descriptor as Datastore;
			if (store == null)
				throw new ArgumentException("Can only return DatastoreDTO from Datastore.");

			Zalvitec.ixleVan.Facade.DTO.DatastoreDTO dtoStore = new Zalvitec.ixleVan.Facade.DTO.DatastoreDTO();
			dtoStore.CapacityInKB = store.Capacity;
			dtoStore.FreeSpaceInKB = store.FreeSpace;
			dtoStore.IsNas = store.IsNas;
			dtoStore.IsVmfs = store.IsVmfs;
			dtoStore.Path = store.Path;
			dtoStore.URL = store.URL;

			dtoStore.Tag = store.Tag;
			dtoStore.VirtualizationObjectRefID = store.VirtualizationObjectRefID;
			dtoStore.ZalvitecID = store.ZalvitecID;
			dtoStore.Name = store.Name;

			return dtoStore as T;
		}
	}
}
