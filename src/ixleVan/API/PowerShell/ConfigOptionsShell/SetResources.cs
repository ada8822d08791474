/*
 * Updates the host's task limits, the task timeout and the minimum free space on hosts. Every
 * numeric parameter is optional and uses 0 to mean "not given". Timeout and MinimumSpaceHost are
 * range-checked and sent at once through their own calls. The six task-count limits are then
 * checked, any not given are filled from the current Resources options read from the host, and all
 * six go out together in one SetResources call. A range failure throws ArgumentException, which is
 * logged and reported as a non-terminating error.
 */
using System;
using System.Management.Automation;
using Zalvitec.ixleVan.Facade.Enumerations;
using ixleVan.API.PowerShell.vAPIService;
using ConfigOptionsTypes = Zalvitec.ixleVan.Facade.Enumerations.ConfigOptionsTypes;

namespace ixleVan.API.PowerShell.ConfigOptionsShell
{
    [Cmdlet("Set", "Resources", SupportsShouldProcess = true)]
    public class SetResources : Cmdlet
    {
        /// <summary>
        /// As with every parameter here, an omitted value is 0 and means "keep the current value",
        /// so 0 itself can never be set.
        /// </summary>
        [Parameter(Position = 0, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Maximum number of tasks running on ixleVan (>=1)")]
        public int NumberTasksIxleVan { get; set; }

        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Maximum number of tasks running off a LUN (1-5)")]
        public int NumberTasksLUN { get; set; }

        [Parameter(Position = 2, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Maximum number of tasks running on a host (1-4)")]
        public int NumberTasksHost { get; set; }

        [Parameter(Position = 3, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Maximum number of tasks running per Repository (>=1)")]
        public int NumberTasksRepository { get; set; }

        [Parameter(Position = 4, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Maximum number of tasks running locally (1-20)")]
        public int NumberTasksLocal { get; set; }

        [Parameter(Position = 5, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Task Timeout in hours (1-999)")]
        public int Timeout { get; set; }

        [Parameter(Position = 6, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Minimum space needed on host (GBs)")]
        public int MinimumSpaceHost { get; set; }

        [Parameter(Position = 7, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Maximum number of tasks running on a VA (1-8)")]
        public int NumberTasksVA { get; set; }
     
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetResources::ProcessRecord");
                IVAPIHost proxy = VAPIHostClientFactory.Create();
                // Checked before any value is sent, so -WhatIf or a declined prompt changes
                // nothing; the proxy was already created and is still released in finally.
                if (!ShouldProcess("Resources"))
                {
                    return;
                }
                PSLogger.Instance.Logger.WriteDebug("Issuing GetResources Call.");

                //Update Timeout and Space online
                if (Timeout != 0)
                {
                    // Example: Timeout 24 is sent, while 1000 or -3 throws here. This call runs
                    // before the task counts are checked, so an accepted timeout is already
                    // applied even if a later count is rejected.
                    if (Timeout >= 1 && Timeout <= 999)
                    {
                        proxy.SetTaskTimeout(Timeout);
                    }
                    else
                    {
                        throw new System.ArgumentException("Task Timout needs to be in the range 1-999 hours");
                    }
                }

                if (MinimumSpaceHost != 0)
                {
                    // Any value of at least 2 is sent: 2 passes, while 1 or a negative value
                    // throws.
                    if (MinimumSpaceHost >= 2)
                    {
                        proxy.SetSpaceonHost(MinimumSpaceHost);
                    }
                    else
                    {
                        throw new System.ArgumentException("Minimum Space needed on Hosts needs to be > 2 GB");
                    }
                }

                // The current values are read once and used only to fill counts that were not
                // given; if the Resources request returns another type, the cast throws and the
                // error is reported like a range failure.
                ConfigOptionsResources resources = (ConfigOptionsResources)proxy.GetConfigOptions(ConfigOptionsTypes.Resources);

                if (NumberTasksIxleVan != 0)
                {
                    // Only a lower bound applies, so a negative value lands in this nonzero branch
                    // and is rejected by the < 1 test.
                    if (NumberTasksIxleVan< 1)
                    {
                        throw new System.ArgumentException("Number of tasks running on ixleVan needs to be >= 1");
                    }
                }
                else
                {
                    // Writing back into the bound property lets the single SetResources call below
                    // take every value from the same six properties.
                    NumberTasksIxleVan = resources.NumberTasksIxleVan;
                }

                if (NumberTasksLUN != 0)
                {
                    // Example: 3 passes, 6 throws, and 0 is replaced by the host's current LUN
                    // limit.
                    if (NumberTasksLUN< 1 || NumberTasksLUN > 5)
                    {
                        throw new System.ArgumentException("Number of tasks running off a LUN needs to be in the range 1 to 5");
                    }
                }
                else
                {
                    NumberTasksLUN= resources.NumberTasksLUN;
                }

                if (NumberTasksHost != 0)
                {
                    // Accepts 1 to 4 tasks per host.
                    if (NumberTasksHost < 1 || NumberTasksHost > 4)
                    {
                        throw new System.ArgumentException("Number of tasks running on a host needs to be in the range 1 to 4");
                    }
                }
                else
                {
                    NumberTasksHost = resources.NumberTasksHost;
                }

                if (NumberTasksRepository != 0)
                {
                    // Only a lower bound applies per repository; any value of 1 or more is sent.
                    if (NumberTasksRepository< 1)
                    {
                        throw new System.ArgumentException("Number of tasks running per repository needs to be >= 1");
                    }
                }
                else
                {
                    NumberTasksRepository = resources.NumberTasksRepository;
                }

                if (NumberTasksLocal != 0)
                {
                    // Accepts 1 to 20 local tasks.
                    if (NumberTasksLocal< 1 || NumberTasksLocal > 20)
                    {
                        throw new System.ArgumentException("Number of tasks running locally needs to be in the range 1 to 20");
                    }
                }
                else
                {
                    NumberTasksLocal = resources.NumberTasksLocal;
                }

                if (NumberTasksVA != 0)
                {
                    // Accepts 1 to 8 tasks per VA.
                    if (NumberTasksVA < 1 || NumberTasksVA > 8)
                    {
                        throw new System.ArgumentException("Maximum number of tasks running on a VA (1-8)");
                    }
                }
                else
                {
                    NumberTasksVA = resources.NumberTasksVA;
                }

                // Reached only after all six counts pass, so a rejected count means SetResources
                // is never called, though any Timeout or MinimumSpaceHost change above has already
                // been sent.
                proxy.SetResources(NumberTasksIxleVan, NumberTasksLUN, NumberTasksHost, 
                    NumberTasksRepository, NumberTasksLocal, NumberTasksVA);


            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.NotSpecified, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetResources::ProcessRecord");
            }
        }
    }
}
