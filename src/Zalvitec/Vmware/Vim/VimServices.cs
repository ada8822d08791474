/*
 * Wraps the VimService and ServiceContent objects of each API version (2.0, 2.5, 4.0 and 5.0) in
 * small classes that report their version string from VimVersion. Each wrapper stores the object
 * passed to its constructor and exposes it through a property. Each also converts back to the raw
 * type implicitly, so a wrapper can be passed wherever the versioned type is expected. The
 * ServiceContent wrappers also read and write sessionManager straight through to the wrapped
 * object.
 */
using v20 = Zalvitec.Vmware.Vim20;
using v25 = Zalvitec.Vmware.Vim25;
using v40 = Zalvitec.Vmware.Vim40;
using v50 = Zalvitec.Vmware.Vim50;

namespace Zalvitec.Vmware.Vim
{
    /// <summary>
    /// Holds a 2.0 service. The constructor stores the reference as given and does not check for
    /// null.
    /// </summary>
    public class VimService20 : IVimService, IVimVersion
    {
        private v20.VimService _service = null;

        public VimService20(v20.VimService service)
        {
            _service = service;
        }

        #region IVimVersion Members

        /// <summary>
        /// Returns the fixed 2.0 version string, whatever the wrapped service is.
        /// </summary>
        public string Version
        {
            get { return VimVersion.Version2; }
        }

        #endregion

        public v20.VimService Service
        {
            get { return _service; }
        }

        /// <summary>
        /// Unwraps to the stored service. Applying it to a null wrapper throws a
        /// NullReferenceException, because the field is read.
        /// </summary>
        public static implicit operator v20.VimService(VimService20 service20)
        {
            return service20._service;
        }
    }

    /// <summary>
    /// Wraps a 2.0 ServiceContent. The same pattern repeats for 2.5, 4.0 and 5.0 below, with only
    /// the version and types changed.
    /// </summary>
    public class ServiceContent20 : IVimServiceContent, IVimVersion
    {
        private v20.ServiceContent _serviceContent = null;

        public ServiceContent20(v20.ServiceContent serviceContent)
        {
            _serviceContent = serviceContent;
        }

        #region IVimVersion Members

        public string Version
        {
            get { return VimVersion.Version2; }
        }

        #endregion

        public v20.ServiceContent Content
        {
            get { return _serviceContent; }
        }

        /// <summary>
        /// Reads and writes sessionManager on the wrapped content directly, so a change made here
        /// is visible through Content and through the implicit conversion. A null wrapped content
        /// makes both accessors throw.
        /// </summary>
        public v20.ManagedObjectReference sessionManager
        {
            get { return _serviceContent.sessionManager; }
            set { _serviceContent.sessionManager = value; }
        }

        public static implicit operator v20.ServiceContent(ServiceContent20 serviceContent20)
        {
            return serviceContent20._serviceContent;
        }
    }

    /// <summary>
    /// Same shape as the 2.0 service wrapper, reporting version 2.5.
    /// </summary>
    public class VimService25 : IVimService, IVimVersion
    {
        private v25.VimService _service = null;

        public VimService25(v25.VimService service)
        {
            _service = service;
        }

        #region IVimVersion Members

        public string Version
        {
            get { return VimVersion.Version25; }
        }

        #endregion

        public v25.VimService Service
        {
            get { return _service; }
        }

        public static implicit operator v25.VimService(VimService25 service25)
        {
            return service25._service;
        }
    }

    public class ServiceContent25 : IVimServiceContent, IVimVersion
    {
        private v25.ServiceContent _serviceContent = null;

        public ServiceContent25(v25.ServiceContent serviceContent)
        {
            _serviceContent = serviceContent;
        }

        #region IVimVersion Members

        public string Version
        {
            get { return VimVersion.Version25; }
        }

        #endregion

        public v25.ServiceContent Content
        {
            get { return _serviceContent; }
        }

        /// <summary>
        /// Passes through to the 2.5 content's sessionManager, as in the 2.0 wrapper.
        /// </summary>
        public v25.ManagedObjectReference sessionManager
        {
            get { return _serviceContent.sessionManager; }
            set { _serviceContent.sessionManager = value; }
        }

        public static implicit operator v25.ServiceContent(ServiceContent25 serviceContent25)
        {
            return serviceContent25._serviceContent;
        }
    }


    /// <summary>
    /// The 4.0 service wrapper; its Version is VimVersion.Version40.
    /// </summary>
    public class VimService40 : IVimService, IVimVersion
    {
        private v40.VimService _service = null;

        public VimService40(v40.VimService service)
        {
            _service = service;
        }

        #region IVimVersion Members

        public string Version
        {
            get { return VimVersion.Version40; }
        }

        #endregion

        public v40.VimService Service
        {
            get { return _service; }
        }

        public static implicit operator v40.VimService(VimService40 service40)
        {
            return service40._service;
        }
    }

    public class ServiceContent40 : IVimServiceContent, IVimVersion
    {
        private v40.ServiceContent _serviceContent = null;

        public ServiceContent40(v40.ServiceContent serviceContent)
        {
            _serviceContent = serviceContent;
        }

        #region IVimVersion Members

        public string Version
        {
            get { return VimVersion.Version40; }
        }

        #endregion

        public v40.ServiceContent Content
        {
            get { return _serviceContent; }
        }

        public v40.ManagedObjectReference sessionManager
        {
            get { return _serviceContent.sessionManager; }
            set { _serviceContent.sessionManager = value; }
        }

        public static implicit operator v40.ServiceContent(ServiceContent40 serviceContent40)
        {
            return serviceContent40._serviceContent;
        }
    }

    /// <summary>
    /// The 5.0 service wrapper, following the same pattern.
    /// </summary>
    public class VimService50 : IVimService, IVimVersion
    {
        private v50.VimService _service = null;

        public VimService50(v50.VimService service)
        {
            _service = service;
        }

        #region IVimVersion Members

        public string Version
        {
            get { return VimVersion.Version50; }
        }

        #endregion

        public v50.VimService Service
        {
            get { return _service; }
        }

        public static implicit operator v50.VimService(VimService50 service50)
        {
            return service50._service;
        }
    }

    public class ServiceContent50 : IVimServiceContent, IVimVersion
    {
        private v50.ServiceContent _serviceContent = null;

        public ServiceContent50(v50.ServiceContent serviceContent)
        {
            _serviceContent = serviceContent;
        }

        #region IVimVersion Members

        public string Version
        {
            get { return VimVersion.Version50; }
        }

        #endregion

        public v50.ServiceContent Content
        {
            get { return _serviceContent; }
        }

        /// <summary>
        /// Session manager pass-through for 5.0 content. A null wrapped content throws on get or
        /// set.
        /// </summary>
        public v50.ManagedObjectReference sessionManager
        {
            get { return _serviceContent.sessionManager; }
            set { _serviceContent.sessionManager = value; }
        }

        /// <summary>
        /// Returns the stored 5.0 content, or null if the wrapper was constructed with null.
        /// </summary>
        public static implicit operator v50.ServiceContent(ServiceContent50 serviceContent50)
        {
            return serviceContent50._serviceContent;
        }
    }

}
