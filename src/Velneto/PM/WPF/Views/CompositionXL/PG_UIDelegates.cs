using Velneto.RetailPlatform.Gui.WPF;
using System;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Delegate for a method that has no return value, expects the new view state
    /// as the argument
    /// </summary>
    /// <param name="newState">The new view state</param>
    public delegate void ViewStateChangedHandler(FORM_STATE_VIEWS newState);

    /// <summary>
    /// Delegate for a method that has no return value, expects a title key
    /// as the argument
    /// </summary>
    public delegate void ChangeTitleText(string key);

    /// <summary>
    /// Delegate for a method that has no return value, expects no parameters
    /// </summary>
    public delegate void NoImagesFoundHandler();

    /// <summary>
    /// Delegate for a method that has no return value, expects no parameters
    /// </summary>
    public delegate void RefreshThumbnailHandler();

    /// <summary>
    /// Delegate for a method that has no return value, expects no parameters
    /// </summary>
    public delegate void ShowPopupHandler();

    /// <summary>
    /// Delegate for a method that has no return value, expects a message box model
    /// as the argument
    /// </summary>
    public delegate void ShowMessageBoxHandler(MessageBoxModel model);

    /// <summary>
    /// Delegate for a method that has no return value, expects a printModel
    /// as the argument
    /// </summary>
    public delegate void PrintChangedHandler(MiniPrintsProductViewModel printModel);

    /// <summary>
    /// Event to request controller to bind notify position event.
    /// </summary>
    public delegate void NotifyScrollPositionHandler();

    /// <summary>
    /// Event to request the controller to issue command to controls to jump to end scroll position.
    /// 
    /// Using this kind of coding to promote interoperability of functionality between many sub-applications 
    /// (previously called Sub-Apps of PG/KPK).
    /// </summary>
    public delegate void ScrollPictureTrayToEndHandler();

    /// <summary>
    /// Event to request the controller to issue command to controls to jump to beginning scroll position.
    /// 
    /// Using this kind of coding to promote interoperability of functionality between many sub-applications 
    /// (previously called Sub-Apps of PG/KPK).
    /// </summary>
    public delegate void ScrollPictureTrayToBeginningHandler();
}
