namespace Zalvitec.ixleVan.Facade.Interfaces
{
    /// <summary>
    /// The devices of one virtual machine configuration: the VIM version they belong to and the specs of a new machine built from them.
    /// </summary>
    public interface IVirtualMachineDeviceManager
    {
        IVirtualMachineConfig VirtualMachineConfig { get; }

        string VimVersion { get; }

        object RetrieveNewVirtualMachineSpecs();
    }
}
