using System;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace ixleVan.API.Services.Common.Enumerations.Converters
{
    static internal class TaskStateTypeConverter
    {
        static public TaskStateType ToVapiEnum(this TaskStateTypes dtoState)
        {
            // by value where the API names it: the service's enum gives its values several names
            if (Enum.IsDefined(typeof(TaskStateType), (int)dtoState))
                return (TaskStateType)(int)dtoState;
            return (TaskStateType)Enum.Parse(typeof(TaskStateType), dtoState.ToString());
        }

        static public TaskStateTypes ToDtoEnum(this TaskStateType vapiEnum)
        {
            return (TaskStateTypes)Enum.Parse(typeof(TaskStateTypes), vapiEnum.ToString());
        }
    }
}
