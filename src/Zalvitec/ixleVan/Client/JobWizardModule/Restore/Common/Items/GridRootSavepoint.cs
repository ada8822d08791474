/*
 * A top-level savepoint row that keeps its child GridSavepoint rows in a BindingList and exposes
 * the root savepoint ID from its DTO.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;
using System.ComponentModel;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items
{
   public  class GridRootSavepoint : GridSavepoint
   {
       private bool _check = false;

       public GridRootSavepoint(SavePointDTO spDTO)
           : base(spDTO)
       {
           // Repeats the assignment that the base constructor already made.
           DTO = spDTO;
       }

       public Guid? RootSavePointID
       {
           get { return DTO.RootSavePointID; }
       }
       /// <summary>
       /// Starts empty, so child rows can be added without a null check.
       /// </summary>
       private BindingList<GridSavepoint> _spts = new BindingList<GridSavepoint>();

       /// <summary>
       /// Keeps its check state in a field of its own, apart from the base class's field.
       /// </summary>
       public override bool Check
       {
           get
           {
               return _check;
           }
           set
           {
               _check = value;
           }
       }

       public BindingList<GridSavepoint> SavePoints
       {
           get
           {
               return _spts;
           }
           set
           {
               _spts = value;
           }
       }
   }
}
