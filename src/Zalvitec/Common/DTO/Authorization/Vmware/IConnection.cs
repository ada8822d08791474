/*
 * Contract for anything able to create a ConnectionDTO instance.
 */
namespace Zalvitec.Common.DTO.Authorization.Vmware
{
    public interface IConnection
    {
        ConnectionDTO CreateInstance();
    }
}
