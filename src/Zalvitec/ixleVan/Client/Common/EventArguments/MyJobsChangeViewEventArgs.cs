/*
 * Event data that says which jobs view to show: an activity type plus one search subject, chosen
 * by constructor overload. Each overload except the first sets exactly one subject field
 * (repository, virtual machine, host, physical machine, virtual center, backup group, backup group
 * member or job template) and leaves the others null. A handler can therefore tell which subject
 * was given by which property is non-null. JobViewSearchObj is the only settable property and is
 * separate from the constructors.
 */
using System;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.Common.EventArguments
{
    public class MyJobsChangeViewEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly, so the activity type set by the constructor cannot change.
        /// </summary>
        private readonly ActivityTypes activityType;
        /// <summary>
        /// No constructor sets this; callers fill it through the setter.
        /// </summary>
        private JobSearchTemplateDTO _jobViewSearchObj;
        private RepositoryDTO repo;
        private VirtualMachineNodeDTO vmNode;
        private HostSystemNodeDTO hostNode;
        private PhysicalMachineInventoryNodeDTO physicalHostNode;
        private VirtualCenterRootNodeDTO vcNode;
        private BackupGroupDTO bgNode;
        private BackupGroupMemberDTO bgmNode;
        private JobTemplateDTO _jobTemplateDto;

        public JobSearchTemplateDTO JobViewSearchObj
        {
            get { return _jobViewSearchObj; }
            set { _jobViewSearchObj = value; }
        }

        public ActivityTypes ActivityTypes
        {
            get { return activityType; }
        }

        public RepositoryDTO RepositoryDTOSearch
        {
            get { return repo; }
        }

        public VirtualMachineNodeDTO SearchVM
        {
            get { return vmNode; }
        }

        public HostSystemNodeDTO SearchHost
        {
            get { return hostNode; }
        }

        public PhysicalMachineInventoryNodeDTO SearchPhysicalHost
        {
            get { return physicalHostNode; }
        }

        public VirtualCenterRootNodeDTO SearchVC
        {
            get { return vcNode; }
        }

        public BackupGroupDTO SearchBG
        {
            get { return bgNode; }
        }

        public BackupGroupMemberDTO SearchBGM
        {
            get { return bgmNode; }
        }

        public JobTemplateDTO JobTemplateDto
        {
            get { return _jobTemplateDto; }
        }

        /// <summary>
        /// Only the activity type is set, so every search subject stays null.
        /// </summary>
        public MyJobsChangeViewEventArgs(ActivityTypes activityTypes)
        {
            activityType = activityTypes;
        }

        /// <summary>
        /// Passing a null repository makes this look the same as the activity-only constructor,
        /// because every subject is then null.
        /// </summary>
        public MyJobsChangeViewEventArgs(ActivityTypes activityTypes, RepositoryDTO repository)
        {
            repo = repository;
            activityType = activityTypes;
        }

        public MyJobsChangeViewEventArgs(ActivityTypes activityTypes, VirtualMachineNodeDTO virtualMachineNode)
        {
            vmNode = virtualMachineNode;
            activityType = activityTypes;
        }

        public MyJobsChangeViewEventArgs(ActivityTypes activityTypes, HostSystemNodeDTO hostSystemNode)
        {
            hostNode = hostSystemNode;
            activityType = activityTypes;
        }

        /// <summary>
        /// Fills SearchPhysicalHost, not SearchHost, even though the parameter is named
        /// hostSystemNode.
        /// </summary>
        public MyJobsChangeViewEventArgs(ActivityTypes activityTypes, PhysicalMachineInventoryNodeDTO hostSystemNode)
        {
            physicalHostNode = hostSystemNode;
            activityType = activityTypes;
        }

        public MyJobsChangeViewEventArgs(ActivityTypes activityTypes, VirtualCenterRootNodeDTO virtualCenterNode)
        {
            vcNode = virtualCenterNode;
            activityType = activityTypes;
        }

        public MyJobsChangeViewEventArgs(ActivityTypes activityTypes, BackupGroupDTO backupgroupNode)
        {
            bgNode = backupgroupNode;
            activityType = activityTypes;
        }

        public MyJobsChangeViewEventArgs(ActivityTypes activityTypes, BackupGroupMemberDTO backupgroupmemberNode)
        {
            bgmNode = backupgroupmemberNode;
            activityType = activityTypes;
        }

        /// <summary>
        /// Fills only JobTemplateDto, so a handler that checks just the Search properties finds
        /// them all null.
        /// </summary>
        public MyJobsChangeViewEventArgs(ActivityTypes activityTypes, JobTemplateDTO jobTemplateDto)
        {
            _jobTemplateDto = jobTemplateDto;
            activityType = activityTypes;
        }
        
    }    
}
