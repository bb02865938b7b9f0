/**	@file IProductCompoundInputExtensions.cs
*******************************************************************************
*
*	@brief Implements Extensions for IProductCompoundInput
*
*
*******************************************************************************/


namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public static class IProductCompoundInputExtensions
    {

        /// <summary>
        /// Sets the Caption Text Box's Visibility based on the state of the
        /// ini file
        /// </summary>
        /// <param name="input">this IProductCompoundInput</param>
        /// <param name="suggestCaptionsBeVisible">State of the Ini file</param>
        public static void SetCaptionTextBoxVisibleByDefault(this IProductCompoundInput input, bool suggestCaptionsBeVisible)
        {
            if (input == null)
            {
                return;
            }

            ITextBoxCollection textBoxes = input.TextBoxes;
            if (textBoxes == null)
            {
                return;
            }

            foreach (ITextBox tb in textBoxes)
            {
                TextBoxType? tbType = tb.TypeOfTextBox;
                if (tbType == TextBoxType.Caption && tbType.HasValue)
                {
                    tb.VisibleByDefault = suggestCaptionsBeVisible;
                }
            }
        }

    }
}
