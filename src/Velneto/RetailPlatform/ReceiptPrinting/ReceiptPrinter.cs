/*
 * Turns a named receipt layout and the caller's data into printed pages, in two steps that share
 * the composed receipt. CreateReceipt reads the layout's block list, makes each block's builder by
 * reflection, points it at the layout's line definitions and hands it the data; a ReceiptBuilder
 * then lays the blocks' lines out into copies and pages. Print walks those copies and pages and
 * has the device's print processor convert each chosen page, then sends all of them to the device
 * in one call. A device and a layout must be set before CreateReceipt, and CreateReceipt must
 * succeed before printing. Failures are not thrown: they are reported through OnReceiptError and a
 * false return, and the device's own progress and error events are passed on as this printer's.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>
    /// The receipt printer the applications print through. The receipt layout is the settings set named by
    /// <see cref="ReceiptLayoutDataStore"/>: its value Blocks lists the receipt's blocks in order (names separated by
    /// commas); each block (Blocks\NAME) names the class of its block builder (Class) and its lines (Lines); the lines'
    /// definitions are under LineDefinitions. CreateReceipt makes the blocks' lines from the caller's data and lays
    /// them out on the device's pages; PrintReceipt has the device's print processor make each page what the device
    /// prints, and sends the pages to the device.
    /// </summary>
    public class ReceiptPrinter : IReceiptPrinter
    {
        private readonly LoggingHelper _log = new LoggingHelper("ReceiptPrinter");
        private IReceiptPrinterDevice _device;
        /// <summary>
        /// Created on first use for the current device and cached; cleared whenever the device is
        /// replaced.
        /// </summary>
        private IPrintProcessor _printProcessor;
        /// <summary>
        /// Null until CreateReceipt succeeds; Print refuses to run while it is null.
        /// </summary>
        private ReceiptNode _receipt;
        private int _copies = 1;
        /// <summary>
        /// Volatile so that a CancelPrinting call made while Print runs is seen by Print without a
        /// lock.
        /// </summary>
        private volatile bool _printing;
        private volatile bool _cancelled;

        public event ReceiptProgressEventHandler OnReceiptProgress;
        public event ReceiptErrorEventHandler OnReceiptError;

        public string ReceiptLayoutDataStore { get; set; }

        public string Language { get; set; }

        public int Copies
        {
            get { return _copies; }
            set { _copies = value; }
        }

        public IReceiptPrinterDevice ReceiptPrinterDevice
        {
            get { return _device; }
            // The old device is unsubscribed first, so its events stop reaching this printer, and
            // setting the same device again does not subscribe twice.
            set
            {
                if (_device != null)
                {
                    _device.OnReceiptDeviceProgress -= Device_OnReceiptDeviceProgress;
                    _device.OnReceiptDeviceError -= Device_OnReceiptDeviceError;
                }
                _device = value;
                _printProcessor = null;
                if (_device != null)
                {
                    _device.OnReceiptDeviceProgress += Device_OnReceiptDeviceProgress;
                    _device.OnReceiptDeviceError += Device_OnReceiptDeviceError;
                }
            }
        }

        public bool IsPrinting
        {
            get { return _printing; }
        }

        /// <summary>The pages of one copy of the receipt made last.</summary>
        public int Pages
        {
            get { return _receipt == null ? 0 : _receipt.Pages; }
        }

        /// <summary>Makes the receipt's pages from <paramref name="blockBuilderData"/> (the data the block builders read).</summary>
        public bool CreateReceipt(Hashtable blockBuilderData)
        {
            // Cleared first, so a failed CreateReceipt leaves no earlier receipt behind to be
            // printed.
            _receipt = null;
            try
            {
                if (_device == null || string.IsNullOrEmpty(ReceiptLayoutDataStore))
                {
                    Error(ReceiptPrinterDeviceStatus.UnknownErrorCondition, "CreateReceipt: no receipt printer device or no receipt layout");
                    return false;
                }
                string layout = ReceiptLayoutDataStore;
                // Null only when Blocks is missing; "Header, Body" gives ["Header", "Body"], and
                // an empty value gives one empty block name.
                string[] blockNames = ReceiptBlockBuilderBase.SafeSplitTrim(Cfg.GetString(layout, "Blocks", null), ',');
                if (blockNames == null)
                {
                    Error(ReceiptPrinterDeviceStatus.UnknownErrorCondition, "CreateReceipt: the receipt layout " + layout + " names no blocks");
                    return false;
                }
                Hashtable blockBuilders = new Hashtable();
                foreach (string blockName in blockNames)
                {
                    string blockKey = layout + "\\Blocks\\" + blockName;
                    // An unknown class name throws TypeLoadException, which the catch below turns
                    // into an error event and a false return.
                    IReceiptBlockBuilder builder = (IReceiptBlockBuilder)CreateInstance(Cfg.GetString(blockKey, "Class"));
                    ReceiptBlockBuilderBase builderBase = builder as ReceiptBlockBuilderBase;
                    if (builderBase != null)
                    {
                        // Every block gets the layout key, so all blocks look their lines up under
                        // LAYOUT\LineDefinitions\LINE; a builder that does not derive from
                        // ReceiptBlockBuilderBase gets neither Init nor the receipt's data.
                        builderBase.Init(layout);
                        builderBase.BeginComposeReceipt(blockBuilderData, Language, _copies);
                    }
                    // A block named twice is listed twice in blockNames, but both entries point to
                    // the builder made last, since the indexer replaces the earlier one.
                    blockBuilders[blockName] = new BlockBuilderInfo(builder, layout, ReceiptBlockBuilderBase.SafeSplitTrim(Cfg.GetString(blockKey, "Lines"), ','));
                }
                // Reading MyPrintProcessor here creates and initializes the print processor during
                // composition, so a processor that fails to initialize makes CreateReceipt fail.
                _receipt = new ReceiptBuilder(blockBuilders, blockNames, _copies, MyPrintProcessor, _device).ComposeReceipt();
                return true;
            }
            catch (Exception e)
            {
                _log.LogErr("CreateReceipt with the layout {0} failed: {1}", ReceiptLayoutDataStore, e.ToString());
                Error(ReceiptPrinterDeviceStatus.UnknownErrorCondition, e.Message);
                return false;
            }
        }

        /// <summary>Prints every page of every copy of the receipt made last.</summary>
        public bool PrintReceipt()
        {
            // A negative page or copy number matches every page or copy.
            return Print(-1, -1);
        }

        /// <summary>Prints one page of one copy of the receipt made last.</summary>
        public bool PrintReceipt(int page, int copy)
        {
            return Print(page, copy);
        }

        public bool CancelPrinting()
        {
            // The flag is set before the device is told, so a Print that is still converting pages
            // does not send them.
            _cancelled = true;
            return _device != null && _device.CancelPrinting();
        }

        private bool Print(int page, int copy)
        {
            if (_receipt == null || _device == null)
            {
                Error(ReceiptPrinterDeviceStatus.UnknownErrorCondition, "PrintReceipt: no receipt was created");
                return false;
            }
            _printing = true;
            _cancelled = false;
            try
            {
                List<object> pages = new List<object>();
                foreach (ReceiptCopyNode copyNode in _receipt)
                {
                    // Pages are chosen by the numbers stored in the nodes: PrintReceipt(2, 1)
                    // converts only page 2 of copy 1.
                    if (copy >= 0 && copyNode.GetCopyNumber() != copy)
                    {
                        continue;
                    }
                    foreach (ReceiptPageNode pageNode in copyNode)
                    {
                        if (page < 0 || pageNode.PageNumber == page)
                        {
                            pages.Add(MyPrintProcessor.ProcessPage(pageNode));
                        }
                    }
                }
                if (pages.Count == 0)
                {
                    Error(ReceiptPrinterDeviceStatus.UnknownErrorCondition, string.Format("PrintReceipt: the receipt has no page {0} of copy {1}", page, copy));
                    return false;
                }
                // Cancellation is checked after all pages are converted and before sending; a
                // cancelled print returns false without raising an error event.
                return !_cancelled && _device.PrintPages(pages.ToArray());
            }
            catch (Exception e)
            {
                _log.LogErr("PrintReceipt failed: {0}", e.ToString());
                Error(ReceiptPrinterDeviceStatus.UnknownErrorCondition, e.Message);
                return false;
            }
            finally
            {
                // Reset even when conversion or sending throws, so IsPrinting cannot stay true.
                _printing = false;
            }
        }

        /// <summary>
        /// The print processor the device names (PrintProcessorType): a class name, or the short name of one of this
        /// namespace's print processors ("Text": TextPrintProcessor).
        /// </summary>
        private IPrintProcessor MyPrintProcessor
        {
            get
            {
                if (_printProcessor == null)
                {
                    // A name containing a dot is taken as a full class name; otherwise "Text"
                    // becomes Velneto.RetailPlatform.ReceiptPrinting.TextPrintProcessor.
                    string type = _device.PrintProcessorType;
                    IPrintProcessor processor = (IPrintProcessor)CreateInstance(type != null && type.Contains(".")
                        ? type : typeof(ReceiptPrinter).Namespace + "." + type + "PrintProcessor");
                    // Initialized with the Language set at this moment; a later change of Language
                    // reaches the processor only after the device is set again.
                    if (!processor.Init(Language, _device))
                    {
                        throw new InvalidOperationException("the print processor " + type + " did not initialize");
                    }
                    // Cached only after Init succeeds, so a processor that failed to initialize is
                    // created again on the next use.
                    _printProcessor = processor;
                }
                return _printProcessor;
            }
        }

        private static object CreateInstance(string className)
        {
            // Tried first as Type.GetType resolves the name (an assembly-qualified name reaches
            // other assemblies), then in this class's assembly; Activator.CreateInstance needs a
            // public parameterless constructor.
            Type type = Type.GetType(className, false) ?? typeof(ReceiptPrinter).Assembly.GetType(className, false);
            if (type == null)
            {
                throw new TypeLoadException("no class " + className);
            }
            return Activator.CreateInstance(type);
        }

        private void Error(ReceiptPrinterDeviceStatus status, string text)
        {
            // Copied to a local so a listener removed between the check and the call cannot leave
            // a null delegate; with no listener the error is dropped.
            ReceiptErrorEventHandler handler = OnReceiptError;
            if (handler != null)
            {
                handler(this, new ReceiptErrorEventArgs(status, text));
            }
        }

        private void Device_OnReceiptDeviceProgress(object sender, ReceiptProgressEventArgs e)
        {
            ReceiptProgressEventHandler handler = OnReceiptProgress;
            if (handler != null)
            {
                // The device's arguments are passed on unchanged, with this printer as the sender.
                handler(this, e);
            }
        }

        private void Device_OnReceiptDeviceError(object sender, ReceiptErrorEventArgs e)
        {
            ReceiptErrorEventHandler handler = OnReceiptError;
            if (handler != null)
            {
                // Device errors reach the same event as this printer's own errors, with this
                // printer as the sender.
                handler(this, e);
            }
        }
    }
}
