using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.Web;

namespace Velneto.PM.Views.Instructions
{
   partial class FormWebBrowser
   {
      private class WebScroller
      {
         #region Constants

         private const double _FRAMES_PER_SECOND = 25.0; // default scrolling animation rate.
         private const double _MAX_PIXEL_CHANGE_PER_FRAME = 110.0;
         private const double _EASING_REGION_PIXELS = 50.0; // number of pixels in acceleration and deceleration zone.
         private const double _EASING_FUNCTION_POWER = 2.0; // exponential power in f(x) = x^2
         private const double _EASING_LINEAR_STEP = 15.0; // the number of pixels increase per frame in the acceleration and decel zone.

         #endregion Constants

         #region Members
         private static int _instanceCount = 0;
         private IWebControlScrolling _browser;
         private Timer _timer;
         private Queue<double> _locationOffsetsByFrame;
         private double _easeOutTotalPixels = -1.0;
         private Control _scrolled;
         #endregion Members

         #region Constructors
         public WebScroller(IWebControlScrolling browser, Control scrolled)
         {
            _instanceCount++;
            _browser = browser;
            _scrolled = scrolled;
            MillisecondsPerPixel = 2.25;
            PageOverlapPixels = 30;
         }

         #endregion Constructors

         #region Finalizer

         ~WebScroller() { _instanceCount--; }

         #endregion Finalizer

         #region Properties
         #region Private Properties
         private double EaseOutTotalPixels
         {
            get
            {
               if (_easeOutTotalPixels < 0.0)
               {
                  for (double i = _EASING_REGION_PIXELS; i > 0.0; i -= _EASING_LINEAR_STEP)
                  {
                     _easeOutTotalPixels += GetEaseOutOffsetPixels(i, _EASING_REGION_PIXELS);
                  }
               }
               return _easeOutTotalPixels;
            }
         }
         #endregion Private Properties
         #region Public Properties
         public double MillisecondsPerPixel { get; set; }
         public int PageOverlapPixels { get; set; }
         #endregion Public Properties
         #endregion Properties

         #region Methods

         #region Private Methods

         private int GetEaseInOffsetPixels(double pixelLocation, double pixelMax)
         {
            double y = GetEaseInOffsetNormalized(pixelLocation, pixelMax);
            int result = (int)Math.Round(y);
            return result;
         }

         private double GetEaseInOffsetNormalized(double X, double XMax)
         {
            if (X < XMax)
            {
               double x = X / XMax;
               double fofx = Math.Pow(x, _EASING_FUNCTION_POWER);
               return fofx * XMax;
            }
            return XMax;
         }

         private int GetEaseOutOffsetPixels(double pixelLocation, double pixelMax)
         {
            double y = GetEaseOutOffsetNormalized(pixelLocation, pixelMax);
            int result = (int)Math.Floor(y);
            return result;
         }

         private double GetEaseOutOffsetNormalized(double X, double XMax)
         {
            if (X < XMax)
            {
               double C = -1;
               double x = X / XMax;
               double fofx = C * (Math.Pow((x - 1), _EASING_FUNCTION_POWER) + C);
               return fofx * XMax;
            }
            return XMax;
         }

         private void CreateOffsetsQueue(bool isPageUp)
         {
            int viewportHeight = _browser.ViewportHeight;
            int documentHeight = _browser.DocumentHeight;
            int pixelsToMove = 0;
            if (isPageUp)
            {
               // 1. already at the top of the page.
               if (documentHeight <= viewportHeight) { return; }
               // 2. move relative to viewport height and to area covered on the next page (overlap)
               int documentBottom = _browser.DocumentTopLocation + viewportHeight; // pixel: the page top plus window height in pixels
               int remainingPixelsToView = (documentHeight - documentBottom);
               // 2.a. get the distance that brings the bottom of the document into view.
               if (remainingPixelsToView < viewportHeight) { pixelsToMove = remainingPixelsToView; }
               // 2.b. get the distance to move per page
               else { pixelsToMove = viewportHeight - PageOverlapPixels; }
               // 2.c. stop size 0 or less
               if (documentHeight <= (_browser.DocumentTopLocation + pixelsToMove)) { return; }
            }
            else  // 3. calculate for scrolling down
            {
               // 3.a. the page height is less than the height of the webview.
               if (documentHeight <= viewportHeight) { return; }
               // 3.b. the page height is less than the Y location of the top of the document
               int localPixelsToMove = _browser.DocumentTopLocation; // ie 4500 page size -800 visible = 3700 pixels to move
               if (localPixelsToMove < viewportHeight) { pixelsToMove = localPixelsToMove; }
               // 3.b.2 
               else // can always calculate the move back same as the page for instance 1- 750; 2- 700; 3 - 650; with visible at 800 
               {
                  pixelsToMove = viewportHeight - PageOverlapPixels;
               }
            }
            _locationOffsetsByFrame = new Queue<double>();
            double offsetCurrent = 0;
            double numberOfPixels = (double)(pixelsToMove);
            double isEasingNormal = _EASING_LINEAR_STEP;

            // easeIn/easeOut related variables
            double easeOutPixels = -1;
            double easeOutRatio = -1;
            double easeOutXNotcher = -1;

            while (0.0 < numberOfPixels)
            {
               offsetCurrent = _MAX_PIXEL_CHANGE_PER_FRAME;

               // 1. ease in increase offset
               if (isEasingNormal < _EASING_REGION_PIXELS)
               {
                  offsetCurrent = GetEaseInOffsetPixels(isEasingNormal, _EASING_REGION_PIXELS);
                  isEasingNormal += _EASING_LINEAR_STEP;
               }

               // 2. ease out decrease offset
               if (numberOfPixels <= (EaseOutTotalPixels + _MAX_PIXEL_CHANGE_PER_FRAME))
               {
                  if (-1 == easeOutPixels)
                  {
                     easeOutPixels = numberOfPixels;
                     easeOutRatio = easeOutPixels / (EaseOutTotalPixels / _EASING_LINEAR_STEP);
                     easeOutXNotcher = numberOfPixels - easeOutRatio; // count down for the  number of steps between 0 and Max
                  }

                  offsetCurrent = GetEaseOutOffsetPixels(easeOutXNotcher, easeOutPixels);
                  offsetCurrent = Math.Floor((offsetCurrent * _MAX_PIXEL_CHANGE_PER_FRAME) / easeOutPixels);
                  offsetCurrent = 1 > offsetCurrent ? 1 : offsetCurrent;

                  easeOutXNotcher -= easeOutRatio;
                  easeOutXNotcher = 1 > easeOutXNotcher ? _EASING_LINEAR_STEP : easeOutXNotcher;
               }

               // 3. maximum offset
               offsetCurrent = offsetCurrent < _MAX_PIXEL_CHANGE_PER_FRAME ? offsetCurrent : _MAX_PIXEL_CHANGE_PER_FRAME;
               offsetCurrent = 1 > offsetCurrent ? 1 : offsetCurrent;

               // 4. number of pixels remaining
               numberOfPixels -= offsetCurrent;

               // 5. limit final position to the remaining pixels for the total distance to move.
               if (0.0 > numberOfPixels) { offsetCurrent += numberOfPixels; }

               // 6. save this location 
               _locationOffsetsByFrame.Enqueue(offsetCurrent);
            }
         }

         private void DoPageUp(object notUsed)
         {
            if (null == _locationOffsetsByFrame) { ScrollingComplete(); return; }
            if (0 < _locationOffsetsByFrame.Count)
            {
               int nextPixelMove = (int)Math.Round(_locationOffsetsByFrame.Dequeue());
               _browser.DocumentTopLocation += nextPixelMove;
            }
            if (1 > _locationOffsetsByFrame.Count)
            {
               _locationOffsetsByFrame = null;
               ScrollingComplete();
            }
         }

         private void DoPageDown(object notUsed)
         {
            if (null == _locationOffsetsByFrame) { ScrollingComplete(); return; }
            if (0 < _locationOffsetsByFrame.Count)
            {
               int nextPixelMove = (int)Math.Round(_locationOffsetsByFrame.Dequeue());
               _browser.DocumentTopLocation -= nextPixelMove;
            }
            if (1 > _locationOffsetsByFrame.Count)
            {
               _locationOffsetsByFrame = null;
               ScrollingComplete();
            }
         }

         private void ScrollingComplete()
         {
            if (null != _timer)
            {
               _timer.Stop();
               _timer = null;
            }
            RaiseScrollingEnded();
         }

         private void RaiseScrollingEnded()
         {
            if (null == ScrollingEnded) { return; }
            foreach (EventHandler<EventArgs> h in ScrollingEnded.GetInvocationList())
            {
               try { _scrolled.BeginInvoke((EventHandler)((sender, e) => h(sender, e)), this, new EventArgs()); }
               catch { }
            }
         }

         #endregion Private Methods
         #endregion Methods
         #region Events

         #region Public Events
         public event EventHandler<EventArgs> ScrollingEnded;
         #endregion Public Events

         #endregion Events

         #region Methods
         #region Public Methods
         public void PageUp()
         {
            if (null != _timer) { _timer.Stop(); }
            CreateOffsetsQueue(true);

            // 2. launch the loop and ongoing Timer.Tick
            _timer = new Timer();
            _timer.Interval = (int)Math.Round(1000.0 / _FRAMES_PER_SECOND);
            _timer.Tick += new EventHandler((sender, e) => { DoPageUp(null); });
            _timer.Start();
            DoPageUp(null);
         }

         public void PageDown()
         {
            // 1. after the successful call to start scrolling PageDown, spin up an Offsets queue or List that will describe
            // - the exact # of pixels, by offsets, that the browser will move to complete the scrolling.
            if (null != _timer) { _timer.Stop(); }
            CreateOffsetsQueue(false);
            
            // 2. launch the loop and ongoing Timer.Tick
            _timer = new Timer();
            _timer.Interval = (int)Math.Round(1000.0 / _FRAMES_PER_SECOND);
            _timer.Tick += new EventHandler((sender, e) => { DoPageDown(null); });
            _timer.Start();
            DoPageDown(null);
         }

         public void Stop()
         {
            // 1. send the scroll terminated event.
            ScrollingComplete();
         }
         #endregion Public Methods
         #endregion Methods
      }
   }
}
