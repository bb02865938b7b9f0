/*
 * Copies the product input's optional Priority and Emphasis values onto the image as named
 * attributes and reports whether that ran. Priority is stored as a double and Emphasis as an int.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.NGLU;

namespace Velneto.RetailPlatform.NGLUMetadata
{
    class NGLUImageAnalysisMetadata : NGLU.NGLUImagePlugin
    {
        public override bool PerformAnalysis(INGLUImage ngluImage, List<NGLU.NGLUTextBox> ngluTextBox)
        {
            bool bIsOk = false;

            try
            {


                // Without an image or its product input nothing is written and the result stays
                // false.
                if ((null != ngluImage) && null != ngluImage.ProductInput)
                {
                    // Each value is written only when present, so a missing one leaves its
                    // attribute unset.
                    if (ngluImage.ProductInput.Priority != null)
                    {
                        double nValue = (double)ngluImage.ProductInput.Priority;
                        ngluImage.SetAttribute("Priority", nValue);
                    }
                    if (ngluImage.ProductInput.Emphasis != null)
                    {
                        int nValue = (int)ngluImage.ProductInput.Emphasis;
                        ngluImage.SetAttribute("Emphasis", nValue);
                    }

   
                    // Reached only after both writes succeed, so an exception from SetAttribute
                    // returns false.
                    bIsOk = true;
                }

                
            }
            catch (System.Exception exc)
            {
                 
            }
            return bIsOk;
        }
    }
}
