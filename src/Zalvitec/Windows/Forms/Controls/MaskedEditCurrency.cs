using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace Zalvitec.Windows.Forms.Controls
{
	/// <summary>
	/// This editor is used to enter/edit currency amounts.
	/// </summary>
	public class MaskedEditCurrency : UltraCurrencyEditor
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Both constructors call InitializeComponent, which applies the currency input mask with
		/// literals included in the displayed value.
		/// </summary>
		public MaskedEditCurrency()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public MaskedEditCurrency(System.ComponentModel.IContainer container)
		{
			// The container disposes this editor along with itself.
			container.Add (this);
			this.InitializeComponent();
		}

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
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			this.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
			this.MaskInput = "{LOC}$n,nnn,nnn.nn";
			this.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
