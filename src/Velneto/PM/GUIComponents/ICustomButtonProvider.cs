using System.Collections.Generic;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// Defines a set of custom button descriptions provided by form
    /// </summary>
    public interface ICustomButtonProvider
    {
        /// <summary>
        /// Set of buttons to show
        /// </summary>
        List<CustomButtonDescription> CustomButtons { get; }
    }
}
