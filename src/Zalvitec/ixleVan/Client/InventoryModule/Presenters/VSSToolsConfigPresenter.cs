/*
 * Installs a shadow-copy helper into a guest virtual machine and registers it as a freeze script,
 * driving a configuration dialog. ConfigureVM runs in two phases keyed on the shared isConnected
 * flag. The first call connects to the server that manages the VM, logs into the guest with
 * credentials typed in the view, and lists the guest's drives. The next call copies the helper
 * executable and its runtime libraries into vzShadowDirectory and uploads a generated batch file
 * as freeze.bat. RemoveVSSTools and GetGuestDrives rely on the vm field set in the first phase,
 * and errors are shown in a message box rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows.Forms;

using System.Reflection;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.Validation;

using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.Service;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.InventoryModule.Presenters
{
  public class VSSToolsConfigPresenter : GenericPresenterBase<IVSSToolsConfigView>
  {
    public VSSToolsConfigPresenter([ServiceDependency] WorkItem workItem)
      : base(workItem)
    {
      isConnected = false;
    }

    private const string vzShadowDirectory = @"c:\program files\quest\vzShadow";

    private const string freezeDirectory = @"C:\Program Files\VMware\VMware Tools\backupscripts.d\";

    private VirtualMachineNodeDTO VMDTO
    {
      // Uses an `as` cast, so input arguments of another type surface as a NullReferenceException
      // here rather than an InvalidCastException.
      get { return (InputArgs as VSSToolsConfigWorkItemInputArgs).VM.NodeDTO as VirtualMachineNodeDTO; }
    }

    private bool isConnected;
    private VIX.VM vm;

    /// <summary>
    /// Initializes the View.
    /// </summary>
    public override void Initialize()
    {
      VirtualMachineNodeDTO nodeDTO = (VirtualMachineNodeDTO)(InputArgs as VSSToolsConfigWorkItemInputArgs).VM.NodeDTO;

      InitializeView(nodeDTO.Name);
    }

    internal void InitializeView(string vm)
    {
      View.SetVMName(vm);
    }

    private string freezeFile
    {
      get
      {
        return Path.Combine(freezeDirectory, "freeze.bat");
      }
    }

    public List<string> GetGuestDrives()
    {
      // Probes each of the 26 letters by checking whether its root directory exists in the guest,
      // and returns the letters without a trailing backslash. If only C and D exist, the result is
      // ["C:", "D:"]. Needs vm to be open, which only the first phase of ConfigureVM does.
      return
        (from letter in "ABCDEFGHIJKLMNOPQRSTUVWXYZ"
        select letter + @":").Where(driveSpec => vm.DirectoryExistsInGuest(driveSpec + @"\")).ToList();
    }

    public ValidationResults ValidateConnectionParameters(string host, string user, string userPassword, string rootPassword, int port)
    {
      ConnectionInfoValidator connectionInfoValidator = new ConnectionInfoValidator
                                                          {
                                                            DnsOrIP = host,
                                                            PortNumber = port,
                                                            RootPassword = rootPassword,
                                                            UserName = user,
                                                            UserPassword = userPassword
                                                          };
      return connectionInfoValidator.Validate(String.Empty);
    }

    internal void InvokeInvalidateControls(object sender, EventArgs e)
    {
    }

    internal void ValidateUserNameText(string userName)
    {
      // Only null or empty names are rejected, so a name of only spaces is shown as valid.
      if (string.IsNullOrEmpty(userName))
      {
        View.DisplayUserNameInvalid();
        return;
      }
      View.DisplayUserNameValid();
    } 

    internal void ConfigureVM()
    {
      // While not connected, the button connects and lists drives; once connected, the same button
      // installs the tools.
      if (!isConnected)
      {
        try
        {
          VIX.Enums.VIX_SERVICEPROVIDER hostType = VIX.Enums.VIX_SERVICEPROVIDER.VIX_SERVICEPROVIDER_VMWARE_VI_SERVER;
          string vcHost = string.Empty;
          string user = string.Empty;
          string password = string.Empty;

          InventoryNodeItem selectedItem = (InputArgs as VSSToolsConfigWorkItemInputArgs).VM;

          if (selectedItem.VcConnectionDTO != null)
          {
            // Valid for Virtual Center
            vcHost = "https://" + selectedItem.VcConnectionDTO.Host + "/sdk";
            user = selectedItem.VcConnectionDTO.Credentials[0].User;
            password = selectedItem.VcConnectionDTO.Credentials[0].Password;
          }
          else
          {
            // Valid for ESX Host
            vcHost = "https://" + selectedItem.HostConnectionDTO.Host + "/sdk";
            user = selectedItem.HostConnectionDTO.SshCredentials.User;
            password = selectedItem.HostConnectionDTO.SshCredentials.Password;
          }

          // The view is paused before the blocking connect and guest calls, and the finally block
          // resumes it whether or not they throw.
          View.Pause();
          VIX.Host host = VIX.VixCOMWrapper.Instance.Connect(hostType, vcHost, 0, user, password);

          //vmx path is diff for template vs vm, but obtained via VMPathName
          vm = host.OpenVMEx(((VirtualMachineNodeDTO)selectedItem.NodeDTO).VMPathName, null);

          //if the machine is off netwrok, this will eventually timeout
          vm.WaitForToolsInGuest(10);

          // The guest is logged into with the user and password from the view, not with the server
          // credentials above.
          vm.LoginInGuest(View.GetUserName(), View.GetUserPassword(), false);

          List<string>driveList = GetGuestDrives();

          // isConnected is set only when at least one drive is found, so with no drives the next
          // click connects again instead of installing.
          if (driveList.Count > 0)
          {
            View.SetVMDisks(driveList);
            isConnected = true;
            View.SetConfigButtonText(ixleVanCommonStrings.AmpConfigure);

            // An existing helper directory means a previous install, so the remove button is shown
            // straight away.
            if (vm.DirectoryExistsInGuest(vzShadowDirectory))
            {
              View.HideRemoveButton(false);
            }
          }
        }
        catch (Exception exception)
        {
          MessageBox.Show(exception.Message);
        }
        finally
        {
          View.Resume();
        }
      }
      else
      {
        //we're connected, copy files and create batch
        string tempFile = "";

        try
        {
          //create a fresh vzShadow directory
          if (vm.DirectoryExistsInGuest(vzShadowDirectory))
          {
            vm.DeleteDirectoryInGuest(vzShadowDirectory);
          }

          vm.CreateDirectoryInGuest(vzShadowDirectory);

          //first copy vss tools to the vm
          string binPath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "VSS");

          // Any guest ID containing "64" selects the x64 binaries. Both branches copy to the same
          // target names, so the batch file can use one fixed path.
          if (VMDTO.RuntimeGuestID.Contains("64"))
          {
            vm.CopyFileFromHostToGuest(Path.Combine(binPath, "vzshadow_x64.exe"), Path.Combine(vzShadowDirectory, "vzshadow.exe"));
          
            vm.CopyFileFromHostToGuest(Path.Combine(binPath, "msvcp100_x64.dll"), Path.Combine(vzShadowDirectory, "msvcp100.dll"));
          
            vm.CopyFileFromHostToGuest(Path.Combine(binPath, "msvcr100_x64.dll"), Path.Combine(vzShadowDirectory, "msvcr100.dll"));
          }
          else
          {
            vm.CopyFileFromHostToGuest(Path.Combine(binPath, "vzshadow_x86.exe"), Path.Combine(vzShadowDirectory, "vzshadow.exe"));
          
            vm.CopyFileFromHostToGuest(Path.Combine(binPath, "msvcp100_x86.dll"), Path.Combine(vzShadowDirectory, "msvcp100.dll"));
          
            vm.CopyFileFromHostToGuest(Path.Combine(binPath, "msvcr100_x86.dll"), Path.Combine(vzShadowDirectory, "msvcr100.dll"));
          }

          // GetTempFileName creates an empty file on the local machine. The finally block deletes
          // it after it has been copied to the guest.
          tempFile = Path.GetTempFileName();
          using(StreamWriter sw = new StreamWriter(tempFile))
          {
            // The script acts only when its first argument is "freeze"; any other argument jumps
            // straight to :EOF and does nothing.
            sw.WriteLine("echo off");
            //command can be freeze or thaw
            sw.WriteLine("if \"%1\" == \"freeze\" goto doFreeze");
            sw.WriteLine("goto EOF");
            sw.WriteLine(":doFreeze");
            // This hard-coded path must match vzShadowDirectory and the vzshadow.exe name used by
            // the copies above.
            sw.Write("\"c:\\program files\\quest\\vzShadow\\vzshadow.exe\" ");

            // The -notl switch is written only when application truncation is not chosen in the
            // view.
            if (!View.GetApplicationTruncation())
            {
              sw.Write(" -notl ");
            }
            //if we got this far, assume at least 1 drive has been selected
            foreach (string driveLetter in View.GetSelectedVMDisks())
            {
              // With C: and D: selected and truncation off, the command line ends as ` -notl C: D:
              // `.
              sw.Write(driveLetter + " ");
            }
            sw.WriteLine();
            sw.WriteLine(":EOF");
          }


          if (!vm.DirectoryExistsInGuest(freezeDirectory))
          {
            vm.CreateDirectoryInGuest(freezeDirectory);
          }

          // The generated file always overwrites freeze.bat in freezeDirectory, whose missing
          // directory is created just above.
          vm.CopyFileFromHostToGuest(tempFile, freezeFile);

          View.SetCancelButtonText(ixleVanCommonStrings.FinAmpish);
          View.HideRemoveButton(false);
        }
        catch (Exception exception)
        {
          MessageBox.Show(exception.Message);
        }
        finally
        {
          // tempFile stays empty if a failure happens before it is created. File.Exists is false
          // for an empty path, so nothing is deleted.
          if (File.Exists(tempFile))
          {
            File.Delete(tempFile);
          }
        }
      }
    }

    internal void RemoveVSSTools()
    {
      // Does nothing until the first phase of ConfigureVM has succeeded, because vm is only opened
      // there.
      if (isConnected)
      {
        try
        {
      
          // Each item is removed only if it is present, so running removal twice, or after a
          // partial install, does not fail on a missing item.
          if (vm.DirectoryExistsInGuest(vzShadowDirectory))
          {
            vm.DeleteDirectoryInGuest(vzShadowDirectory);
          }

          if (vm.FileExistsInGuest(freezeFile))
          {
            vm.DeleteFileInGuest(freezeFile);
          }

          View.HideRemoveButton(true);
          View.SetCancelButtonText(ixleVanCommonStrings.FinAmpish);

        }
        catch (Exception e)
        {
          MessageBox.Show(e.Message);
        }
      }
    }
  }
}
