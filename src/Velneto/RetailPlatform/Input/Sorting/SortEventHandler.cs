using System;

namespace Velneto.RetailPlatform.Input.Sorting
{
    /// <summary>Handles ISort.SortEvent; the arguments are SortEventArgs.</summary>
    public delegate void SortEventHandler(object sender, EventArgs args);
}
