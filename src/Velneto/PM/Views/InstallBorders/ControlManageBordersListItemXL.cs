namespace Velneto.PM.Views.InstallBorders
{
    /// <summary>
    /// One row of the installed borders list of the XL manage borders screens (FormManageBordersXL,
    /// FormManageMyGreetingsXL): the manage borders list row.
    /// </summary>
    public class ControlManageBordersListItemXL : ControlManageBordersListItem
    {
    }
}
