/*
 * Names the Resco layout templates and the orientation a template is loaded for. MapViewScreen
 * passes ToolbarWithCloseButton with one of these orientations to
 * RescoTemplateFetcher.LoadTemplate.
 */
using System.Resources;
using System.Windows.Forms;
using Resco.Controls.CommonControls;
using Resco.Controls.OutlookControls; 

namespace Velviza.FRS.Mobile
{
    /// <summary>
    /// Values are numbered from zero in declaration order. Inserting a member mid-list changes the
    /// number of every later member.
    /// </summary>
    public enum RescoTemplate
    {
        ToolbarWithCloseButton,
        ToolbarWithMediumAndCloseButtons,
        ToolbarWithMediumKeyboardAndCloseButtons,
        ToolbarWithLargeAndCloseButtons,
        ToolbarWithLeftRightAndCloseButtons,
        ToolbarWithLeftRightMediumKeyboardAndCloseButtons,
        AboutDetailView,
        AddEditTraitsDetailView,
        TraitsTemplatesHeaderBar,
        TraitsList,
        TemplatesList,
        MapsList,
        SetupList,
        PreferencesDetailView,
        FolderExplorerTreeView,
        FolderExplorerHeader,
        CollectDataSettingsSettingsList,
        CollectDataSettingsSelectionList,
        HeaderBarWithLabel,
        CollectToolbar,
        CollectTabControl,
        FormViewIdentifiersList,
        FormViewTraitsList,
        AddEditMapDetailView,
        AddEditTemplateList,
        AddEditTemplateDetailView,
        TraitsListExpandable,
        SubMapDetailView,
        SubMapList,
        PlotNavigationDetailView,
        CollectSearchBar,
        LandscapeKeyboard,
        /// <summary>
        /// The keyboard layouts have separate VGA members, so the caller picks the VGA variant
        /// itself.
        /// </summary>
        LandscapeKeyboardVGA,
        PortraitKeyboard,
        PortraitKeyboardVGA,
        ExportTraitsDetailView,
        ToolbarTwoMediumBtnsWithKeyboardAndCloseBtn,
        ExportMapsList,
    }

    /// <summary>
    /// MapViewScreen picks Portrait when FrsMobile.IsInPortraitMode is true and Landscape
    /// otherwise.
    /// </summary>
    public enum RescoTemplateOrientation
    {
        Landscape,
        Portrait
    }
}
