using System;

namespace Velneto.PM.GUIComponents
{
    public interface ILogoActionProvider
    {
        /// <summary>
        /// Action to invoke when the user clicks the logo
        /// </summary>
        Action LogoClickAction { get; }
    }
}
