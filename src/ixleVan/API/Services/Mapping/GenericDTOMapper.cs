/*
 * Base for descriptor/DTO mappers: subclasses implement FromDTO and may override ToDTO, and
 * GetReturnObject creates the empty target of type T for them to fill. Unless overridden, ToDTO
 * throws NotSupportedException naming the concrete mapper.
 */
using System;
using Gurock.SmartInspect;
using Zalvitec.Common.DTO;

namespace ixleVan.API.Services.Mapping {
    public abstract class DescriptorDTOMapper : IDescriptorDTOMapper {
        public virtual T ToDTO<T>(object descriptor) where T : DTOBase { throw new NotSupportedException(GetType().Name + " maps from DTOs only."); }
        public abstract T FromDTO<T>(DTOBase dto, bool thin) where T : class;

        protected virtual T GetReturnObject<T>() where T : class {
            Type returnType = typeof (T);

            SiAuto.Main.LogMessage("Type is " + returnType.ToString());

            return Activator.CreateInstance(returnType) as T;
        }
    }
}
