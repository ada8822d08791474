/*
 * Event data carrying the name of a connection to add.
 */
using System;

namespace Zalvitec.Windows.Forms.EventArguments
{
    public class FsTreeViewAddConnectionEventArgs : EventArgs 
{
  public string ConnectionName { get; set; }
  public FsTreeViewAddConnectionEventArgs ()
  {
  }
}
}
