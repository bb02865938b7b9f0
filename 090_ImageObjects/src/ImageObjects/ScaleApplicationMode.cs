namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    public enum ScaleApplicationMode
	{
		/// <summary/>
		ApplyToParentWidth = 0,
		/// <summary/>
		ApplyToParentHeight = 1,
		/// <summary/>
		ApplyToParentShortSide = 2,
		/// <summary/>
		NotScalable = 3,
        /// <summary/>
        ApplyToParentShortSideNoRenderMax = 4,
		/// <summary/>
		IgnoreUseWidthAndHeight = 5
	}
}
