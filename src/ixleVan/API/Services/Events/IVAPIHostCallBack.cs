namespace ixleVan.API.Services.Events
{
    using System;
    using System.ServiceModel;
    using Common;
    using JobService;
    using Common.Enumerations;

    /// <summary>
    /// Defines callback methods that the API host will respond to
    /// </summary>
    public interface IVAPIHostCallBack
    {
        /// <summary>
        /// Gets the unique client identifier reference
        /// </summary>
        /// <returns>Guid ID</returns>
        [OperationContract()]
        System.Guid ClientIdentifier();


        /// <summary>
        /// Event notification that repository changes have occurred
        /// </summary>
        /// <param name="e">service event notification <see cref="RepositoryEventArgs"/></param>
        [OperationContract(IsOneWay = true)]
        void OnRepositoryChanged(RepositoryEventArgs e);

        /// <summary>
        /// Event notification that savePointVM changes have occurred
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnSavePointVMChanged(SavePointVM e);


        /// <summary>
        /// Event notification that a connection was added
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnConnectionAdded(ixleVan.API.Types.Common.Connection e);


        /// <summary>
        /// Event notification that a connection was removed
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnConnectionRemoved(ixleVan.API.Types.Common.Connection e);


        /// <summary>
        /// Event notification that a connection was changed
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnConnectionChanged(ixleVan.API.Types.Common.Connection e);


        /// <summary>
        /// Event notification that the service has no connections
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnNoConnections();

        #region inventory service callbacks

        /// <summary>
        /// Event notification that a node was added
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnInventoryNodeAdded(ixleVan.API.Types.Inventory.Entity e);


        /// <summary>
        /// Event notification that a node was removed
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnInventoryNodeRemoved(ixleVan.API.Types.Inventory.Entity e);


        /// <summary>
        /// Event notification that a node was changed
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnInventoryNodeChanged(ixleVan.API.Types.Inventory.Entity e);


        /// <summary>
        /// Event notification that a node was moved
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnInventoryNodeMoved(ixleVan.API.Types.Inventory.Entity e);


        /// <summary>
        /// Event notification that the inventory is reloaded
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnInventoryRefreshBegin();


        /// <summary>
        /// Event notification that an root connection is being loaded
        /// </summary>
        /// <param name="ConnectionName">the connection name</param>
        [OperationContract(IsOneWay = true)]
        void OnInventoryRootBeginLoad(string ConnectionName);


        /// <summary>
        /// Event notificaiton that the inventory failed to laod
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnInventoryRootLoadFailure(InventoryLoadFailureEventArgs e);


        /// <summary>
        /// Event notification that the host load is complete
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnHostLoadCompleted();


        /// <summary>
        /// Event notification that a backup group was added
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnBackupGroupAdded(ixleVan.API.Types.Inventory.Entity e);


        /// <summary>
        /// Event notification that a backup group was removed
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnBackupGroupRemoved(ixleVan.API.Types.Inventory.Entity e);


        /// <summary>
        /// Event notification that a backup group was changed
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnBackupGroupChanged(ixleVan.API.Types.Inventory.Entity e);

        #endregion //inventory service callbacks

        #region storage service callbacks

        /// <summary>
        /// Event notification that a save point was added
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnSavePointAdded(ixleVan.API.Types.Storage.SavePoint e);


        /// <summary>
        /// Event notification that a save point was removed
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnSavePointRemoved(ixleVan.API.Types.Storage.SavePoint e);


        /// <summary>
        /// Event notification that a save point was changed
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnSavePointChanged(ixleVan.API.Types.Storage.SavePoint e);


        /// <summary>
        /// Event notification that an savepoint add failure occurred
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnSavePointAddedFailure(SavePointExceptionEventArgs e);


        /// <summary>
        /// Event notification that an savepoint remove failure occurred
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnSavePointRemovedFailure(SavePointExceptionEventArgs e);


        /// <summary>
        /// Event notification that an savepoint change failure occurred
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnSavePointChangedFailure(SavePointExceptionEventArgs e);

        #endregion //storage service callbacks

        #region job service callbacks

        /// <summary>
        /// Event notification that a job state was changed
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnJobChanged(JobEventArgs e);


        /// <summary>
        /// Event notification that a job template state was changed
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnJobTemplateChanged(JobTemplateEventArgs e);


        /// <summary>
        /// Event notification that a job task state was changed
        /// </summary>
        /// <param name="e">service event notification</param>
        [OperationContract(IsOneWay = true)]
        void OnJobTaskChanged(ixleVan.API.Services.JobService.Task e);

        #endregion //job service callbacks

    }
}
