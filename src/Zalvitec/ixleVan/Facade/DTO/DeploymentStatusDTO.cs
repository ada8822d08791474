/*
 * Serializable snapshot of a deployment: the last update time, status and task text, an error
 * message and an integer progress. All are plain settable properties.
 */
using System;
using System.Windows.Forms;

using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class DeploymentStatusDTO : DTOBase
    {
        public DateTime LastUpdate { get; set; }
        public string Status { get; set; }
        public string Task { get; set; }
        public string ErrorMessage { get; set; }
        public int Progress { get; set; }
    }
}
