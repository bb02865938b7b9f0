namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary/>
	public enum TextBoxDockingEdge
	{
		/// <summary/>
		Bottom,
		/// <summary/>
		Top,
		/// <summary/>
		Left,
		/// <summary/>
		Right,
		/// <summary/>
		TopLeft,
		/// <summary/>
		TopRight,
		/// <summary/>
		BottomLeft,
		/// <summary/>
		BottomRight
    }
}
