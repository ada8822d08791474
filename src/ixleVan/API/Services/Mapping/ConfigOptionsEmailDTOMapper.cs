/*
 * Converts the email settings (SMTP server, port, sender address, notification limit) between
 * ConfigOptionsEmail and its DTO. FromDTO goes through the base mapper, which tags the result as
 * Email; ToDTO builds a fresh DTO.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.Common;

namespace ixleVan.API.Services.Mapping
{
    public class ConfigOptionsEmailDTOMapper : ConfigOptionsBaseDTOMapper
    {
        public override T ToDTO<T>(object descriptor)
        {
            ConfigOptionsEmail desc = descriptor as ConfigOptionsEmail;

            if (desc == null)
                throw new ArgumentException("Can only convert from ConfigOptionsEmail.");

            // Only the four email fields are set, so anything else on the DTO keeps its default.
            ConfigOptionsEmailDTO dto = new ConfigOptionsEmailDTO();
            dto.SMTPServer = desc.SMTPServer;
            dto.Port = desc.Port;
            dto.FromEmail = desc.FromEmail;
            dto.LimitEmailNotifications = desc.LimitEmailNotifications;

            return (dto as T);
        }

        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            ConfigOptionsEmailDTO foreignDTO = dto as ConfigOptionsEmailDTO;
            // A DTO of another configuration kind gets through the base call and is rejected by
            // the check that follows.
            ConfigOptionsEmail desc = base.FromDTO<ConfigOptionsEmail>(dto, thin);

            if (foreignDTO == null)
                throw new ArgumentException("Can only convert from ConfigOptionsEmailDTO.");
            if (desc == null)
                throw new InvalidOperationException("Unable to create an instance of type ConfigOptionsEmail.");

            desc.SMTPServer = foreignDTO.SMTPServer;
            desc.Port = foreignDTO.Port;
            desc.FromEmail = foreignDTO.FromEmail;
            desc.LimitEmailNotifications = foreignDTO.LimitEmailNotifications;

            return (desc as T);
        }
    }
}
