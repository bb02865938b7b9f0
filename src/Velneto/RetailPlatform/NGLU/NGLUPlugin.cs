using System;
using System.Collections.Generic;
using System.Linq;



namespace Velneto.RetailPlatform.NGLU
{
  /// <summary>
  /// Base class for a Velneto NGLU Image Plugin
  /// NOTE: NGLUImagePlugin object is obsolete.  Intent was to provide
  ///       a common base interface from which all image processing
  ///       plugins could derive.  But no generic processes were
  ///       needed and it was deemed obsolete.
  /// </summary>
  public class NGLUImagePlugin : NGLUPlugin, INGLUImagePlugin
  {
    #region INGLUImagePlugin Members
    /// <summary>
    /// Analyze the image passed in
    /// </summary>
    /// <param name="ngluImage"></param>
    public virtual Boolean PerformAnalysis(INGLUImage ngluImage, List<NGLUTextBox> ngluTextBox)
    {
      return false;
    }


    #endregion
  }
}
