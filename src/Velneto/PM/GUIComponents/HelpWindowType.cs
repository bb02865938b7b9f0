/*
 * Names the help windows, a full crop view, tips for each editing step or product layout, and a
 * background entry.
 */
namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// Members take implicit values from zero in declared order, so inserting or reordering changes
    /// their integer values.
    /// </summary>
    public enum HelpWindowType
    {
        Crop_Full,
        Tip_Color,
        Tip_Edit,
        Tip_Orientation,
        Tip_Orientation_Sq,
        Tip_Orientation_Retro,
        Tip_Miniprints,
        Tip_Photobook_Single,
        Tip_Photobook_Double,
        Tip_Calendar_Single,
        Tip_Calendar_Double,
        Tip_Calendar_Desktop,
        Tip_WallTiles,
        Background
    }
}
