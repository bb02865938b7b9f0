namespace Velneto.PM.AppObjects
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using Velneto.RetailPlatform.Imaging.Transforms;
    using Velneto.RetailPlatform.Logging;
    using IMXCONSTANTSOURCECTRLLib;
    using IMXRESSELECTOPERATIONCTRLLib;
    using IMXDISPLAYABLEIMAGECTRLLib;
    using IMXDIWUSERIMAGEAGGLib;
    using IImxTransform = IMXRESSELECTOPERATIONCTRLLib.IImxTransform;
    using ImxColorSpace = IMXCONSTANTSOURCECTRLLib.ImxColorSpace;

    /// <summary>
    /// This class will initialize the RDIP Stack. After it has finished
    /// it will report that it has been initialized.
    /// </summary>
    public class InitializeRdipStartupModule : IStartupModule
    {
        private LoggingHelper _log;

        public InitializeRdipStartupModule()
        {
            _log = new LoggingHelper("RdipStartupMod");
        }

        /// <summary>
        /// StartStartup simply starts the other thread.
        /// </summary>
        public void StartStartup()
        {
            EventHandler invoker = new EventHandler(InitializeRdip);
            invoker.BeginInvoke(this, null, new AsyncCallback(InitializeRdipFinished), invoker);
        }

        /// <summary>
        /// InitializeRdip renders a small image through the RDIP stack, then sends the progress up to the Splash.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InitializeRdip(object sender, EventArgs e)
        {
            ImxConstantSource constantSource = null;
            ImxResSelectOperation resolutionSelect = null;
            ITransform transform = null;
            IImxTransform covert = null;
            Image image = null;
            Graphics graphics = null;
            ImxDisplayableImage displayableImage = null;
            IntPtr hDC = IntPtr.Zero;

            bool success = true;
            try
            {
                constantSource = new ImxConstantSource();
                constantSource.ImageWidth = 100.0;
                constantSource.ImageHeight = 100.0;
                constantSource.ColorSpace = ImxColorSpace.IMX_COLOR_RGBA;
                constantSource.DataType = ImxDataType.IMX_DTYPE_UINT16;

                transform = TransformPool.CheckOut("RDIP-normal");
                covert = (IImxTransform)transform.Xform;

                resolutionSelect = new ImxResSelectOperation();
                resolutionSelect.XResolution = 100;
                resolutionSelect.YResolution = 100;
                resolutionSelect.UseFixedResolution = true;
                resolutionSelect.ImageSource = constantSource.ControlName();
                covert.ImageSource = resolutionSelect.ControlName();

                displayableImage = new ImxDisplayableImage();
                displayableImage.InitView(covert, 0, 100, 100);
                displayableImage.DisplayHeight = 100;
                displayableImage.DisplayWidth = 100;
                displayableImage.OffsetX = 0;
                displayableImage.OffsetY = 0;

                image = new Bitmap(100, 100, PixelFormat.Format48bppRgb);
                graphics = Graphics.FromImage(image);
                hDC = graphics.GetHdc();

                displayableImage.Repaint(hDC.ToInt32(), 0, 0, 100, 100);
            }
            catch (Exception ex)
            {
                success = false;
                _log.LogErr("Error initializing RDIP:" + ex.ToString());
            }
            finally
            {
                // Dispose the graphics
                if (!hDC.Equals(IntPtr.Zero))
                {
                    graphics.ReleaseHdc(hDC);
                }

                if (graphics != null)
                {
                    graphics.Dispose();
                    graphics = null;
                }

                // Dispose of the image
                if (image != null)
                {
                    image.Dispose();
                    image = null;
                }

                // Release references for the component objects.
                if (displayableImage != null)
                {
                    displayableImage = null;
                }

                if (covert != null)
                {
                    covert.ImageSource = null;
                    covert = null;
                }

                if (transform != null)
                {
                    TransformPool.CheckIn(transform);
                    transform = null;
                }

                if (constantSource != null)
                {
                    constantSource = null;
                }
            }

            // Always send 100%, so the Splash knows to close
            RaiseStartupProgress(100, "RdipInitialize", success);
            RaiseStartupDone(success);
        }

        /// <summary>
        /// Ends the asynchronous call after the thread finishes.
        /// </summary>
        /// <param name="result"></param>
        private void InitializeRdipFinished(IAsyncResult result)
        {
            ((EventHandler)result.AsyncState).EndInvoke(result);
        }

        /// <summary>
        /// Raised when progress has been made in the startup.
        /// </summary>
        public event StartupProgress StartupProgress;

        /// <summary>
        /// Raised when the startup is complete.
        /// </summary>
        public event StartupDone StartupDone;

        /// <summary>
        /// RaiseStartupProgress is called to tell the StartupModuless listeners that progress has been made in the startup.
        /// </summary>
        /// <param name="percent">The current percentage of completion in the startup.</param>
        /// <param name="phase">The name of the current phase.</param>
        private void RaiseStartupProgress(int percent, string phase, bool phaseSuccessful)
        {
            if (StartupProgress != null)
            {
                StartupProgress(percent, phase, phaseSuccessful);
            }
        }

        private void RaiseStartupDone(bool success)
        {
            if (StartupDone != null)
            {
                StartupDone(success);
            }
        }

    }

}
