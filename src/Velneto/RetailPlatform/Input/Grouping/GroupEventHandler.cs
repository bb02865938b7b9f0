using System;

namespace Velneto.RetailPlatform.Input.Grouping
{
    /// <summary>Handles IGroup.GroupEvent; the arguments are GroupEventArgs.</summary>
    public delegate void GroupEventHandler(object sender, EventArgs args);
}
