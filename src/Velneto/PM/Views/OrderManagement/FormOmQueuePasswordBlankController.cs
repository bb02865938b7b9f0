/*
 * Decides whether the print queue password screen appears. ShouldShowForm exits to
 * "DontShowPassword" unless both password settings are enabled. When both are enabled,
 * EnteringForm starts a 250 ms Windows Forms timer. Its first tick disposes the timer and
 * navigates to "ShowPassword", so the blank form stays up for about one interval.
 */
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Windows.Forms;

namespace Velneto.PM.Views.OrderManagement
{
    /// <summary>
    /// Controller for the blank form that decides whether the queue password is asked for
    /// </summary>
    public class FormOmQueuePasswordBlankController : KioskFormController, FormOmQueuePasswordBlank.IController
    {
        public FormOmQueuePasswordBlankController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormOmQueuePasswordBlankController");
        }

        #region FormOmQueuePasswordBlankController Implementation of FormOmQueuePasswordBlank.IController
        public virtual void EnteringForm()
        {
            // Reading MyTimer creates and wires the timer on first use, so the Tick handler is
            // attached before Start.
            MyTimer.Start();
        }

        public virtual ViewChange ShouldShowForm()
        {
            if (PasswordSettings.PrintQueueMgrPasswordEnabled && PasswordSettings.PrintPasswordEnabled)
            {
                return ViewChange.Nothing;
            }
            // Disposes any timer before exiting, so no tick can navigate after the form has
            // already left.
            MyTimer = null;
            Navigate("DontShowPassword");
            return ViewChange.Exit;
        }
        #endregion FormOmQueuePasswordBlankController Implementation of FormOmQueuePasswordBlank.IControlle

        #region FormOmQueuePasswordBlankController helper methods
        /// <summary>
        /// The getter creates the timer lazily with a 250 ms interval. The setter acts only when
        /// given null: it stops, unhooks and disposes the timer. A non-null assignment is ignored.
        /// </summary>
        private Timer MyTimer
        {
            get
            {
                lock (this)
                {
                    if (_Timer == null)
                    {
                        _Timer = new Timer();
                        _Timer.Interval = 250;
                        _Timer.Tick += _Timer_Tick;
                    }

                    return _Timer;
                }
            }

            set
            {
                lock (this)
                {
                    if ((null == value) && (_Timer != null))
                    {
                        _Timer.Stop();
                        _Timer.Tick -= _Timer_Tick;
                        _Timer.Dispose();
                        _Timer = null;
                    }
                }
            }
        }

        private void _Timer_Tick(object myObject, EventArgs myEventArgs)
        {
            // Clearing the timer first makes the tick fire only once before "ShowPassword" is
            // requested.
            MyTimer = null;
            Navigate("ShowPassword");
        }
        #endregion FormOmQueuePasswordBlankController helper methods

        private Timer _Timer = null;
        private LoggingHelper _logger;
    }
}
