/*
 * Supplies the order queue screen with rows for upload jobs, which it reads from the shared
 * OmUploadOrderMonitor instance. A row index maps to a job id in the monitor's JobIDs list, and
 * getUploadQueueEntry turns that id into the entry whose fields fill the row. Each row accessor
 * locks JobIDs for its whole read and checks the index again, because the count the screen got
 * earlier may have changed by the time it asks for a row. Task buttons pass the selected orders
 * straight to the monitor's release, delete, hold or timed release calls.
 */
using System;
using System.Collections;

using Velneto.PM.OrderManagementSupport;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.BusinessObjects;
using System.Drawing;

namespace Velneto.PM.Views.OrderManagement
{
    /// <summary>
    /// Summary description for FormOmUploadQueueController.
    /// </summary>
    public class FormOmUploadQueueController : FormOmOrderQueueBaseController, FormOmOrderQueueBase.IController
    {
        public FormOmUploadQueueController(Navigator navigator)
            : base(navigator)
        {
            // Takes the monitor singleton once; every accessor below reads through this reference.
            _omUploadMonitor = OmUploadOrderMonitor.Instance;
        }

        #region FormOmUploadQueueController - overrides of FormOmOrderQueueBaseController
        /// <summary>
        /// Example: each of the four listed buttons returns true; any other value, such as one
        /// outside the enum, is logged and returns false.
        /// </summary>
        public override bool TaskButtonVisible(int whichButton)
        {
            bool showButton = false;
            // The int is cast to EnumOmTaskButtons, so any int is accepted and unknown values
            // reach the default branch.
            switch ((EnumOmTaskButtons)whichButton)
            {
                case EnumOmTaskButtons.Release:
                    showButton = true;
                    break;
                case EnumOmTaskButtons.Delete:
                    showButton = true;
                    break;
                case EnumOmTaskButtons.Hold:
                    showButton = true;
                    break;
                case EnumOmTaskButtons.TimesRelease:
                    showButton = true;
                    break;
                default:
                    _logger.LogWarn("TaskButtonVisible with unsupported button number of : " + whichButton.ToString());
                    break;
            }
            return showButton;
        }
        /// <summary>
        /// The selected orders list is handed over unchanged; an unsupported button only logs a
        /// warning and does nothing else.
        /// </summary>
        public override void TaskButtonPressed(int whichButton, ArrayList selectedOrders)
        {
            switch ((EnumOmTaskButtons)whichButton)
            {
                case EnumOmTaskButtons.Release:
                    _omUploadMonitor.ReleaseOrders(selectedOrders);
                    break;
                case EnumOmTaskButtons.Delete:
                    _omUploadMonitor.DeleteOrders(selectedOrders);
                    break;
                case EnumOmTaskButtons.Hold:
                    _omUploadMonitor.HoldOrders(selectedOrders);
                    break;
                case EnumOmTaskButtons.TimesRelease:
                    // The TimesRelease button maps to the monitor's TimedReleaseOrders call.
                    _omUploadMonitor.TimedReleaseOrders(selectedOrders);
                    break;
                default:
                    _logger.LogWarn("TaskButtonPressed with unsupported button number of : " + whichButton.ToString());
                    break;
            }

        }

        public override int GetOrderCount()
        {
            // Locks on the JobIDs list itself, which is the same object every row accessor here
            // locks on.
            lock (_omUploadMonitor.JobIDs)
            {
                return _omUploadMonitor.JobIDs.Count;
            }
        }

        /// <summary>
        /// Returns a constant 0 for every row; upload rows are identified by their job id strings
        /// instead.
        /// </summary>
        public override int GetOrderId(int idx)
        {
            return 0;
        }

        public override string GetFormattedOrderId(int idx)
        {
            return null;
        }

        public override bool IsOrderInError(int idx)
        {
            lock (_omUploadMonitor.JobIDs)
            {
                // Guards against indexes at or past the end: for example, idx 3 with two jobs
                // returns false rather than throwing.
                if (idx >= _omUploadMonitor.JobIDs.Count)
                {
                    return false;
                }
                string jobid = _omUploadMonitor.JobIDs[idx] as string;
                if (jobid == null) return false; // Should never happen...
                // Looks up the queue entry by job id; a missing entry is treated as not in error.
                OmUploadQueueEntry uploadentry = _omUploadMonitor.getUploadQueueEntry(jobid);
                if (uploadentry == null) return false; // ..or this.
                return uploadentry.State == OmUploadStates.InError;
            }
        }

        public override bool IsOrderSelectable(int idx)
        {
            lock (_omUploadMonitor.JobIDs)
            {
                if (idx >= _omUploadMonitor.JobIDs.Count)
                {
                    return false;
                }
                string jobid = _omUploadMonitor.JobIDs[idx] as string;
                if (jobid == null) return false; // Should never happen...
                OmUploadQueueEntry uploadentry = _omUploadMonitor.getUploadQueueEntry(jobid);
                if (uploadentry == null) return false; // ..or this.
                // Every state except Uploading counts as selectable, and a missing entry makes the
                // row unselectable.
                return uploadentry.State != OmUploadStates.Uploading;
            }
        }
        public override string GetErrorMessage(int idx)
        {
            lock (_omUploadMonitor.JobIDs)
            {
                if (idx >= _omUploadMonitor.JobIDs.Count)
                {
                    return "";
                }
                string jobid = _omUploadMonitor.JobIDs[idx] as string;
                if (jobid == null) return ""; // Should never happen...
                OmUploadQueueEntry uploadentry = _omUploadMonitor.getUploadQueueEntry(jobid);
                // Returns the entry's ErrorTag as the row's error message.
                return uploadentry.ErrorTag;
            }
        }

        public override string GetOrderStatusTag(int idx)
        {
            lock (_omUploadMonitor.JobIDs)
            {
                if (idx >= _omUploadMonitor.JobIDs.Count)
                {
                    return "";
                }
                string jobid = _omUploadMonitor.JobIDs[idx] as string;
                if (jobid == null) return ""; // Should never happen...
                OmUploadQueueEntry uploadentry = _omUploadMonitor.getUploadQueueEntry(jobid);
                if (uploadentry == null) return ""; // Should never happen...
                // Returns the entry's Status text as the row's status tag.
                return uploadentry.Status;
            }
        }


        public override string GetOrderClaimNumber(int idx)
        {
            lock (_omUploadMonitor.JobIDs)
            {
                if (idx >= _omUploadMonitor.JobIDs.Count)
                {
                    return "";
                }
                string jobid = _omUploadMonitor.JobIDs[idx] as string;
                if (jobid == null) return ""; // Should never happen...
                OmUploadQueueEntry uploadentry = _omUploadMonitor.getUploadQueueEntry(jobid);
                if (uploadentry == null) return ""; // Should never happen...

                // The claim number column is filled from the entry's CustomerID.
                return uploadentry.CustomerID;
            }
        }

        public override string GetOrderNumber(int idx)
        {
            lock (_omUploadMonitor.JobIDs)
            {
                if (idx >= _omUploadMonitor.JobIDs.Count)
                {
                    return "";
                }
                string jobid = _omUploadMonitor.JobIDs[idx] as string;
                if (jobid == null) return ""; // Should never happen...
                OmUploadQueueEntry uploadentry = _omUploadMonitor.getUploadQueueEntry(jobid);
                if (uploadentry == null) return ""; // Should never happen...

                return uploadentry.OrderID;
            }
        }

        public override DateTime GetOrderCreateDate(int idx)
        {
            lock (_omUploadMonitor.JobIDs)
            {
                if (idx >= _omUploadMonitor.JobIDs.Count)
                {
                    // Out-of-range or missing rows give a default DateTime, which
                    // GetFormattedOrderCreateDate still passes to the formatter.
                    return new DateTime();
                }
                string jobid = _omUploadMonitor.JobIDs[idx] as string;
                if (jobid == null) return new DateTime(); // Should never happen...
                OmUploadQueueEntry uploadentry = _omUploadMonitor.getUploadQueueEntry(jobid);
                if (uploadentry == null) return new DateTime(); // Should never happen...
                return uploadentry.CreationDate;
            }
        }
        public override string GetFormattedOrderCreateDate(int idx)
        {
            // Reuses GetOrderCreateDate, so its lock and bounds checks apply;
            // OmUtil.GetDateSubmittedString does the formatting.
            DateTime date = GetOrderCreateDate(idx);
            return OmUtil.GetDateSubmittedString(date);
        }

        /// <summary>
        /// Upload rows report no thermal, CD, DVD, floppy, hard disk or USB products; only the lab
        /// flag can be true.
        /// </summary>
        public override bool AnyThermalProducts(int idx)
        {
            return false;
        }

        public override bool AnyLabProducts(int idx)
        {
            lock (_omUploadMonitor.JobIDs)
            {
                if (idx >= _omUploadMonitor.JobIDs.Count)
                {
                    return false;
                }
                // Any in-range row counts as having lab products, and no entry lookup is made.
                return true;
            }
        }

        public override bool AnyCDProducts(int idx)
        {
            return false;
        }

        public override bool AnyDVDProducts(int idx)
        {
            return false;
        }

        public override bool AnyFloppyProducts(int idx)
        {
            return false;
        }
        public override bool AnyHardDiskProducts(int idx)
        {
            return false;
        }

        public override bool AnyUSBProducts(int idx)
        {
            return false;
        }

        public override string GetOutputTotalProdcutDetails(int idx)
        {
            lock (_omUploadMonitor.JobIDs)
            {
                if (idx >= _omUploadMonitor.JobIDs.Count)
                {
                    return "";
                }
                string jobid = _omUploadMonitor.JobIDs[idx] as string;
                if (jobid == null) return ""; // Should never happen...
                OmUploadQueueEntry uploadentry = _omUploadMonitor.getUploadQueueEntry(jobid);
                if (uploadentry == null) return ""; // Should never happen...
                // Returns the entry's OutputContent as the product details text.
                return uploadentry.OutputContent;
            }
        }


        public override int GetOutputTotalProdcutCount(int idx)
        {
            lock (_omUploadMonitor.JobIDs)
            {
                if (idx >= _omUploadMonitor.JobIDs.Count)
                {
                    return 0;
                }
                string jobid = _omUploadMonitor.JobIDs[idx] as string;
                if (jobid == null) return 0; // Should never happen...
                OmUploadQueueEntry uploadentry = _omUploadMonitor.getUploadQueueEntry(jobid);
                if (uploadentry == null) return 0; // Should never happen...
                // The product count comes from the entry's NumberOfSheets; out-of-range or missing
                // rows give 0.
                return uploadentry.NumberOfSheets;
            }
        }

        // Thumbnails not supported for upload orders.
        public override System.Drawing.Image GetOrderThumbnail(int idx)
        {
            return null;
        }

        /// <summary>
        /// Returns false, so upload rows never offer an order details button.
        /// </summary>
        public override bool IsOrderDetailsButtonVisible()
        {
            return false;
        }
        #endregion FormOmUploadQueueController - overrides of FormOmOrderQueueBaseController

        /// <summary>
        /// Assigned in the constructor; protected so subclasses can read the same monitor.
        /// </summary>
        protected OmUploadOrderMonitor _omUploadMonitor;
    }
}
