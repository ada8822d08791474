/*
 * Converts task status values between the facade's TaskStatusTypes and the API's TaskStatusType by
 * member name rather than numeric value, so a name the target enum lacks makes Enum.Parse throw
 * ArgumentException.
 */
using System;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace ixleVan.API.Services.Common.Enumerations.Converters
{
    static internal class TaskStatusTypeConverter
    {
        static public TaskStatusType ToVapiEnum(this TaskStatusTypes dtoStatus)
        {
            return (TaskStatusType)Enum.Parse(typeof(TaskStatusType), dtoStatus.ToString());
        }

        static public TaskStatusTypes ToDtoEnum(this TaskStatusType vapiEnum)
        {
            return (TaskStatusTypes)Enum.Parse(typeof(TaskStatusTypes), vapiEnum.ToString());
        }
    }
}
