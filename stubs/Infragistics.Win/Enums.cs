// Stand-in for Infragistics NetAdvantage for WinForms: the enumerations the views and designers use (a stand-in).
namespace Infragistics.Win
{
    public enum Alpha { Opaque, Transparent, UseAlphaLevel }
    public enum AutoCompleteMode { Default, None, Append, Suggest, SuggestAppend }
    public enum BackHatchStyle { ForwardDiagonal }
    public enum DefaultableBoolean { Default, True, False }
    public enum DropDownStyle { Default, DropDown, DropDownList }
    public enum EmbeddableElementDisplayStyle { OfficeXP }
    public enum GradientAlignment { Container, Element }
    public enum GradientStyle { Default, None, Vertical, Horizontal, BackwardDiagonal, ForwardDiagonal, Elliptical, Rectangular, Circular, VerticalBump, HorizontalBump, GlassTop20, GlassTop37, GlassTop50 }
    public enum HAlign { Default, Left, Center, Right }
    public enum HeaderStyle { WindowsXPCommand }
    public enum ImageBackgroundOrigin { Form }
    public enum ShowInkButton { Always, Auto, Never, OnDemand, OnFocus, OnNullWhenFocused, WhenInkAvailable }
    public enum TextPlacement { Default, AboveImage, BelowImage, LeftOfImage, RightOfImage }
    public enum TextRenderingMode { GDI, GDIPlus }
    public enum TextTrimming { EllipsisCharacter, EllipsisWordWithLineLimit, Word }
    public enum ToolTipDisplayStyle { Default, Standard, BalloonTip, Office2007 }
    public enum ToolTipImage { Default, None, Error, Warning, Info, Custom }
    public enum UIElementBorderStyle { Default, Dashed, Dotted, Inset, InsetSoft, None, Raised, RaisedSoft, Rounded1, Rounded4, RoundedThin, Solid, TwoColor, WindowsVista }
    public enum UIElementButtonStyle { Default, Borderless, Button, Button3D, Flat, FlatBorderless, PopupBorderless, PopupSoft, ScenicRibbonButton, ToolbarButton, VisualStudio2005Toolbox, WindowsVistaButton, WindowsXPCommandButton, Office2007RibbonButton }
    public enum VAlign { Default, Top, Middle, Bottom }
    public enum ValueListDisplayStyle { DisplayTextAndPicture }
}
namespace Infragistics.Win.FormattedLinkLabel
{
    public enum TreatValueAs { FormattedText, URL }
    public enum UnderlineLink { WhenHovered }
}
namespace Infragistics.Win.Layout
{
    public enum FillType { None, Horizontal, Vertical, Both }
    public enum GridBagLayoutAllowMoving { AllowAll, None, WithinGroup }
}
namespace Infragistics.Win.Misc
{
    public enum GroupBoxBorderStyle { Default, HeaderSolid, None, RaisedInner, RectangularSolid, Rounded4, RoundedFlat, Solid, UltraFlat }
    public enum GroupBoxCaptionAlignment { Center }
    public enum GroupBoxExpansionIndicator { Near, None }
    public enum GroupBoxHeaderClickAction { ToggleExpansion }
    public enum GroupBoxHeaderPosition { TopInsideBorder, TopOnBorder }
    public enum GroupBoxVerticalTextOrientation { Horizontal, Left, Vertical }
    public enum GroupBoxViewStyle { Office2003, Office2007, Office2010 }
}
namespace Infragistics.Win.UltraWinDock
{
    public enum ChildPaneStyle { Default, HorizontalSplit, VerticalSplit, TabGroup, SlidingGroup, HasCaption }
    public enum DockAreaLayoutStyle { Default, FillContainer }
    public enum DockedLocation { Floating, DockedLeft, DockedRight, DockedTop, DockedBottom }
    public enum DragWindowStyle { Default, Outline, OutlineWithIndicators, LayeredWindow, LayeredWindowWithIndicators }
}
namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum GroupStyle { Default, ControlContainer, SmallImagesWithText, LargeImagesWithText, LargeImages, SmallImages }
    public enum ScrollbarStyle { Automatic, Panning }
    public enum UltraExplorerBarStyle { OutlookNavigationPane }
}
namespace Infragistics.Win.UltraWinGrid
{
    public enum AllowAddNew { Default, Yes, No, TemplateOnBottom, TemplateOnTop, FixedAddRowOnTop, FixedAddRowOnBottom }
    public enum AllowColMoving { NotAllowed, WithinBand }
    public enum AllowColSizing { Default, None, Free, Synchronized }
    public enum AllowColSwapping { NotAllowed, WithinBand }
    public enum AllowRowSummaries { False, True }
    public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
    public enum ButtonDisplayStyle { Default, Always, OnMouseEnter, OnCellActivate, OnRowActivate }
    public enum CellClickAction { Default, Edit, EditAndSelectText, RowSelect, CellSelect }
    public enum ColumnSizingArea { EntireColumn }
    public enum ColumnStyle { Default, Edit, EditButton, CheckBox, TriStateCheckBox, DropDown, DropDownList, DropDownValidate, Button, DropDownCalendar, Date, DateTime, Time, Image, Integer, Double, Currency, FormattedText, URL, DateTimeWithoutDropDown, DateWithoutDropDown }
    public enum FilterClearButtonLocation { RowAndCell }
    public enum FilterEvaluationTrigger { OnCellValueChange }
    public enum FilterOperatorDefaultValue { Default, Equals, NotEquals, LessThan, LessThanOrEqualTo, GreaterThan, GreaterThanOrEqualTo, Like, Match, StartsWith, Contains, EndsWith }
    public enum FilterOperatorLocation { Hidden }
    public enum FilterUIType { Default, FilterRow, HeaderIcons }
    public enum FixedRowIndicator { None }
    public enum HeaderClickAction { Default, Select, SortSingle, SortMulti, ExternalSortSingle, ExternalSortMulti }
    public enum LoadStyle { Default, LoadOnDemand, PreloadRows, PreloadRowsWithChildBands }
    public enum MergedCellStyle { Default, Never, Always, OnlyWhenSorted }
    public enum NewBandLoadStyle { Hide }
    public enum PerformAutoSizeType { VisibleRows }
    public enum RowConnectorStyle { Raised }
    public enum RowFilterMode { Default, AllRowsInBand, SiblingRowsOnly }
    public enum RowSelectorHeaderStyle { ExtendFirstColumn, None }
    public enum RowSizing { Default, Fixed, Free, Sychronized, AutoFixed, AutoFree }
    public enum ScrollBounds { ScrollToFill, ScrollToLastItem }
    public enum ScrollStyle { Immediate }
    public enum Scrollbars { Default, None, Horizontal, Vertical, Both, Automatic }
    public enum SelectType { Default, None, Single, SingleAutoDrag, Extended, ExtendedAutoDrag }
    public enum ShowExpansionIndicator { Default, Always, Never, CheckOnDisplay, CheckOnExpand }
    public enum SortIndicator { None, Ascending, Descending, Disabled }
    public enum SpecialRowSeparator { Default, None, FilterRow, TemplateAddRow, FixedRows, SummaryRow, EmptyRows, All }
    public enum TipStyle { Hide }
    public enum UltraComboStyle { DropDown, DropDownList }
    public enum UpdateMode { OnRowChangeOrLostFocus }
    public enum ViewStyle { SingleBand, MultiBand }
    public enum ViewStyleBand { OutlookGroupBy }
}
namespace Infragistics.Win.UltraWinListView
{
    public enum CheckBoxStyle { None, CheckBox, TriStateCheckBox, RadioButton }
    public enum UltraListViewStyle { Details, List, Icons, Tiles, Thumbnails }
}
namespace Infragistics.Win.UltraWinMaskedEdit
{
    public enum EditAsType { UseSpecifiedMask, String, Integer, UnsignedInteger, Double, Currency, Date, Time, DateTime }
    public enum MaskMode { Raw, IncludeLiterals, IncludePromptChars, IncludeBoth, IncludeLiteralsWithPadding }
    public enum MaskSelectAllBehavior { SelectEnteredCharacters }
}
namespace Infragistics.Win.UltraWinProgressBar
{
    public enum ProgressBarStyle { Continuous }
}
namespace Infragistics.Win.UltraWinSchedule
{
    public enum ActivityDisplayStyleEnum { Appointments }
    public enum OwnerDisplayStyle { Separate }
    public enum TimeSlotDescriptorLabelStyle { Normal }
    public enum TimeSlotInterval { ThirtyMinutes }
    public enum ViewStyle { Default, Standard, Office2007, VisualStudio2005 }
    public enum WeekendDisplayStyleEnum { Compressed }
}
namespace Infragistics.Win.UltraWinScrollBar
{
    public enum ScrollBarViewStyle { Office2007, VisualStudio2005 }
}
namespace Infragistics.Win.UltraWinStatusBar
{
    public enum PanelSizingMode { Fixed, Automatic, Spring, Adjustable }
    public enum PanelStyle { Text, Button, StateButton, Date, Time, Progress, MDIList, ControlContainer, AutoStatusText }
}
namespace Infragistics.Win.UltraWinTabControl
{
    public enum UltraTabControlStyle { Office2007Ribbon, VisualStudio, Wizard }
    public enum ViewStyle { Default, Standard, Office2007, VisualStudio2005 }
}
namespace Infragistics.Win.UltraWinTabs
{
    public enum TabLayoutStyle { SingleRowFixed }
    public enum TabOrientation { BottomLeft, LeftTop }
    public enum TextOrientation { Horizontal }
}
namespace Infragistics.Win.UltraWinToolbars
{
    public enum DockedPosition { Top, Bottom, Left, Right, Floating }
    public enum GrabHandleStyle { Default, None, Hidden, NoGlyph, Standard, VerticalBar }
    public enum RuntimeCustomizationOptions { None, AllowRuntimeCustomization, AllowCustomizeDialog }
    public enum ToolDisplayStyle { DefaultForToolType, ImageAndText, TextOnlyAlways, TextOnlyInMenus, ImageOnlyOnToolbars }
}
namespace Infragistics.Win.UltraWinTree
{
    public enum EventGroups { AllEvents, BeforeEvents, AfterEvents, InProgressEvents }
    public enum NodeStyle { Default, Standard, CheckBox, CheckBoxTriState, OptionButton, Synchronized }
    public enum ScrollBounds { ScrollToFill, ScrollToLastItem }
    public enum ShowExpansionIndicator { Default, Always, Never, CheckOnDisplay, CheckOnExpand }
    public enum SortType { Default, None, Ascending, Descending }
    public enum ViewStyle { Default, Standard, Office2007, VisualStudio2005 }
}
namespace Infragistics.Win.Layout
{
    public enum DefaultableFlowLayoutAlignment { Default, Near, Center, Far }
}
