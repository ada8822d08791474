/*
 * Tree control with optional check boxes whose states can be linked between parents and children.
 * Setting HasCheckBoxes switches the node style and attaches or detaches the BeforeCheck and
 * AfterCheck handlers. BeforeCheck limits which new states a user check may set. AfterCheck can
 * push the new state down to all descendants and recompute ancestor states.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

namespace Zalvitec.Windows.Forms.Controls
{
  public class Tree : UltraTree
  {
    private bool _hasCheckBoxes;
    private bool _allOrNothingChildren;
    private System.ComponentModel.IContainer components;
    public Tree () { InitializeComponent (); }
    public Tree (System.ComponentModel.IContainer container)
    {
      container.Add (this);
      InitializeComponent ();
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose (bool disposing)
    {
      if (disposing) { if (components != null) components.Dispose (); }
      base.Dispose (disposing);
    }
    public bool HasCheckBoxes
    {
      get { return _hasCheckBoxes; }
      set
      {
        _hasCheckBoxes = value;
        if (_hasCheckBoxes) 
        {
          this.Override.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBox;
          this.BeforeCheck += Tree_BeforeCheck;
          this.AfterCheck += Tree_AfterCheck;
        }
        else 
        {
          this.Override.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.Default;
          this.BeforeCheck -= Tree_BeforeCheck;
          this.AfterCheck -= Tree_AfterCheck;
        }
        AdjustAllCheckboxes ();
      }
    }
    public bool AllOrNothingChildren
    {
      get { return _allOrNothingChildren; }
      set
      {
        _allOrNothingChildren = value;
        AdjustAllCheckboxes ();
      }
    }
    public bool IndeterminateAncestors { get; set; }
    public Infragistics.Win.UltraWinScrollBar.ScrollBarLook ScrollBarLook { get; set; }
    public void RefreshSort () { Sort (); }
    public bool SelectChildrenforParent { get; set; }
    public void AdjustAllCheckboxes ()
    {
      foreach (UltraTreeNode rootNode in Nodes) AdjustCheckboxes (rootNode);
    }
    /// <summary>
    /// Expands the given nodes down to level generations; for example, level 2 expands the roots
    /// and their children, and the call with level 0 returns at once.
    /// </summary>
    public void ExpandToNodeLevel (TreeNodesCollection treeNodesCollection, int level)
    {
      if (level < 1) return;
      foreach (UltraTreeNode ultraTreeNode in treeNodesCollection)
      {
        ultraTreeNode.Expanded = true;
        var nextLevel = level - 1;
        if (ultraTreeNode.Nodes == null)
          return;
        ExpandToNodeLevel (ultraTreeNode.Nodes, nextLevel);
      }
    }
    private void AdjustCheckboxes (UltraTreeNode parentNode)
    {
      // Only leaves are changed: they get the Standard style, while parent nodes keep whatever
      // style they already have.
      if (parentNode.Nodes.Count == 0)
      {
        parentNode.Override.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.Standard;
        return;
      }
      foreach (UltraTreeNode childNode in parentNode.Nodes) AdjustCheckboxes (childNode);
    }
    /// <summary>
    /// Sets the node itself and every descendant to the same state, depth first.
    /// </summary>
    private void SetStateForChildren (UltraTreeNode parentNode, CheckState state)
    {
      parentNode.CheckedState = state;
      if (parentNode.Nodes.Count == 0) return;
      foreach (UltraTreeNode childNode in parentNode.Nodes) SetStateForChildren (childNode, state);
    }
    private void SetStateForAncestors (UltraTreeNode node)
    {
      // Recursion climbs one parent per call and stops at a root.
      if (node == null || node.Parent == null) return;
      // A checked parent keeps its state; otherwise it takes the common child state, and children
      // that are all checked give Indeterminate when IndeterminateAncestors is on.
      if (node.Parent.CheckedState != CheckState.Checked)
      {
        CheckState state = AllChildrenHaveSameState (node.Parent);
        if (state == CheckState.Checked && IndeterminateAncestors) state = CheckState.Indeterminate;
        node.Parent.CheckedState = state;
      }
      SetStateForAncestors (node.Parent);
    }
    private CheckState AllChildrenHaveSameState (UltraTreeNode parentNode)
    {
      // Needs at least one child, and the caller passes a node's parent, which always has that
      // node as a child.
      CheckState returnResult = parentNode.Nodes[0].CheckedState;
      foreach (UltraTreeNode childNode in parentNode.Nodes)
      {
        if (childNode.CheckedState != returnResult) return CheckState.Indeterminate;
      }
      return returnResult;
    }
    private void Tree_BeforeCheck (object sender, BeforeCheckEventArgs e)
    {
      // An Indeterminate request becomes Unchecked, so a user check can only check or uncheck.
      if (e.NewValue == CheckState.Indeterminate) e.NewValue = CheckState.Unchecked;
      // With AllOrNothingChildren, a child of a checked parent cannot be unchecked on its own.
      if (_allOrNothingChildren && e.NewValue == CheckState.Unchecked && e.TreeNode.Parent != null && e.TreeNode.Parent.CheckedState == CheckState.Checked) e.Cancel = true;
    }
    private void Tree_AfterCheck (object sender, NodeEventArgs e)
    {
      // The handlers are detached while states change here so the CheckedState writes below do not
      // re-enter them, and they are reattached afterwards.
      this.BeforeCheck -= Tree_BeforeCheck;
      this.AfterCheck -= Tree_AfterCheck;
      if (SelectChildrenforParent) SetStateForChildren (e.TreeNode, e.TreeNode.CheckedState);
      if (IndeterminateAncestors) SetStateForAncestors (e.TreeNode);
      this.BeforeCheck += Tree_BeforeCheck;
      this.AfterCheck += Tree_AfterCheck;
    }
    private void InitializeComponent ()
    {
      this.components = new System.ComponentModel.Container ();
    }
  }
}
