/*
 * Measures text layout with an ImaTextMeasurement library object: whether a string fits a box, the
 * smallest box height for a font, and the largest font size that fits a box. Every measuring
 * method follows the same path. It creates one canvas and one text box on first use, or resizes
 * them on later calls, then sets the text, font and style and asks the library for a single
 * result. All three methods share those two ids, so they are reused across calls until Dispose
 * deletes the canvas. On a failed step or an exception, each method returns early and its out
 * values keep the defaults set at its start.
 */
using System;
using System.Drawing;
using ImaTextMeasurementCSLib;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// Holds unmanaged-side canvas state between calls, so one instance should be disposed when
    /// measuring is done.
    /// </summary>
    public class ImaTextMeasurer:
        System.IDisposable
    {
        /// <summary>
        /// -1 means no canvas exists yet. Any of the three measuring methods can create it, and
        /// after that it is only resized.
        /// </summary>
        private int mCanvasId = -1;
        /// <summary>
        /// -1 means no text box exists yet. The id is only meaningful together with mCanvasId.
        /// </summary>
        private int mTextBoxId = -1;
        private ImaTextMeasurementCSLib.ImaTextMeasurement mMeasurer;

        public ImaTextMeasurer()
        {
            mMeasurer = new ImaTextMeasurementCSLib.ImaTextMeasurement();
        }

        private bool mDisposed=false;
        /// <summary>
        /// Dispose method to Dispose the disposable resource
        /// </summary>
        public void Dispose()
        {
            // Dispose of the resources, but don't call GC's finalize.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Actual Dispose method using standard Pattern to dispose the resource
        /// </summary>
        /// <param name="disposing"> true - Dispose of the managed resources</param>
        protected virtual void Dispose(bool disposing)
        {
            // The flag is set before any cleanup, so a second Dispose call does nothing.
            if (!this.mDisposed)
            {
                this.mDisposed = true;
                if (disposing)
                {
                    // Dispose of resources held by this instance.
                    if (this.mMeasurer != null && mCanvasId > -1)
                    {
                        // The canvas is deleted only if one was created. Both ids return to -1,
                        // and the measurer reference is dropped.
                        mMeasurer.DeleteCanvas(mCanvasId);
                        mCanvasId = -1;
                        mTextBoxId = -1;
                        mMeasurer = null;
                    }
                }
            }
        }

        /// <summary>
        /// Sizes are in inches and the font supplies name, points and styles. For example, "Hello"
        /// in a 2 by 1 inch box reports how many characters and lines fit, and whether the text
        /// overflowed.
        /// </summary>
        public void MeasureString(string theText,
                                  Font font, 
                                  float widthInInches, 
                                  float heightInInches,
                                  bool wordWrap, 
                                  out int numCharsThatFit, 
                                  out int numLinesThatFit, 
                                  out bool truncated)
        {
            // These defaults are what the caller sees after any early return, including on empty
            // text, null font, a non-positive size or a failed library call.
            numCharsThatFit = 0;
            numLinesThatFit = 0;
            truncated = false;
            if (string.IsNullOrEmpty(theText))
                return;

            if (font == null)
                return;

            if (widthInInches <= 0f || heightInInches <= 0f)
                return;

            try
            {
                // The first call creates the canvas at the requested size. Later calls resize the
                // existing one instead. If a resize fails, the old id is kept, so the next call
                // tries to resize again.
                if (mCanvasId < 0)
                {
                    mCanvasId = mMeasurer.CreateCanvas((double)widthInInches, (double)heightInInches);
                    if (mCanvasId < 0)
                        return;
                }
                else
                {
                    // Re-use older object
                    bool success = mMeasurer.NewCanvasSize(mCanvasId, 
                                                            (double)widthInInches, 
                                                            (double)heightInInches);
                    if (!success)
                        return;
                }

                // The text box starts at 0,0 with the canvas size, so it covers the whole canvas.
                if (mTextBoxId < 0)
                {
                    mTextBoxId = mMeasurer.CreateTextBox(mCanvasId, 0.0, 0.0, 
                                                    (double)widthInInches, 
                                                    (double)heightInInches);
                    if (mTextBoxId < 0)
                        return;
                }
                else
                {
                    bool success = mMeasurer.NewTextBoxSize(mCanvasId, mTextBoxId, 0.0, 0.0, 
                                                            (double)widthInInches, 
                                                            (double)heightInInches);
                    if (!success)
                        return;
                }

                // Each setter's result is checked up to WordWrap. The style calls after it do not
                // stop the method.
                bool iSuccess = mMeasurer.Text(mCanvasId, mTextBoxId, theText);
                if (!iSuccess)
                    return;

                iSuccess = mMeasurer.FontName(mCanvasId, mTextBoxId, font.Name);
                if (!iSuccess)
                    return;

                iSuccess = mMeasurer.FontSize(mCanvasId, mTextBoxId, font.SizeInPoints);
                if (!iSuccess)
                    return;

                iSuccess = mMeasurer.WordWrap(mCanvasId, mTextBoxId, wordWrap);
                if (!iSuccess)
                    return;

                iSuccess = mMeasurer.Bold(mCanvasId, mTextBoxId, font.Bold);
                iSuccess = mMeasurer.Italic(mCanvasId, mTextBoxId, font.Italic);
                iSuccess = mMeasurer.UnderScore(mCanvasId, mTextBoxId, font.Underline);
                iSuccess = mMeasurer.StrikeThrough(mCanvasId, mTextBoxId, font.Strikeout);
				// MeasureString passes 1 here, while the other two methods pass 0.
				iSuccess = mMeasurer.AutoFitMargin(mCanvasId, mTextBoxId, 1);



                // The library's return value becomes truncated. The character and line counts come
                // back through the ref arguments, which start at 0.
                truncated = mMeasurer.MeasureText(mCanvasId, mTextBoxId, ref numCharsThatFit, ref numLinesThatFit);
                return;
            }            
            catch(Exception ex)
            {
                string str = ex.ToString();
            }
            return;
        }

		/// <summary>
		/// This text is used to determine minimal box height
		/// </summary>
		/// <param name="widthInInches"></param>
		/// <param name="heightInInches"></param>
		/// <param name="minHeightInInches"></param>
		public void MinTextBoxHeight(Font font, double widthInInches, double heightInInches, out double minHeightInInches)
        {
			// The caller's height is the result unless the library overwrites it. Any early return
			// or exception therefore reports the input height unchanged.
			minHeightInInches = heightInInches;

            if (font == null)
                return;

            // Unlike MeasureString, width and height are not checked before they reach the
            // library.
            try
            {
                if (mCanvasId < 0)
                {
                    mCanvasId = mMeasurer.CreateCanvas((double)widthInInches, (double)heightInInches);
                    if (mCanvasId < 0)
                        return;
                }
                else
                {
                    // Re-use older object
                    bool success = mMeasurer.NewCanvasSize(mCanvasId, widthInInches, heightInInches);
                    if (!success)
                        return;
                }

                if (mTextBoxId < 0)
                {
                    mTextBoxId = mMeasurer.CreateTextBox(mCanvasId, 0.0, 0.0,
                                                    (double)widthInInches,
                                                    (double)heightInInches);
                    if (mTextBoxId < 0)
                        return;
                }
                else
                {
                    bool success = mMeasurer.NewTextBoxSize(mCanvasId, mTextBoxId, 0.0, 0.0,
                                                            widthInInches,
                                                            heightInInches);
                    if (!success)
                        return;
                }

                bool iSuccess = mMeasurer.FontName(mCanvasId, mTextBoxId, font.Name);
                if (!iSuccess)
                    return;

                iSuccess = mMeasurer.FontSize(mCanvasId, mTextBoxId, font.SizeInPoints);
                if (!iSuccess)
                    return;
				
				// The box holds the fixed text "A", so the result depends on the font and the box
				// width, not on any caller text.
				iSuccess = mMeasurer.Text(mCanvasId, mTextBoxId, "A");
                if (!iSuccess)
                    return;

                iSuccess = mMeasurer.Bold(mCanvasId, mTextBoxId, font.Bold);
                iSuccess = mMeasurer.Italic(mCanvasId, mTextBoxId, font.Italic);
                iSuccess = mMeasurer.UnderScore(mCanvasId, mTextBoxId, font.Underline);
                iSuccess = mMeasurer.StrikeThrough(mCanvasId, mTextBoxId, font.Strikeout);
				iSuccess = mMeasurer.AutoFitMargin(mCanvasId, mTextBoxId, 0);

                // The library writes the minimal height through the ref argument, which starts as
                // the caller's height.
                mMeasurer.MinTextBoxHeight(mCanvasId, mTextBoxId, ref minHeightInInches);
                return;
            }
            catch (Exception ex)
            {
                string str = ex.ToString();
            }
            return;
        }

		/// <summary>
		/// This text is used to determine the largest font size that fits the box.
		/// </summary>
		/// <param name="widthInInches"></param>
		/// <param name="heightInInches"></param>
		/// <param name="maxFontSize"></param>
		public void MaxFontSizeInTextBox(Font font, double widthInInches, double heightInInches, out double maxFontSize)
		{
			// The default is the font's current size in points, or 0 when font is null. A 12-point
			// font reports 12 unless the library writes a different value.
			maxFontSize = (font != null) ? font.SizeInPoints : 0;

			if (font == null)
				return;

            try
            {
                if (mCanvasId < 0)
                {
                    mCanvasId = mMeasurer.CreateCanvas((double)widthInInches, (double)heightInInches);
                    if (mCanvasId < 0)
                        return;
                }
                else
                {
                    // Re-use older object
                    bool success = mMeasurer.NewCanvasSize(mCanvasId, widthInInches, heightInInches);
                    if (!success)
                        return;
                }

                if (mTextBoxId < 0)
                {
                    mTextBoxId = mMeasurer.CreateTextBox(mCanvasId, 0.0, 0.0,
                                                    (double)widthInInches,
                                                    (double)heightInInches);
                    if (mTextBoxId < 0)
                        return;
                }
                else
                {
                    bool success = mMeasurer.NewTextBoxSize(mCanvasId, mTextBoxId, 0.0, 0.0,
                                                            widthInInches,
                                                            heightInInches);
                    if (!success)
                        return;
                }

                bool iSuccess = mMeasurer.FontName(mCanvasId, mTextBoxId, font.Name);
                if (!iSuccess)
                    return;

                iSuccess = mMeasurer.FontSize(mCanvasId, mTextBoxId, font.SizeInPoints);
                if (!iSuccess)
                    return;

                iSuccess = mMeasurer.Text(mCanvasId, mTextBoxId, "A");
                if (!iSuccess)
                    return;

                iSuccess = mMeasurer.Bold(mCanvasId, mTextBoxId, font.Bold);
                iSuccess = mMeasurer.Italic(mCanvasId, mTextBoxId, font.Italic);
                iSuccess = mMeasurer.UnderScore(mCanvasId, mTextBoxId, font.Underline);
                iSuccess = mMeasurer.StrikeThrough(mCanvasId, mTextBoxId, font.Strikeout);
				iSuccess = mMeasurer.AutoFitMargin(mCanvasId, mTextBoxId, 0);

                // The largest fitting size comes back through the ref argument, which starts at
                // the font's own size.
                mMeasurer.MaxFontSizeInTextBox(mCanvasId, mTextBoxId, ref maxFontSize);
                return;
            }
            catch (Exception ex)
            {
                string str = ex.ToString();
            }
            return;
        }

    }
}
