/*
 * Contract for a duplex greeting preview: set it up from a Navigator, pick its size and
 * orientation, generate the image, and signal OnPreviewImageReady.
 */
using System;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Interface specification
	/// </summary>
	public interface ICreateDuplexGreetingPreview
	{
		void Init( Navigator navigator );
		void GeneratePreviewImage();
		bool PreviewShouldBeLandscape { get; }
		Size GetDesiredPreviewSize();
		void SetPreviewSize( int w, int h );

		void Dispose();

		event EventHandler OnPreviewImageReady;
	}
}
