using System;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    /// <summary>
    /// A virtual machine that job tasks ran on (report filters).
    /// </summary>
    [Serializable]
    public class TaskVMDTO : DTOBase
    {
        public string VMUuid { get; set; }

        public string VMName { get; set; }

        public string SourceAddress { get; set; }

        public string TargetAddress { get; set; }

        public int Total { get; set; }

        public int InvType { get; set; }
    }
}
