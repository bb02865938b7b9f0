using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// The setup of the picture (movie) DVD: how many pictures, slides and copies a DVD takes, its format (NTSC, PAL),
	/// its movie's name and theme, and its index print and cover sheet; kept under PictureDVDSettings
	/// (ranges under PictureDVDSettingsPrivate), like SetupPictureCD.
	/// </summary>
	public class SetupPictureDVD : IDVDHelper
	{
		private const string Key = @"PictureDVDSettings";
		private const string RangeKey = @"PictureDVDSettingsPrivate";

		public string MakeIndexPrint
		{
			get { return Cfg.GetString(Key + @"\IndexPrint", "MakeIndexPrint", ""); }
			set { Cfg.SetString(Key + @"\IndexPrint", "MakeIndexPrint", value); }
		}

		public string MakeCoverSheet
		{
			get { return Cfg.GetString(Key + @"\CoverSheet", "MakeCoverSheet", ""); }
			set { Cfg.SetString(Key + @"\CoverSheet", "MakeCoverSheet", value); }
		}

		public int MaxPictures
		{
			get { return Cfg.GetInt(Key + @"\Pictures", "MaxPictures", 0); }
			set { Cfg.SetInt(Key + @"\Pictures", "MaxPictures", value); }
		}

		public string DVDFormat
		{
			get { return Cfg.GetString(Key + @"\Format", "DVDFormat", "NTSC"); }
			set { Cfg.SetString(Key + @"\Format", "DVDFormat", value); }
		}

		public int MaxDVDCopies
		{
			get { return Cfg.GetInt(Key + @"\DVDs", "MaxDVDCopies", 0); }
			set { Cfg.SetInt(Key + @"\DVDs", "MaxDVDCopies", value); }
		}

		public int MaxPicturesSlide
		{
			get { return Cfg.GetInt(Key + @"\Slides", "MaxPicturesSlide", 0); }
			set { Cfg.SetInt(Key + @"\Slides", "MaxPicturesSlide", value); }
		}

		/// <summary>The number of pictures a movie is best made of.</summary>
		public int Optimal_DVDMoviePictures
		{
			get { return Cfg.GetInt(Key + @"\Movie", "OptimalPictures", 0); }
			set { Cfg.SetInt(Key + @"\Movie", "OptimalPictures", value); }
		}

		public string DVD_MovieName
		{
			get { return Cfg.GetString(Key + @"\Movie", "MovieName", ""); }
			set { Cfg.SetString(Key + @"\Movie", "MovieName", value); }
		}

		public string DVD_MovieThemeName
		{
			get { return Cfg.GetString(Key + @"\Movie", "MovieThemeName", ""); }
			set { Cfg.SetString(Key + @"\Movie", "MovieThemeName", value); }
		}

		/// <summary>Whether the movie pans and zooms over each picture.</summary>
		public bool AutoZoomEnabled
		{
			get { return Cfg.GetBool(Key + @"\Movie", "AutoZoomEnabled", false); }
			set { Cfg.SetBool(Key + @"\Movie", "AutoZoomEnabled", value); }
		}

		/// <summary>Whether the customer previews the whole movie (else its beginning).</summary>
		public bool FullMoviePreview
		{
			get { return Cfg.GetBool(Key + @"\Movie", "FullMoviePreview", false); }
			set { Cfg.SetBool(Key + @"\Movie", "FullMoviePreview", value); }
		}

		/// <summary>The longer side, in pixels, of the subsampled copies of the pictures the movie is made of
		/// (by default the DVD frame's width).</summary>
		public int LongDimensionInPixels
		{
			get { return Cfg.GetInt(Key + @"\Movie", "LongDimensionInPixels", 720); }
		}

		/// <summary>The smallest longer side, in pixels, that a picture's subsampled copy may have.</summary>
		public int MinLongDimensionInPixels
		{
			get { return Cfg.GetInt(Key + @"\Movie", "MinLongDimensionInPixels", 360); }
		}

		public int Least_MaxPictures
		{
			get { return Cfg.GetInt(RangeKey + @"\Pictures", "LeastPictures", 0); }
			set { Cfg.SetInt(RangeKey + @"\Pictures", "LeastPictures", value); }
		}

		public int Most_PicturesSlide
		{
			get { return Cfg.GetInt(RangeKey + @"\Slides", "MostPicturesSlide", 0); }
			set { Cfg.SetInt(RangeKey + @"\Slides", "MostPicturesSlide", value); }
		}
	}

	/// <summary>
	/// The setup of the archive DVD: the picture DVD's settings under ArchiveDVDSettings, and over how many DVDs
	/// an archive may span.
	/// </summary>
	public class SetupArchiveDVD : IDVDHelper
	{
		private readonly string Key = @"ArchiveDVDSettings";

		public SetupArchiveDVD()
		{
		}

		/// <summary>The setup of this archive product: its settings are under &lt;product&gt;Settings.</summary>
		public SetupArchiveDVD(string product)
		{
			if (!string.IsNullOrEmpty(product))
				Key = product + "Settings";
		}

		public string MakeIndexPrint
		{
			get { return Cfg.GetString(Key + @"\IndexPrint", "MakeIndexPrint", ""); }
			set { Cfg.SetString(Key + @"\IndexPrint", "MakeIndexPrint", value); }
		}

		public string MakeCoverSheet
		{
			get { return Cfg.GetString(Key + @"\CoverSheet", "MakeCoverSheet", ""); }
			set { Cfg.SetString(Key + @"\CoverSheet", "MakeCoverSheet", value); }
		}

		public int MaxPictures
		{
			get { return Cfg.GetInt(Key + @"\Pictures", "MaxPictures", 0); }
			set { Cfg.SetInt(Key + @"\Pictures", "MaxPictures", value); }
		}

		public string DVDFormat
		{
			get { return Cfg.GetString(Key + @"\Format", "DVDFormat", "NTSC"); }
			set { Cfg.SetString(Key + @"\Format", "DVDFormat", value); }
		}

		public int MaxDVDCopies
		{
			get { return Cfg.GetInt(Key + @"\DVDs", "MaxDVDCopies", 0); }
			set { Cfg.SetInt(Key + @"\DVDs", "MaxDVDCopies", value); }
		}

		public int MaxPicturesSlide
		{
			get { return Cfg.GetInt(Key + @"\Slides", "MaxPicturesSlide", 0); }
			set { Cfg.SetInt(Key + @"\Slides", "MaxPicturesSlide", value); }
		}

		public int MaxDVDsToSpan
		{
			get { return Cfg.GetInt(Key + @"\DVDs", "MaxDVDsToSpan", 0); }
			set { Cfg.SetInt(Key + @"\DVDs", "MaxDVDsToSpan", value); }
		}
	}

	/// <summary>The setup of the archive USB drive: its copies and over how many drives an archive may span (ArchiveUSBSettings).</summary>
	public class SetupArchiveUSB : IUSBHelper
	{
		private readonly string Key = @"ArchiveUSBSettings\USBs";

		public SetupArchiveUSB()
		{
		}

		/// <summary>The setup of this archive product: its settings are under &lt;product&gt;Settings\USBs.</summary>
		public SetupArchiveUSB(string product)
		{
			if (!string.IsNullOrEmpty(product))
				Key = product + @"Settings\USBs";
		}

		public int MaxUSBCopies
		{
			get { return Cfg.GetInt(Key, "MaxUSBCopies", 0); }
			set { Cfg.SetInt(Key, "MaxUSBCopies", value); }
		}

		public int MaxUSBsToSpan
		{
			get { return Cfg.GetInt(Key, "MaxUSBsToSpan", 0); }
			set { Cfg.SetInt(Key, "MaxUSBsToSpan", value); }
		}
	}
}
