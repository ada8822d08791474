using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Zalvitec.Windows.Forms.Controls
{
	/// <summary>
	/// This editor is used to enter/edit phone numbers.
	/// </summary>
	public class MaskedEditPhoneNumber : MaskedEdit
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Both constructors call InitializeComponent, which sets the phone input mask, raw display
		/// mode, string editing and the initial text.
		/// </summary>
		public MaskedEditPhoneNumber()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public MaskedEditPhoneNumber(System.ComponentModel.IContainer container)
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
			this.SuspendLayout();
			this.DisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
			this.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.String;
			this.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
			this.InputMask = "(###) ###-#### Ext. 99999";

			this.Text = "() - Ext. ";
			this.ResumeLayout(false);

		}
		#endregion

	}
}
