/*
 * Two DTO-to-object mappers for virtual appliance deployments. One turns a VADeploymentDTO into a
 * VirtualApplianceDeployment carrying only its ID; the other copies a DeploymentStatusDTO's update
 * time, error message, status, progress and task onto a VirtualApplianceDeploymentStatus. Both
 * inherit the base ToDTO, which throws.
 */
using System;
using ixleVan.API.Services.VirtualApplianceService;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;

namespace ixleVan.API.Services.Mapping {
    public class VirtualApplianceDeploymentDTOMapper : DescriptorDTOMapper {
        public override T FromDTO<T>(DTOBase dto, bool thin) {
            VADeploymentDTO deploymentDto = dto as VADeploymentDTO;
            // The target is created before the DTO is checked, so an instance of T is built even
            // when the DTO is then rejected.
            VirtualApplianceDeployment returnObject = GetReturnObject<T>() as VirtualApplianceDeployment;


            if (deploymentDto == null) {
                throw new ArgumentException("Can only convert from VirtualApplianceDeploymentDTO");
            }

            // Null here means T is neither VirtualApplianceDeployment nor a subclass; this is
            // reported as InvalidOperationException to tell it apart from a wrong DTO.
            if (returnObject == null) {
                throw new InvalidOperationException("Unable to create an instance of type VirtualApplianceDeployment.");
            }


            returnObject.DeploymentID = deploymentDto.ID;

            return returnObject as T;
        }
    }

    public class VirtualApplianceDeploymentStatusDtoMapper : DescriptorDTOMapper {
        public override T FromDTO<T>(DTOBase dto, bool thin) {
            DeploymentStatusDTO statusDTO = dto as DeploymentStatusDTO;
            VirtualApplianceDeploymentStatus returnObject = GetReturnObject<T>() as VirtualApplianceDeploymentStatus;


            if (statusDTO == null) {
                throw new ArgumentException("Can only convert from VirtualApplianceDeploymentDTOStatus");
            }

            if (returnObject == null) {
                throw new InvalidOperationException("Unable to create an instance of type VirtualApplianceDeploymentStatus.");
            }


            returnObject.LastUpdate = statusDTO.LastUpdate;
            returnObject.ErrorMessage = statusDTO.ErrorMessage;
            returnObject.Status = statusDTO.Status;
            returnObject.Progress = statusDTO.Progress;
            returnObject.Task = statusDTO.Task;

            return returnObject as T;
        }
    }
}
