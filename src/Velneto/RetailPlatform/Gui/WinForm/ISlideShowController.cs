using System;
using System.Drawing;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// Handler of a SlideShowControl event: the control and the slide or hot spot concerned.
	/// </summary>
	public delegate void SlideShowEventHandler(SlideShowControl sender, string arg);

	/// <summary>
	/// Asks the client for the text of a slide's message (slides marked ClientSuppliesText).
	/// </summary>
	public delegate void ClientTextNeeded(string slideShowName, string slideName, string messageName, string language, ref string text);

	/// <summary>
	/// What a SlideShowControl shows: the slide show's slides in turn, each with its images, texts,
	/// hot spots, transition, duration and audio.
	/// </summary>
	public interface ISlideShowController
	{
		string CurrentSlideShow { set; }
		string CurrentSlideShowFirstSlide { get; }
		string CurrentSlide { set; }
		string CurrentSlideTransition { get; }
		float CurrentSlideFadeIncrement { get; }
		bool CurrentSlideIsCachePoint { get; }
		bool CurrentSlideFromCachePoint { get; }
		int CurrentSlideDuration { get; }
		string CurrentSlideNextSlide { get; }
		int CurrentSlideNumberOfImages { get; }
		Image GetCurrentSlideImage(int index);
		void DoneWithSlideImage(Image img);
		void DoneWithTextFont(Font font);
		RectangleF GetCurrentSlideImageRect(int index);
		int CurrentSlideNumberOfTexts { get; }
		string GetCurrentSlideText(int index);
		RectangleF GetCurrentSlideTextRect(int index);
		Color GetCurrentSlideTextColor(int index);
		ContentAlignment GetCurrentSlideTextAlign(int index);
		Font GetCurrentSlideTextFont(int index);
		int GetCurrentSlideTextOpacity(int index);
		int CurrentSlideNumberOfHotSpots { get; }
		RectangleF GetCurrentSlideHotSpotRect(int index);
		string GetCurrentSlideHotSpotName(int index);
		bool CurrentSlideStartsAudio { get; }
		string CurrentSlideAudioFileName { get; }
		bool CurrentSlideWaitsForAudio { get; }
		void LogMessage(string message);
	}

	/// <summary>
	/// A slide show controller that also gives the part of each image to show.
	/// </summary>
	public interface ISlideShowController2
	{
		RectangleF GetCurrentSlideImageSourceRect(int index);
	}

	/// <summary>
	/// A slide show controller whose slides have a launch hot spot drawn with an image and a text.
	/// </summary>
	public interface ISlideShowController3 : ISlideShowController
	{
		bool DrawHotSpotRect { get; set; }
		RectangleF CurrentSlideHotSpotRect { get; set; }
		RectangleF CurrentSlideHotSpotTextRect { get; set; }
		Image CurrentHotSpotImage { get; set; }
		string CurrentHotSpotText { get; set; }
		Color LaunchTextColor { get; set; }
		int GetSetCurrentSlideNumberOfHotSpots { get; set; }
		int NumberOfCurrentSlides { get; }
	}
}
