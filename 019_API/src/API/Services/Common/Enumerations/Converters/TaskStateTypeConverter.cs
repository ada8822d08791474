using System;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace ixleVan.API.Services.Common.Enumerations.Converters
{
    static internal class TaskStateTypeConverter
    {
        static public TaskStateType ToVapiEnum(this TaskStateTypes dtoState)
        {
            return (TaskStateType)Enum.Parse(typeof(TaskStateType), dtoState.ToString());
        }

        static public TaskStateTypes ToDtoEnum(this TaskStateType vapiEnum)
        {
            return (TaskStateTypes)Enum.Parse(typeof(TaskStateTypes), vapiEnum.ToString());
        }
    }
}
