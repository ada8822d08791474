using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Zalvitec.Windows.Forms.Controls
{
	/// <summary>
	/// This editor is used to enter/edit integers.
	/// </summary>
	public class MaskedEditInteger : MaskedEdit
	{
		private System.ComponentModel.IContainer components;
		public MaskedEditInteger()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public MaskedEditInteger(System.ComponentModel.IContainer container)
		{
			container.Add (this);
			this.InitializeComponent();
		}

		/// <summary>Whether the value may be empty.</summary>
		public bool Nullable { get; set; }

		protected override void Dispose(bool disposing)
		{
			if( disposing && components != null )
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.DisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
			this.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
			this.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
