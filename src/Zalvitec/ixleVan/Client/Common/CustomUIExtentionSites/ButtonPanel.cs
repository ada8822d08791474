using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites
{
    public class ButtonPanel : Zalvitec.Windows.Forms.Controls.Panel
    {
        #region Methods (2)

        // Public Methods (2) 

        /// <summary>
        /// Adds the button.
        /// </summary>
        /// <param name="button">The button.</param>
        public void AddButton(Zalvitec.Windows.Forms.Controls.Button button)
        {
            Controls.Add(button);

            if (Controls.Count == 1)
            {
                Controls[0].Dock = DockStyle.Fill;
            }
            else
            {
                int height = this.Height / Controls.Count;

                foreach (Control c in this.Controls)
                {
                    c.Dock = DockStyle.Top;
                    c.Height = height;
                }
            }
        }

        /// <summary>
        /// Removes the button.
        /// </summary>
        /// <param name="button">The button.</param>
        public void RemoveButton(Zalvitec.Windows.Forms.Controls.Button button)
        {
            Controls.Remove(button);
        }

        #endregion Methods 
    }

    #region Classes (1) 

    public class ButtonPanelUIAdapter : UIElementAdapter<Zalvitec.Windows.Forms.Controls.Button>
    {
        #region Fields (1) 

        private readonly ButtonPanel panel;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the <see cref="ButtonPanelUIAdapter"/> class.
        /// </summary>
        /// <param name="panel">The panel.</param>
        public ButtonPanelUIAdapter(ButtonPanel panel)
        {
            this.panel = panel;
        }

        #endregion Constructors 

        #region Methods (2) 

        // Protected Methods (2) 

        /// <summary>
        /// Adds the specified UI element.
        /// </summary>
        /// <param name="uiElement">The UI element.</param>
        protected override Zalvitec.Windows.Forms.Controls.Button Add(Zalvitec.Windows.Forms.Controls.Button uiElement)
        {
            panel.AddButton(uiElement);
            return uiElement;
        }

        /// <summary>
        /// Removes the element from its parent element
        /// </summary>
        /// <param name="uiElement">The UI element.</param>
        protected override void Remove(Zalvitec.Windows.Forms.Controls.Button uiElement)
        {
            panel.RemoveButton(uiElement);
        }

        #endregion Methods 
    }

    #endregion Classes 
}
