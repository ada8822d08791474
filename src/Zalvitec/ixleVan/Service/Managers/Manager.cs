/*
 * Base class for the remotable managers. It holds one service, and Start and Stop toggle between
 * Stopped and Started, publishing or withdrawing this object over .NET Remoting and initializing
 * or resetting the service.
 */
using System;
using System.Runtime.Remoting;
using Zalvitec.Common;
using Zalvitec.Interfaces;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;


namespace Zalvitec.ixleVan.Service.Managers
{
	internal class Manager<ServiceInterface, ProviderInterface> : 
		MarshalByRefObject, IManager
		where ServiceInterface : class, IService
	{
		private ServiceInterface _service;
		private ManagerStatusTypes _status;

		#region Constructors

		protected Manager()
		{
			Status = ManagerStatusTypes.Stopped;
		}

		protected Manager(ServiceInterface service)
			: this()
		{
			Service = service;
		}

		#endregion Constructors

		#region IManager Methods

		public virtual void Start()
		{
			// Start does nothing unless the status is Stopped, so repeat calls neither marshal
			// twice nor re-run Initialize.
			if( Status != ManagerStatusTypes.Stopped )
			{
				return;
			}

			// bind the remoting interface
			string URI = URICreator.GetURI( typeof (ProviderInterface) );
			RemotingServices.Marshal( this, URI );

			// Status moves to Started only after marshaling and Initialize both return, so if
			// either throws, the manager still reads as Stopped.
			if( Service != null )
			{
				Service.Initialize();
			}

			Status = ManagerStatusTypes.Started;
		}


		public virtual void Stop()
		{
			if( Status != ManagerStatusTypes.Started )
			{
				return;
			}

			// unbind the remote interface
			RemotingServices.Disconnect( this );

			if( Service != null )
			{
				Service.Reset();
			}

			Status = ManagerStatusTypes.Stopped;
		}

		#endregion IManager Methods

		#region Properties

		protected ServiceInterface Service
		{
			get { return _service; }
			private set { _service = value; }
		}


		public ManagerStatusTypes Status
		{
			get { return _status; }
			private set { _status = value; }
		}

		#endregion Properties


		/// <summary>
		/// A null lease makes the remoted object live until it is disconnected, instead of expiring
		/// after the default idle time.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}



	}
}
