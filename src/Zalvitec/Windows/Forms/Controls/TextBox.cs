/*
 * Text editor control that shows its null text in silver and can be reset to an empty, editable
 * state.
 */
namespace Zalvitec.Windows.Forms.Controls
{
  public class TextBox : Infragistics.Win.UltraWinEditors.UltraTextEditor
  {
    private System.ComponentModel.IContainer components;
    public TextBox()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent ();

      this.NullTextAppearance.ForeColor = System.Drawing.Color.Silver;      
    }
    /// <summary>
    /// Adding to the container lets that container dispose this control with its other components.
    /// </summary>
    public TextBox (System.ComponentModel.IContainer container)
    {
      ///
      /// Required for Windows.Forms Class Composition Designer support
      ///
      container.Add (this);
      InitializeComponent ();

      this.NullTextAppearance.ForeColor = System.Drawing.Color.Silver;
    }
    /// <summary>
    /// Clears the text and lifts read-only mode so the control is editable again.
    /// </summary>
    public void Reset ()
    {
      this.Text = string.Empty;
      this.ReadOnly = false;
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose (bool disposing)
    {
      if (disposing)
      {
        if (components != null) components.Dispose ();
      }
      base.Dispose (disposing);
    }
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
    }
  }
}
