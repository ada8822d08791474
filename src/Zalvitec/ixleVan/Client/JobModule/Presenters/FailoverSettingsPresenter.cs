/*
 * Fills a grid with transport failover types, lets the user check and reorder them, and turns the
 * grid back into ranked transport DTOs. Initialize chooses the source ranking: the active job
 * template's list when the view comes from the wizard, otherwise the configuration options
 * service. It passes that list to SetData, which rebuilds the friendly-name map and the default
 * item list, overlays the ranks, sorts the list, binds it and selects the first row.
 * _transportItems is the list the grid binds to, and it is shared with CheckedItems. GetData reads
 * the rows in their displayed order, so a checked row's rank is its row position. The save handler
 * persists that result only outside the wizard.
 */
#region Using directives
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Infragistics.Win.UltraWinGrid;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobModule.Interfaces;
using Zalvitec.ixleVan.Client.JobModule.UIItems;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Localization;
#endregion

namespace Zalvitec.ixleVan.Client.JobModule.Presenters
{
    public class FailoverSettingsPresenter : PresenterBase
    {
        #region Dependent services
        /// <summary>
        /// Injected service that supplies the failover list of the job template being edited when
        /// the view is opened from the wizard.
        /// </summary>
        [ServiceDependency] 
        public IActiveJobTemplateService ActiveJobTemplateService { get; set; }

        /// <summary>
        /// Injected service that supplies the full list of failover transports and, outside the
        /// wizard, the saved ranking. It also receives the updated ranking on save.
        /// </summary>
        [ServiceDependency]
        public IConfigurationOptionsProvider ConfigOptionsService { get; set; }

        [ServiceDependency]
        public IJobProvider JobService { get; set; }
        #endregion

        #region Private fields

        /// <summary>
        /// Set through View. Every grid method dereferences it without a check, so the view must be
        /// assigned before Initialize or SetData runs.
        /// </summary>
        private IFailoverSettingsView _view;
        /// <summary>
        /// Data source of the grid. It is cleared and refilled by each SetData call and reordered
        /// in place by RankGridItems.
        /// </summary>
        private readonly List<TransportListItem> _transportItems;
        /// <summary>
        /// Maps each TransportTypes numeric value to its readable description.
        /// LoadDefaultFailoverTypes indexes this map, so a transport id with no entry throws
        /// KeyNotFoundException, which SetData catches and logs.
        /// </summary>
        private readonly Dictionary<int, string> _enumFriendlyNamesAndValues;
        #endregion

        #region Public properties

        public IFailoverSettingsView View
        {
            set { _view = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Both collections are created once and reused: PrepareView clears them instead of
        /// replacing them.
        /// </summary>
        public FailoverSettingsPresenter()
        {
            _transportItems = new List<TransportListItem>();
            _enumFriendlyNamesAndValues = new Dictionary<int, string>();
        }

        #endregion

        #region View events delegation

        /// <summary>
        /// Populates data grid with transport types.
        /// If given list is not a null, than ranks and checked columns
        /// are marked. Otherwise, values set to default
        /// </summary>
        /// <param name="transportTypeDtos"></param>
        public void SetData(List<TransportTypeDTO> transportTypeDtos)
        {
            // The order of these steps matters. Names must exist before the defaults look them up,
            // the defaults must exist before ranks are marked, and ranks must be marked before
            // sorting. Any exception stops the chain and is only logged, which can leave the grid
            // unbound or stale.
            try
            {
                PrepareView();
                LoadEnumsToDictionary();
                LoadDefaultFailoverTypes();
                
                // A null list skips marking, so every item stays unchecked with no rank.
                MarkRankedItemsFromDb(transportTypeDtos);
                RankGridItems();
                BindDataGrid();
                SelectDataGridFirstRow();
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("FSP set data exception: {0}", new object[] { ex.Message });
                Logger.Get().WriteError(ex);
            }
        }

        private void PrepareView()
        {
            // Clearing both collections lets SetData run repeatedly without duplicating rows or
            // descriptions.
            TransportBehaviorCreator.Initialize();
            _transportItems.Clear();
            _enumFriendlyNamesAndValues.Clear();
        }

        private void LoadEnumsToDictionary()
        {
            var enumDatatype = typeof(Facade.Enumerations.TransportTypes);
            // The public static fields of an enum type are its named members, so each enum value
            // is visited once.
            var enumFields = enumDatatype.GetFields(BindingFlags.GetField | BindingFlags.Static | BindingFlags.Public);
            foreach (FieldInfo field in enumFields)
            {
                // Get the attribute(ReadableDescriptionAttribute) of the field
                var attribute = field.GetCustomAttributes(true).FirstOrDefault() as ReadableDescriptionAttribute;
                if (attribute != null)
                {
                    // Add the enum's numerical value and friendlyname
                    _enumFriendlyNamesAndValues[(int) (field.GetValue(null))] = attribute.Description;
                }
            }
        }

        private void LoadDefaultFailoverTypes()
        {
            // Every transport returned here becomes an unchecked, unranked item. Any Rank on these
            // DTOs is ignored, and ranking comes only from MarkRankedItemsFromDb.
            List<TransportTypeDTO> transportTypes = ConfigOptionsService.GetTransportFailover();
            foreach (TransportTypeDTO transport in transportTypes)
            {
                var transportListItem = new TransportListItem
                                            {
                                                Name = _enumFriendlyNamesAndValues[(int)transport.TransportTypeId], 
                                                Rank = null, 
                                                TransportTypeId = transport.TransportTypeId, 
                                                Checked = false
                                            };
                _transportItems.Add(transportListItem);
            }
        }

        /// <summary>
        /// Takes all default failover types and for the ones present in db gets rank value. 
        /// Marks checked columns for those that are present in the database
        /// </summary>
        /// <param name="listOfDbDtos"></param>
        private void MarkRankedItemsFromDb(IEnumerable<TransportTypeDTO> listOfDbDtos)
        {
            if (listOfDbDtos == null) return;
            foreach (TransportListItem uiItem in _transportItems)
            {
                TransportListItem item = uiItem;
                // FirstOrDefault over int? yields null both when no DTO matches and when the
                // matching DTO has a null Rank, so both cases leave the item unchecked. For
                // example, with db [{A, Rank 2}] and defaults [A, B], A becomes checked with rank
                // 2 and B stays unchecked with a null rank.
                int? rank = (from dbDto in listOfDbDtos
                             where dbDto.TransportTypeId == item.TransportTypeId
                             select dbDto.Rank).FirstOrDefault();
                uiItem.Checked = rank.HasValue;
                if (rank.HasValue) uiItem.Rank = rank.Value;
            }
        }

        /// <summary>
        /// Sort the items according to their rank value
        /// </summary>
        private void RankGridItems()
        {
            // Items with a null rank sort before ranked ones, and ranked items sort in ascending
            // order. For example, ranks [2, null, 0] become [null, 0, 2]. List.Sort is not stable,
            // so unranked items may change their relative order.
            _transportItems.Sort((item1, item2) =>
            {
                if (item1 == item2) return 0;
                if (item1.Rank == null)
                {
                    return item2.Rank == null ? 0 : -1;
                }
                return item2.Rank == null ? 1 : item1.Rank.Value.CompareTo(item2.Rank);
            });
        }

        private void BindDataGrid()
        {
            // The grid binds to the list itself, so its rows follow the list order at bind time.
            _view.DataGrid.DataSource = _transportItems;
            _view.DataGrid.DataBind();
        }

        private void SelectDataGridFirstRow()
        {
            // The break stops after the first row, so only that row is selected and activated. An
            // empty grid leaves nothing selected.
            foreach (UltraGridRow gridRow in _view.DataGrid.Rows)
            {
                gridRow.Selected = true;
                gridRow.Activated = true;
                break;
            }
        }
        
        /// <summary>
        /// Returns the row's current position in the grid for checked items and null for unchecked
        /// ones. For rows [B unchecked, A checked, C checked], A gets 1 and C gets 2. The ranks are
        /// row positions, not consecutive numbers, but reloading sorts by them, so the relative
        /// order is kept.
        /// </summary>
        private int? GetRankValue(UltraGridRow item)
        {
            var rank = (int?) null;
            if (((TransportListItem)item.ListObject).Checked)
            {
                rank = GetIndexOfObject(item);
            }
            return rank;
        }

        private int GetIndexOfObject(UltraGridRow value)
        {
            return _view.DataGrid.Rows.IndexOf(value);
        }

        /// <summary>
        /// Builds transport type collection based on data grid's checked items and their rank values
        /// </summary>
        /// <returns>Collection of transport type dtos</returns>
        public TransportTypeDTO[] GetData()
        {
            // Every row produces a DTO, including unchecked rows with a null rank, in the grid's
            // current row order. Moves made through the Up and Down buttons therefore change the
            // ranks.
            var listOfTransports = new List<TransportTypeDTO>();
            foreach (UltraGridRow item in _view.DataGrid.Rows)
            {
                var transportListItem = (TransportListItem) item.ListObject;
                listOfTransports.Add( 
                                new TransportTypeDTO
                                    {
                                        Name = transportListItem.Name,
                                        Rank = GetRankValue(item),
                                        TransportTypeId = transportListItem.TransportTypeId
                                    });
            }
            return listOfTransports.ToArray();
        }

        #endregion

        #region Buttons click handlers

        internal void MoveSelectedItemUp()
        {
            // The row order left by this move decides the ranks that GetData later assigns.
            TransportBehaviorCreator.GetMoveListItemUpObj(_view.DataGrid).Move();
        } 

        internal void MoveSelectedItemDown()
        {
            TransportBehaviorCreator.GetMoveListItemDownObj(_view.DataGrid).Move();
        }

        #endregion

        #region Helper functions for view

        /// <summary>
        /// Returns a list of all the items in the grid which are checked for further process on their ranks
        /// </summary>
        /// <returns></returns>
        internal List<TransportListItem> CheckedItems()
        {
            // Filters the bound list in its own order and returns the same item instances, so
            // edits to them are visible through the grid.
            return _transportItems.Where(c => c.Checked).ToList();
        }

        /// <summary>
        /// Returns the data grid row which internally bound to given list property.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        internal UltraGridRow GetRowOfListObject(TransportListItem item)
        {
            // Rows are matched by TransportTypeId, not by reference. The loop does not stop at a
            // match, so the last matching row wins, and null is returned when nothing matches.
            UltraGridRow row = null;
            foreach (UltraGridRow currentRow in _view.DataGrid.Rows)
            {
                var currentItem = currentRow.ListObject as TransportListItem;
                if (currentItem != null && currentItem.TransportTypeId == item.TransportTypeId)
                {
                    row = currentRow;
                }
            }
            return row;
        }

        #endregion

        #region Initialization methods

        public void Initialize()
        {
            // In wizard mode the ranking comes from the active template. If its
            // TransportFailoverList is null, every item starts unchecked.
            if (_view.IsFromWizard)
            {
                SetData(ActiveJobTemplateService.ActiveJobTemplateDTO.TransportFailoverList);
                return;
            }
            SetData(ConfigOptionsService.GetTransportFailover());
        }

        [EventSubscription("SaveConfigOptionsData", ThreadOption.UserInterface)]
        public void SaveConfigDataHandler(object sender, EventArgs e)
        {
            // Nothing is persisted in wizard mode. Only the standalone settings dialog writes the
            // grid ranking through ConfigOptionsService.
            if (_view.IsFromWizard)
                return;
            
            ConfigOptionsService.UpdateTransportFailover(GetData());
        }
        #endregion
    }
}
