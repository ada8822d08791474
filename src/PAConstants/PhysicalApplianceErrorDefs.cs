using System;

namespace PAConstants
{
    /// <summary>
    /// Physical Appliance Error Definitions: the error codes (errCode) the agent returns.
    /// </summary>
    public static class PhysicalApplianceErrorDefs
    {
        public enum ErrorCodeTypes
        {
            NO_ERR                      =0,
            CREATE_VSS_BACK_INIT_ERR    =1,
            CREATE_VSS_WRITERS_ONLY_ERR =2,
            CREATE_ZERO_VOL_CREATED_ERR =3,
        }
    }
}
