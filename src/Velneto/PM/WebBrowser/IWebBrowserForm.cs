/*
 * Declares what a browser form offers its callers: the hosted web control, an on-screen keyboard
 * and numeric keypad, calls run on the UI thread as tasks, and kiosk message boxes passed around
 * as untyped objects.
 */
using System;
using System.Threading.Tasks;
using Velneto.RetailPlatform.Chromium;

namespace Velneto.PM.WebBrowser
{
    public interface IWebBrowserForm
    {
        bool IsUiThread { get; }

        IWebControl WebControl { get; }

        void CloseDialog(Object dialog);

        /// <summary>
        /// The returned object is the handle that the show, update and close methods take.
        /// </summary>
        Object CreateKioskMessageBox(int dialogId, Func<DialogProperties> getProperties);


        void HideKeyboard();

        void HideWebControl();

        Task InvokeOnUiThread(Delegate method, params Object[] args);

        Task<T> InvokeOnUiThread<T>(Delegate method, params Object[] args);

        string NumericKeypadShown(bool isShown, string titleDatabaseKey = null, bool isPassword = false);

        void ShowKeyboard();

        int ShowKioskMessageBox(Object dialog);

        void UpdateKioskMessageBox(Object dialog, int dialogId, Func<DialogProperties> getProperties);
    }
}
