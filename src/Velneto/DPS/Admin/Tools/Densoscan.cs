using Velneto.RetailPlatform.Fx35FilmDensoscan;

namespace Velneto.DPS.Admin.Tools
{
    #region DensoscanErrorEventHandler delegate

    /// <summary>
    /// Error event handler delegate.
    /// </summary>
    public delegate void DensoscanErrorEventHandler(string strError);

    #endregion

    #region DensoscanEventHandler delegate

    /// <summary>
    /// Event handler delegate.
    /// </summary>
    public delegate void DensoscanEventHandler();

    #endregion

    #region DensoscanStatusEventhandler delegate

    /// <summary>
    /// Status event handler delegate.
    /// </summary>
    public delegate void DensoscanStatusEventhandler(DensoscanState state, DensoscanStatus status, DensoscanStateDetail detail);

    #endregion
}
