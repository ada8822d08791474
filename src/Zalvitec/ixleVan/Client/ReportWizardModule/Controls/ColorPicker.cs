/*
 * A small control that shows the chosen color as a panel swatch, with a button that opens a color
 * dialog to change it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Controls
{
    public partial class ColorPicker : UserControl
    {
        System.Drawing.Color _selectedColor;

        public ColorPicker()
        {
            InitializeComponent();
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.selectedColor = System.Drawing.Color.Black;
            this.button1.Text = ixleVanCommonStrings.ThreeDots;
        }

        /// <summary>
        /// Setting the color also repaints the swatch, so the two stay in step; the constructor
        /// starts both at black, replacing the designer's color.
        /// </summary>
        public Color selectedColor
        {
            set {
                this.panel1.BackColor = value; 
                _selectedColor = value;
            }
            get {
                return _selectedColor;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            // Cancelling the dialog leaves the previous color in place.
            if (cd.ShowDialog() == DialogResult.OK)
            {
                panel1.BackColor = cd.Color;
                selectedColor = cd.Color;
            }
        }
    }
}
