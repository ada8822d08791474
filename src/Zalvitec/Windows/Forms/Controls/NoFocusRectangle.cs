using Infragistics.Win;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>A draw filter that keeps the grids from drawing the dotted focus rectangle.</summary>
    public class NoFocusRectangle : IUIElementDrawFilter
    {
        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            return DrawPhase.BeforeDrawFocus;
        }

        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            return true;
        }
    }
}
