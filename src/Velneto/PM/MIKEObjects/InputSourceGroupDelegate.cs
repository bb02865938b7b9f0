using System;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// GroupEventHandler delegate needed for List Support when managing lists
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void InputSourceGroupEventHandler( object sender, System.EventArgs e );
}
