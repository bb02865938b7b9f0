/*
 * Decides whether to ask about adding index prints to a DVD order, and when they are chosen or
 * preset, turns them on and feeds in the product's movie or slideshow inputs.
 * InitializeKioskFormView sets mVC and mAddIndexPrint, and ThinkAndNavigate reads both later, so
 * it must run first. Apps named ArchiveDVD, and kiosks with no thermal A6 or lab destination, skip
 * the question. A helper preset of "yes" or "no" decides without showing the dialog.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System;

using Velneto.RetailPlatform.Config;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using static Velneto.PM.CommonForms.FormDialog;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Output
{
    public class SelectDVDIndexPrintOptionDialogController : KioskFormController, IController
    {
        /// <summary>
        /// Yes only when the dialog is actually shown, so that button 0 means "add index prints".
        /// </summary>
        private ViewChange mVC = ViewChange.No;
        /// <summary>
        /// Set when the helper preset is "yes", so index prints are added without asking.
        /// </summary>
        private bool mAddIndexPrint = false;
        private LoggingHelper _logger;

        public SelectDVDIndexPrintOptionDialogController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("SelectDVDIndexPrintOptionDialogController");
        }

        #region IController Members

        public ViewChange InitializeKioskFormView()
        {
            string currentApp = State["application-name"].ToString();
            if (currentApp.Contains("ArchiveDVD"))
                return ViewChange.No;

            string[] lDestinations;
            DestinationMgr.Mgr.GetEnabledLabDestinations(out lDestinations);
            // Only when neither thermal A6 check passes and no lab destination is enabled is there
            // nowhere to print, so nothing is added.
            if (!DestinationMgr.Mgr.ThermalA6DestinationAvailable() && !DestinationMgr.Mgr.ThermalA6DestinationAvailable(true))
            {
                if (lDestinations == null || lDestinations.Length == 0)
                {
                    mVC = ViewChange.No;
                    mAddIndexPrint = false;
                    return mVC;
                }
            }

            // The preset is compared without regard to case; any value other than yes or no shows
            // the dialog.
            IDVDHelper lDh = State["dvd-helper"] as IDVDHelper;
            if (("yes" == lDh.MakeIndexPrint.ToLower()))
            {
                mVC = ViewChange.No;
                mAddIndexPrint = true;
                return mVC;
            }
            else if ("no" == lDh.MakeIndexPrint.ToLower())
            {
                mVC = ViewChange.No;
                mAddIndexPrint = false;
                return mVC;
            }
            mVC = ViewChange.Yes;
            return mVC;
        }

        public string[] GetMessageArgs()
        {
            return null;
        }
        #endregion

        #region IController Members


        public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            // Prints are added for button 0 of a shown dialog, or for a "yes" preset; any other
            // case just continues.
            if ((buttonpressed == 0 && mVC == ViewChange.Yes) || mAddIndexPrint)
            {
                ISession lSession = SessionManager.Instance.GetTaskSession(State.TaskId);
                MIKE lMike = lSession.GetBusinessObject("mike") as MIKE;
                // Only the first product that supports index prints is changed; the break
                // statements stop the loop after it.
                foreach (IProductInstance lPi in lMike.GetProducts(null, State["application-name"].ToString()))
                {
                    if (lPi is IDVDIndexPrintsSupport)
                    {
                        IDVDIndexPrintsSupport lIpSupport = lPi as IDVDIndexPrintsSupport;
                        lIpSupport.IndexPrintsForDVDProductEnabled = true;

                        ICustomMovieSupport lCm = lIpSupport as ICustomMovieSupport;
                        // Movie inputs take precedence: when there are any, the break skips the
                        // slideshow inputs.
                        if (lCm != null && lCm.CurrentNumberOfMovieInputs > 0)
                        {
                            IProductItem[] lMovies = lCm.MovieInputs();
                            foreach (IProductItem lInp in lMovies)
                            {
                              lIpSupport.AddIndexPrintInput(lInp);
                            }
                            break;
                        }

                        ISlideshowSupport lSs = lIpSupport as ISlideshowSupport;
                        if (lSs != null)
                        {
                            IProductItem[] lSlideshows = lSs.SlideshowInputs();
                            foreach (IProductItem lInp in lSlideshows)
                            {
                                lIpSupport.AddIndexPrintInput(lInp);
                            }
                        }
                        break;
                    }
                }
                //Reorder the nodes in the order tree.
                lMike.AdjustOrder();
            }
            Navigate("continue");
        }
        #endregion
    }
}
