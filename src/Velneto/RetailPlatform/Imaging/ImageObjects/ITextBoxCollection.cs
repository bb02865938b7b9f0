using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// collection of textbox. impleting a collection to allow flipping the dirty flag.
    /// </summary>
    public interface ITextBoxCollection : IList<ITextBox>, ICloneable
    {
        /// <summary/>
        bool Dirty { get; set; }
        /// <summary/>
        IEnumerable<ITextBoxLayoutInfo> TextBoxLayoutInfos { get; }

        /// <summary>
        /// while setting this disables all the other one
        /// </summary>
        bool AllOutsideTextBoxesEnabled { set; }
        /// <summary>
        /// while setting this disables all the other one
        /// </summary>
        bool AllInsideTextBoxesEnabled { set; }

        /// <summary>
        /// set or get whether all of the TextBoxes are enabled (that is not visible=false) 
        /// </summary>
        bool AllTextBoxesEnabled { get; set; }

        /// <summary>
        /// true if there is at least one textbox which enabled
        /// </summary>
        bool SomeTextBoxesEnabled { get; }

        /// <summary>
        /// Init the text boxes and other stuff
        /// </summary>
        void InitTextBoxes();

        /// <summary>
        /// Clip the textboxs
        /// </summary>
        /// <param name="textBoxRois">input holes rois to clip within</param>
        /// <param name="bMustBeVisibleToBeClipped">optional param that indicates whether or not textbox must be visible
        /// in order to be clipped - default is true</param>
        void ClipTextBoxes(ITextBoxRois[] textBoxRois, bool bMustBeVisibleToBeClipped = true);
    }

 }
