using System;

namespace Velneto.RetailPlatform.Input.Grouping
{
    /// <summary>Handles IGroupContext2.FindSourcesEvent; the arguments are FindSourcesEventArgs.</summary>
    public delegate void FindSourcesEventHandler(object sender, EventArgs args);
}
