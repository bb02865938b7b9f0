/*
 * Keeps the setting-name keys and defaults for mounted photo panels, rescales the stored
 * multi-panel layouts when the trim amount changes, and turns the configured service level into a
 * number or a display string. UpdateTrimAmount loads every MultiPanelLayout through one
 * DLXEntities context. It takes the first layout's TrimAmount as the old trim, recomputes each
 * layout's X and Y offsets with the gap between panels kept, and saves once. The service-level
 * methods first check the "Hub" media type and the enabler state, then read a settings singleton.
 * They map its text onto MountedPhotoPanelsServiceLevelNumber, and any unrecognised text falls
 * through to next-day service.
 */
namespace Velneto.PM.AppObjects
{
    using Velneto.PM.EnablerManagement;
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using System;
    using System.Data.Objects;
    using System.Linq;

    public static class MultiPanelHelper
    {
        /// <summary>
        /// One shared logger for the static methods, tagged with the class name; only
        /// UpdateTrimAmount writes to it.
        /// </summary>
        private static LoggingHelper _logger = new LoggingHelper(nameof(MultiPanelHelper));

        // Get value of multi panel string
        public static string MountedPhotoPanelsServiceLevelString
        {
            get { return "ServiceLevel"; }
        }

        // Get value of multi panel double
        public static string MountedPhotoPanelsTrimAmountString
        {
            get { return "TrimAmount"; }
        }

        // Get value  multi panel bool
        public static string EnableTexturesString
        {
            get { return "EnableTextures"; }
        }

        /// <summary>
        /// Like the three keys above, this returns a fixed setting name, not the setting's value.
        /// </summary>
        public static string EnableTexturesOnlyForWoodPanelString
        {
            get { return "EnableTexturesOnlyForWoodPanel"; }
        }

        // Default MountedPhotoPanelsServiceLevel string
        public static string DefaultMountedPhotoPanelsServiceLevelString
        {
            get { return "Next Day Service"; }
        }

        // Default double values of trim amount
        public static double DefaultMountedPhotoPanelsTrimAmount
        {
            get { return 0.125; }
        }

        // Default textures values
        public static bool DefaultEnableTextures
        {
            get { return true; }
        }
        
        // Default textures only for wood panel values
        public static bool DefaultEnableTexturesOnlyForWoodPanel
        {   
            get { return false; }
        }

               
        /// <summary>
        /// updates the trim amounts for all multi panel layouts
        /// </summary>
        /// <param name="newTrimAmount"></param>
        public static void UpdateTrimAmount(double newTrimAmount)
        {
            // The context is disposed on every exit path, including the early return when the trim
            // is unchanged and the catch block.
            using (var context = new DLXEntities())
            {
                try
                {
                    ObjectSet<MultiPanelLayout> multiPanelLayouts = context.MultiPanelLayouts;
                    // Count() runs a query against the store; with no layouts nothing is changed,
                    // but SaveChanges still runs.
                    if (multiPanelLayouts != null && multiPanelLayouts.Count() > 0)
                    {
                        // The first layout's trim stands for the current trim of all layouts,
                        // since every call writes the same value to each of them.
                        double curTrimAmount = multiPanelLayouts.First().TrimAmount;
                        // An unchanged trim returns at once, so no layout is touched and nothing
                        // is saved.
                        if (Math.Abs(newTrimAmount - curTrimAmount) < double.Epsilon)
                        {
                            return; 
                        }

                        foreach (MultiPanelLayout layout in multiPanelLayouts)
                        {
                            layout.TrimAmount = newTrimAmount;
                                                        
                            // update X offset
                            if (Math.Abs(layout.PanelXOffset - curTrimAmount) < double.Epsilon)
                            {
                                // A panel placed right at the old trim is the first panel, so it
                                // simply moves to the new trim.
                                layout.PanelXOffset = newTrimAmount;
                            }
                            else
                            {
                                double panelPrintWidth;
                                int numPanelsX = 1;
                                double remainder;

                                // The printable width is the panel width less the trim on both
                                // sides.
                                panelPrintWidth = layout.PanelPrintWidth - 2 * curTrimAmount;
                                // The offset minus the first panel's edge and width leaves the
                                // space taken by the gaps and any further panels. For example,
                                // width 8, old trim 0.125 and offset 8.0 give a print width of
                                // 7.75 and a remainder of 0.125.
                                remainder = RoundToNearestThousandth(layout.PanelXOffset - (curTrimAmount + panelPrintWidth));
                                // Each full print width removed counts one more panel before this
                                // one. In the example the remainder 0.125 is under 7.75, so
                                // numPanelsX stays 1.
                                while (remainder >= panelPrintWidth)
                                {
                                    remainder -= panelPrintWidth;
                                    numPanelsX++;
                                }

                                // The gap is spread evenly over the panels counted, so the same
                                // spacing carries over to the new layout.
                                double newGap = remainder / numPanelsX;
                                double newPanelPrintWidth = layout.PanelPrintWidth - 2 * newTrimAmount;
                                // New offset = new trim + panels × (gap + new print width). With a
                                // new trim of 0.25 the example gives 0.25 + 1 × (0.125 + 7.5) =
                                // 7.875.
                                layout.PanelXOffset = RoundToNearestThousandth(
                                    (newTrimAmount + (numPanelsX * (newGap + newPanelPrintWidth))));
                            }

                            // update Y offset
                            if (Math.Abs(layout.PanelYOffset - curTrimAmount) <= double.Epsilon)
                            {
                                // The Y offset follows the same steps as the X offset, using
                                // heights.
                                layout.PanelYOffset = newTrimAmount;
                            }
                            else
                            {
                                double panelPrintHeight;
                                int numPanelsY = 1;
                                double remainder;

                                // This mirrors the X computation, with PanelPrintHeight and
                                // numPanelsY in place of width and numPanelsX.
                                panelPrintHeight = layout.PanelPrintHeight - 2 * curTrimAmount;
                                remainder = RoundToNearestThousandth(layout.PanelYOffset - (curTrimAmount + panelPrintHeight));
                                while (remainder >= panelPrintHeight)
                                {
                                    remainder -= panelPrintHeight;
                                    numPanelsY++;
                                }

                                double newGap = remainder / numPanelsY;
                                double newPanelPrintHeight = layout.PanelPrintHeight - 2 * newTrimAmount;
                                layout.PanelYOffset = RoundToNearestThousandth(
                                    (newTrimAmount + (numPanelsY * (newGap + newPanelPrintHeight))));
                            }
                        }
                    }

                    // All layout changes are written in a single SaveChanges call.
                    context.SaveChanges();
                }
                catch (Exception ex)
                {
                    // Errors are logged and swallowed, so the caller gets no sign that the update
                    // failed.
                    _logger.LogErr("Exception caught while updating TrimAmount for multi-panel layouts...exception = {0}", ex);
                }
            }
        }
        
        public static int GetServiceLevel()
        {
            // A null media type skips the "Hub" check and goes straight to the enabler and
            // settings lookup.
            return GetServiceLevel(null);
        }

        /// <summary>
        /// Get the service level for mounted photo panels
        /// </summary>
        /// <returns></returns>
        public static int GetServiceLevel(string mediaType)
        {
            // The "Hub" media type returns 1 before any setting is read; 1 is not one of the enum
            // values.
            if (!string.IsNullOrEmpty(mediaType))
            {
               if( mediaType == "Hub")
               {
                   return 1;
               }                
            }
            // With the "MountedPhotoPanels" application enabled the result is always 1. Only
            // otherwise is the BtcSettings service level mapped to 3–6.
            if (EnablerManager.IsApplicationEnabled("MountedPhotoPanels"))
            {
                return 1;
            }
            else switch (BtcSettings.Instance.MountedPhotoPanelsServiceLevelType)
                {
                    // The strings matched here are the same texts as the default service-level
                    // string above; anything else maps to NextDay (5).
                    case "One Hour Service":
                        return (int)MountedPhotoPanelsServiceLevelNumber.OneHour;
                    case "Same Day Service":
                        return (int)MountedPhotoPanelsServiceLevelNumber.SameDay;
                    case "Multi Day Service":
                        return (int)MountedPhotoPanelsServiceLevelNumber.MultiDay;
                    case "Next Day Service":
                    default:
                        return (int)MountedPhotoPanelsServiceLevelNumber.NextDay;
                }
        }

        public static string GetServiceLevelString()
        {
            string mountedPhotoPanelsServiceLevel;
            // The enabler decides which settings singleton supplies the service-level text:
            // BtcSettings when enabled, the kiosk settings otherwise.
            if (EnablerManager.IsApplicationEnabled("MountedPhotoPanelsAPEX"))
            {
                mountedPhotoPanelsServiceLevel = BtcSettings.Instance.MountedPhotoPanelsServiceLevelType;
            }
            else
            {
                mountedPhotoPanelsServiceLevel = KioskMountedPhotoPanelSettings.Instance.MountedPhotoPanelsServiceLevelType;
            }
            // Each level maps to a localised text resource; unknown or missing levels show the
            // next-day text.
            switch (mountedPhotoPanelsServiceLevel)
            {
                case "One Hour Service":
                    return MediaSupport.Instance.GetTextString("FormProductSelectionXL.OneHourService");
                case "Same Day Service":
                    return MediaSupport.Instance.GetTextString("FormProductSelectionXL.SameDayService");
                case "Multi Day Service":
                    return MediaSupport.Instance.GetTextString("FormProductSelectionXL.MultiDayService");
                case "Next Day Service":
                default:
                    return MediaSupport.Instance.GetTextString("FormProductSelectionXL.NextDayService");
            }
        }
        /// <summary>
        /// Get the service level for mounted photo panels
        /// </summary>
        /// <returns></returns>
        public static int GetStartingPriceServiceLevel()
        {
            // Passing null means the "Hub" shortcut never applies.
            return GetStartingPriceServiceLevel(null);
        }

        /// <summary>
        /// Get the service level for mounted photo panels
        /// </summary>
        /// <returns></returns>
        public static int GetStartingPriceServiceLevel(string mediaType)
        {
            if (!string.IsNullOrEmpty(mediaType))
            {
                if (mediaType == "Hub")
                {
                    return 1;
                }
            }
            // Unlike GetServiceLevel, an enabled "MountedPhotoPanels" application maps the kiosk
            // setting to a level instead of returning 1.
            if (EnablerManager.IsApplicationEnabled("MountedPhotoPanels"))
            {
                string mountedPhotoPanelsServiceLevel = KioskMountedPhotoPanelSettings.Instance.MountedPhotoPanelsServiceLevelType;
                // Both branches use the same string-to-level mapping; they differ only in which
                // settings object they read.
                switch (mountedPhotoPanelsServiceLevel)
                {
                    case "One Hour Service":
                        return (int)MountedPhotoPanelsServiceLevelNumber.OneHour;
                    case "Same Day Service":
                        return (int)MountedPhotoPanelsServiceLevelNumber.SameDay;
                    case "Multi Day Service":
                        return (int)MountedPhotoPanelsServiceLevelNumber.MultiDay;
                    case "Next Day Service":
                    default:
                        return (int)MountedPhotoPanelsServiceLevelNumber.NextDay;
                }
            }
            else switch (BtcSettings.Instance.MountedPhotoPanelsServiceLevelType)
                {
                    case "One Hour Service":
                        return (int)MountedPhotoPanelsServiceLevelNumber.OneHour;
                    case "Same Day Service":
                        return (int)MountedPhotoPanelsServiceLevelNumber.SameDay;
                    case "Multi Day Service":
                        return (int)MountedPhotoPanelsServiceLevelNumber.MultiDay;
                    case "Next Day Service":
                    default:
                        return (int)MountedPhotoPanelsServiceLevelNumber.NextDay;
                }
        }

        private static double RoundToNearestThousandth(double val)
        {
            // This scales by 1000, rounds to a whole number and scales back, so 7.8754 becomes
            // 7875.4, then 7875, then 7.875. Math.Round rounds exact halves to the even neighbour.
            return Math.Round(val * 1000) / 1000;
        }

        /// <summary>
        /// The levels are numbered 3 to 6; the value 1 returned for "Hub" and enabled panels lies
        /// outside this range.
        /// </summary>
        public enum MountedPhotoPanelsServiceLevelNumber
            {
                OneHour = 3,
                SameDay = 4,
                NextDay = 5,
                MultiDay = 6
            }
    }
}
