using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.Config;
using System.Text;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.RetailPlatform.ContentAccessor
{
	public class Creative : ICreative
	{
		public Creative(AssetGroup assetGroup, CreativeResolution resolution, string localFolder, string language)
		{
			if (assetGroup == null)
				throw new ContentAccessorException(ContentAccessorError.MISSING_ASSET,
				                                   "Creative ctor was not given an AssetGroup");

			if (assetGroup.AssetInfos == null || assetGroup.AssetInfos.Length == 0)
				throw new ContentAccessorException(ContentAccessorError.MISSING_ASSET,
				                                   "Creative ctor was given an AssetGroup that had a null or empty AssetInfos");

			// reminder: must set mLanguageCultureExtension before examining mCtsFile
			mLanguageCultureExtension = GetLanguageCultureExtension(language);

			// pull out info from CTS asset:
			AssetInfo ctsAsset = GetCtsAssetInfo(assetGroup);
			Type = (CreativeType) Enum.Parse(typeof(CreativeType),ctsAsset.Description);
			Resolution = resolution;
			SpecFileName = StripPrefix(ctsAsset.URL);
			mOrigFolder = Path.GetDirectoryName(SpecFileName);
			
            mAdditionalAssets = GetAdditionalAssets(assetGroup);
			ExternalFileRefs = new List<string>();
			LocalFolder = localFolder;
			mCtsFile = ReadCTSFile(SpecFileName);
			mCanvas = mCtsFile.Canvas[0];

			Width = Double.Parse(mCanvas.Width, CultureInfo.InvariantCulture);
			Height = Double.Parse(mCanvas.Height, CultureInfo.InvariantCulture);
			NumFixedImageHoles = CountImageHoles(mCanvas);
			NumImageHoles = NumFixedImageHoles;

			for (int i = 0;  i < NumFixedImageHoles;  ++i)
			{
				Layer layer = GetImageHoleLayer(mCanvas, i);
				mImageHoleLayers.Add(layer);
				IImageHoleAttrs attrs = new ImageHoleAttrs(mCanvas, layer);
				mFixedImageHoleRois.Add(attrs.RegionOfInterest);
				mImageHoleAttrs.Add(null);	// we'll lazily create this if asked
			}
			InitFloatingImageHoleAreas();

			NumTextHoles = CountTextHoles(mCanvas);
			for (int i = 0;  i < NumTextHoles;  ++i)
			{
				Layer layer = GetTextHoleLayer(mCanvas, i);
				mTextHoleLayers.Add(layer);
				mTextHoleAttrs.Add(new TextHoleAttrs(mCanvas, layer, mLanguageCultureExtension));
			}

			ValidateAssets();

			bool FixedTextWasAdjusted = AdjustFixedText();

			// If we made any changes here to the CtsFile or to the assets, we'll need to
			// remove the reference to the original, and to make a new local copy.  We do
			// this now to save a roundtrip, just in case the client wants to do that later.
			if (FixedTextWasAdjusted)
				InitLocalFolder();
		}

		public CreativeType Type
		{ get; internal set; }

		public CreativeResolution Resolution
		{ get; internal set; }

		private static ICtsFileIO mCtsFileIO = null;
		internal static ICtsFileIO CtsFileIO
		{
			get
			{
				if (mCtsFileIO == null)
					mCtsFileIO = new CtsFile();
				return mCtsFileIO;
			}
			set
			{
				mCtsFileIO = value;
			}
		}
		// This redirect method is to allow NUnit tests to mock ICtsFileIO
		internal CTSFile ReadCTSFile(string pathname)
		{
			return CtsFileIO.ReadFile(pathname);
		}

		// This redirect method is to allow NUnit tests to mock ICtsFileIO
		internal void WriteCTSFile(CTSFile ctsfile, string pathname)
		{
			CtsFileIO.WriteFile(ctsfile, pathname);
		}

		public string SpecFileName
		{ get; internal set; }

		public List<string> ExternalFileRefs
		{ get; internal set; }

		public string LocalFolder
		{ get; internal set; }

		public double Width
		{ get; internal set; }

		public double Height
		{ get; internal set; }

		public string BackgroundImagePath
		{ get; internal set; }

		public int NumImageHoles
		{ get; internal set; }

		public int NumFixedImageHoles
		{ get; internal set; }

		public Roi ImageHoleRoi(int index)
		{
			if (index < NumFixedImageHoles)
				return mFixedImageHoleRois[index];
			return mImageHoleAttrs[index].RegionOfInterest;
		}

		public IImageHoleAttrs ImageHoleAttrs(int index)
		{
			if (mImageHoleAttrs[index] == null)
				mImageHoleAttrs[index] = new ImageHoleAttrs(mCanvas, mImageHoleLayers[index]);
			return mImageHoleAttrs[index];
		}

		public Roi[] FloatingImageHoleAreas
		{ get; internal set; }

		public int AddFloatingImageHole(Roi roi, IImageHoleAttrs attrs)
		{
			int floatingIndex = NumImageHoles - NumFixedImageHoles;

			// floatingIndex is the index for the new floating image hole -- make it
			// 			match the other floating image holes:
			double width = Double.Parse(mCanvas.Width, CultureInfo.InvariantCulture);
			double height = Double.Parse(mCanvas.Height, CultureInfo.InvariantCulture);
			Layer layer = new Layer();
			layer.Label = "FloatingLayer" + floatingIndex;
			layer.Width = (roi.Width * width).ToString(CultureInfo.InvariantCulture);
			layer.Height = (roi.Height * height).ToString(CultureInfo.InvariantCulture);
			layer.XOffset = (roi.XLoc * width).ToString(CultureInfo.InvariantCulture);
			layer.YOffset = (roi.YLoc * height).ToString(CultureInfo.InvariantCulture);
			layer.Item = new Image();
			((Image)(layer.Item)).Label = "FloatingImage" + floatingIndex;
			((Image)(layer.Item)).ImageSource = new ImageSource();
			((Image)(layer.Item)).ImageSource.Label = "FloatingSource" + floatingIndex;

			Layer[] newLayers = new Layer[mCanvas.Layer.Length + 1];
			Array.Copy(mCanvas.Layer, newLayers, mCanvas.Layer.Length);
			newLayers[mCanvas.Layer.Length] = layer;
			mCanvas.Layer = newLayers;
			mImageHoleLayers.Add(layer);
			mImageHoleAttrs.Add(new ImageHoleAttrs(roi, attrs));
			++NumImageHoles;

			if (!InitLocalFolder())
				WriteCTSFile(mCtsFile, SpecFileName);

			return NumImageHoles - 1;
		}

		public void RemoveFloatingImageHole(int index)
		{
			if (index < NumFixedImageHoles)
				throw new ArgumentException("index is not referring to a floating image hole", "index");
			if (index >= NumImageHoles)
				throw new ArgumentException("index greater than the total number of image holes ", "index");

			Layer[] newLayers = new Layer[mCanvas.Layer.Length - 1];
			int j = 0;
			for (int i = 0;  i < mCanvas.Layer.Length;  ++i)
				if (!Object.ReferenceEquals(mCanvas.Layer[i], mImageHoleLayers[index]))
					newLayers[j++] = mCanvas.Layer[i];
			mCanvas.Layer = newLayers;
			mImageHoleLayers.RemoveAt(index);
			mImageHoleAttrs.RemoveAt(index);
			--NumImageHoles;

			int n = 0;
			for (int i = NumFixedImageHoles; i < NumImageHoles; ++i)
			{
				Layer layer = mImageHoleLayers[i];
				layer.Label = "FloatingLayer" + (n);
				((Image)(layer.Item)).Label = "FloatingImage" + (n);
				((Image)(layer.Item)).ImageSource.Label = "FloatingSource" + (n);
				++n;
			}

			WriteCTSFile(mCtsFile, SpecFileName);
		}

		public int NumTextHoles
		{ get; internal set; }

		public Roi TextHoleRoi (int index)
		{
			return this.TextHoleAttrs(index).RegionOfInterest;
		}

		public ITextHoleAttrs TextHoleAttrs (int index)
		{
			return mTextHoleAttrs[index];
		}

		public void SetCaption(int index, string caption)
		{
			if (index < 0 || index >= NumTextHoles)
				throw new ArgumentOutOfRangeException("index", index, "must be 0 to " + NumTextHoles);

			((Text)mTextHoleLayers[index].Item).TheText = (caption ?? "");
			if (!InitLocalFolder())
				WriteCTSFile(mCtsFile, SpecFileName);
		}

		public string GetCaption(int index)
		{
			if (index < 0 || index >= NumTextHoles)
				throw new ArgumentOutOfRangeException("index", index, "must be 0 to " + NumTextHoles);

			string text = ((Text)mTextHoleLayers[index].Item).TheText;
			if (text == null)
				return "";
			return text;
		}

		// Async
		public void GetPrintRes(string cookie, object clientData,
		                        Action<string, object, ContentAccessorError> callback)
		{
			if (mGetPrintResCookies == null)
				mGetPrintResCookies = new CookieJar();
			mGetPrintResCookies.AddRef(cookie);

			// placeholder -- simulation of GetCreativeAtPrintRes where GetCreativeAtPrintRes is implemented:
			System.Threading.ThreadPool.QueueUserWorkItem((object dummy) => DoGetPrintRes(cookie,clientData,callback)); 
		}


		public void CancelGetPrintRes(string cookie)
		{
			if (mGetPrintResCookies != null)
			 	mGetPrintResCookies.Cancel(cookie);
		}


		protected AssetInfo GetCtsAssetInfo(AssetGroup assetGroup)
		{
			foreach (AssetInfo ainfo in assetGroup.AssetInfos)
			{
				if (ainfo != null && ainfo.Type == AssetType.LAYOUT)
					return ainfo;
			}
			throw new ContentAccessorException(ContentAccessorError.MISSING_ASSET, "No asset of type LAYOUT in asset group");
		}

		protected string[] GetAdditionalAssets(AssetGroup assetGroup)
		{
			List<string> assetPaths = new List<string>();
			foreach (AssetInfo ainfo in assetGroup.AssetInfos)
			{
				if (ainfo != null && ainfo.Type == AssetType.BACKGROUND_IMAGE && BackgroundImagePath == null)
					BackgroundImagePath = StripPrefix(ainfo.URL);
				if (ainfo != null && ainfo.Type != AssetType.LAYOUT && ainfo.Type != AssetType.INTERMEDIATE_FILE)
					assetPaths.Add(StripPrefix(ainfo.URL));
			}
			return assetPaths.ToArray();
		}

		// The ImageSource element is required, and has a required type of ImageFile,
		// which has a required attribute Pathname.  This method yells if any of these
		// aren't specified, or if one specified Pathname is not located in the 
		// mAdditionalAssets.

		protected void ValidateAssets()
		{
			string[] additionalAssetsFileNames = null;
			if (mAdditionalAssets != null)
			{
				// we'll make sure there are no leading/trailing spaces, and that it is lower case
				additionalAssetsFileNames = new string[mAdditionalAssets.Length];
				for (int i = 0;  i < mAdditionalAssets.Length;  ++i)
					additionalAssetsFileNames[i] =
					    mAdditionalAssets[i] == null ? null : Path.GetFileName(mAdditionalAssets[i]).ToLower();
			}

			foreach (Layer layer in mCanvas.Layer)
			{
				Image image = (layer.Item as Image);
				if (image != null)
					ValidateImageSource(image.ImageSource , additionalAssetsFileNames);
				if (layer.Mask != null)
					ValidateImageSource(layer.Mask.ImageSource , additionalAssetsFileNames);
			}
		}

		protected void ValidateImageSource(ImageSource imageSource, string[] additionalAssetsFileNames)
		{
			// situations where our operational assumption is ok:
			if (imageSource == null)
				return;
			if (imageSource.Item == null)
				return;
			ImageFile imageFile = (imageSource.Item as ImageFile);
			if (imageFile == null)
				return;

			// validate:

			if (String.IsNullOrEmpty(imageFile.Pathname))
				throw new ContentAccessorException(ContentAccessorError.MALFORMED_CTS_FILE, "null or empty PathName in ImageFile element");

			if (additionalAssetsFileNames == null  ||
				!additionalAssetsFileNames.Contains(Path.GetFileName(imageFile.Pathname).ToLower()))
			{
				throw new ContentAccessorException(ContentAccessorError.MISSING_ASSET,
						String.Format("PathName \"{0}\" in ImageFile element was not given as an asset", imageFile.Pathname));
			}
		}


		protected int CountImageHoles(Canvas canvas)
		{
			int count = 0;
			foreach (Layer layer in canvas.Layer)
				if (IsImageHole(layer))
					++count;
			return count;
		}

		protected int CountTextHoles(Canvas canvas)
		{
			int count = 0;
			foreach (Layer layer in canvas.Layer)
				if (IsTextHole(layer))
					++count;
			return count;
		}

		protected void InitFloatingImageHoleAreas()
		{
			// Check for explicit specification in the CTS file, first...
			string valuestr = null;
			if (mCanvas.Items != null)
			{
				MetaDatum metaDatum = GetMetaDatum(mCanvas.Items, "FloatingImageAreas");
				if (metaDatum != null)
					valuestr = metaDatum.Datum;
			}

			if (valuestr != null)
			{
				// parse it
				string[] subvals = valuestr.Split(semicolon, StringSplitOptions.RemoveEmptyEntries);
				if (subvals.Length == 0)
					throw new Exception(String.Format("Invalid FloatingImageAreas MetaDatum \"{0}\". " +
													  "Format should be x=value,y=value,w=value,h=value;x=value,y=value,w=value,h=value;...", valuestr));

				FloatingImageHoleAreas = new Roi[subvals.Length];
				for (int i = 0;  i < subvals.Length;  ++i)
				{
					string[] vals = subvals[i].Split(comma, StringSplitOptions.RemoveEmptyEntries);
					if (vals.Length != 4)
						throw new Exception(String.Format("Invalid FloatingImageAreas MetaDatum \"{0}\". " +
														  "Format should be x=value,y=value,w=value,h=value;x=value,y=value,w=value,h=value;...", valuestr));
					double x = ParseRoiValue(vals[0],"x") / Width;
					double y = ParseRoiValue(vals[1],"y") / Height;
					double w = ParseRoiValue(vals[2],"w") / Width;
					double h = ParseRoiValue(vals[3],"h") / Height;
					if (w == 0 || h == 0 || x+w > 1 || y+h > 1)
						throw new Exception(String.Format("Invalid FloatingImageAreas MetaDatum \"{0}\". " +
														  "(region extends outside bounds of canvas)", valuestr));
					FloatingImageHoleAreas[i] = new Roi(x, y, w, h);
				}
				return;
			}


			// if not in the CTS file, check the config file...
			string cfgpath = "ContentAccessor\\DefaultFloatingImageHoleAreas\\" + Type;
			string cfgname = (Width >= Height) ? "Landscape" : "Portrait";
			if (Cfg.ValueExists(cfgpath, cfgname))
			{
				string cfgval = Cfg.GetString(cfgpath, cfgname);
				if (cfgval.Length > 0)
				{
					string[] subvals = cfgval.Split(semicolon, StringSplitOptions.RemoveEmptyEntries);
					FloatingImageHoleAreas = new Roi[subvals.Length];
					for (int i = 0;  i < subvals.Length;  ++i)
						FloatingImageHoleAreas[i] = Roi.Parse(subvals[i]);
				}
				return;
			}


			// if no config spec for this, then there's no floating image holes, give a canned response...
			FloatingImageHoleAreas = new Roi[0];
		}
		protected double ParseRoiValue(string val, string lhs)
		{
			string[] sides = val.Split('=');
			if (sides.Length != 2  ||  sides[0] != lhs)
				throw new Exception(String.Format("Failed to parse \"{0}\" (expected a string of the form \"{1}=value\")", val, lhs));

			double ret = Double.Parse(sides[1]);
			if (ret < 0)
				throw new Exception(String.Format("Failed to parse \"{0}\" (value must be greater than or equal to 0.0)", val));
			return ret;
		}


		protected bool AdjustFixedText()
		{
			bool WasAdjusted = false;
			// go through each Text layer and do any needed localization
			foreach (Layer layer in mCanvas.Layer)
			{
				if (!IsTextHole(layer))
				{
					Text text = (layer.Item as Text);
					if (text != null)
					{
						WasAdjusted |= TextLayerLocalizer.Localize(layer, mLanguageCultureExtension, false);
						// TextLayerLocalizer.Localize returns true or false, so you don't need an if here.
						// Text holes also need localization, but we don't want to do it here.  We want to do
						// it in TextHoleAttrs, so it happens whenever any new TextHoleAttrs are created.
						// We take its return value just so we can to return it as the whole thing's return value.
						if (Velneto.RetailPlatform.ContentAccessor.TextHoleAttrs.ReplaceNewLineTokens(ref text.TheText))
							WasAdjusted = true;
					}
				}
			}

			if (WasAdjusted)
				return true;

			return false;
		}

		protected virtual string GetLanguageCultureExtension(string language)
		{
			if (string.IsNullOrEmpty(language))
				return "";

			return "." + ContentAccessorHelpers.Convert(language).ToString().Replace('_','-');
		}

		/// <summary>
		/// Delegates to the image hole definition implemented in
		/// Velneto.RetailPlatform.Imaging.Common.CTS.CTSExtensions, which
		/// we want to use in all apps / assemblies.
		/// </summary>
		/// <param name="layer">CTS Layer</param>
		/// <returns>bool indicating if this layer is an image hole layer</returns>

		protected bool IsImageHole (Layer layer)
		{
			return mCtsFile.IsImageHole(layer);
		}

		protected Layer GetImageHoleLayer(Canvas canvas, int index)
		{
			int count = -1;
			foreach (Layer layer in canvas.Layer)
			{
				if (IsImageHole(layer))
				{
					++count;
					if (count == index)
						return layer;
				}
			}
			return null;
		}

		public static bool IsTextHole (Layer layer)
		{
			Text text = (layer.Item as Text);
			if (text == null)
				return false;

			// old-style: no text, hole type etc. implied by label
			if (text.TheText != null  &&  text.TheText.Length > 0)
				return false;
			if (text.Label.IndexOf(@".CalendarMonthName") >= 0)
				return false;
			if (text.Label.IndexOf(@".CalendarYear") >= 0)
				return false;

			// newer-style: a label simply indicates which localized panel the layer is in,
			//              and metadata is given explicitly
			if (GetBoolMetaDatum(text, "IsHidden", false))
				return false;

			return true;
		}

		protected Layer GetTextHoleLayer(Canvas canvas, int index)
		{
			int count = -1;
			foreach (Layer layer in canvas.Layer)
			{
				if (IsTextHole(layer))
				{
					++count;
					if (count == index)
						return layer;
				}
			}
			return null;
		}

		public static string GetStringMetaDatum(Text text, string tag, string defaultVal)
		{
			if (text != null && text.MetaDatum != null)
				foreach (MetaDatum metaDatum in text.MetaDatum) {
					if (tag == metaDatum.Tag)
						return metaDatum.Datum;
				}
			return defaultVal;
		}

		public static bool GetBoolMetaDatum(Text text, string tag, bool defaultVal)
		{
			string stringVal = GetStringMetaDatum(text, tag, null);
			if (stringVal == null)
				return defaultVal;
			return (String.Compare(stringVal, "TRUE", true) == 0);
		}

		/// <summary>
		/// The metadatum tag we're looking for could have a language extension.
		/// Look for the one for our settings' language; if that's not there,
		/// give the generic specification (without extension) if it's there.
		/// If nothing is there, return null.
		/// </summary>
		/// <param name="metaDatums">metaDatum</param>
		/// <param name="tag">tag</param>
		/// <returns>Metadatum found</returns>

		protected MetaDatum GetMetaDatum<T>(T[] metaDatums, string tag)
		{
			if (metaDatums == null)
				return null;

			string langtag = tag + mLanguageCultureExtension;

			MetaDatum nolang = null;
			foreach (T item in metaDatums)
			{
				MetaDatum md = (item as MetaDatum);
				if (md != null)
				{
					if (langtag == md.Tag)
						return md;
					if (tag == md.Tag)
						nolang = md;		// save this, but keep looking
				}
			}
			return nolang;
		}

		/// <summary>
		/// StripPrefix is a utility function that takes a URI, and checks if it is of the form
		///    file://Folder/FolderA/FileB
		/// in which case it returns
		///    Folder/FolderA/FileB
		///
		/// This isn't exactly a generic URI parser; it's fairly specific for our needs.
		/// </summary>
		/// <param name="url">A file URI specifier</param>
		/// <returns>A file pathname, or null if the URI was not in the proper format</returns>

		protected string StripPrefix(string url)
		{
			string filepath = ContentAccessorHelpers.FilePath(url);
			if (filepath == null)
				throw new Exception(String.Format("Unsupported URI \"{0}\" - expected file:// protocol", url));
			return filepath;
		}

		/// <summary>
		/// Moves all files into the folder specified by the LocalFolder property,
		/// copying them if necessary.
		/// </summary>
		/// <returns>true iff SpecFileName is modified</returns>
		protected bool InitLocalFolder()
		{
			if (mCopiedLocal)
				return false;

			lock(mWriteLock)
			{
				if (mCopiedLocal)
					return false;

				if (String.IsNullOrEmpty(LocalFolder))
					throw new Exception("LocalFolder needs to be set prior to InitLocalFolder being called");

				if (!Directory.Exists(LocalFolder))
					Directory.CreateDirectory(LocalFolder);

				if (mAdditionalAssets != null)
					for (int i = 0; i < mAdditionalAssets.Length; ++i)
					{
						string newPathName = BuildNewLocalFilePathName(mAdditionalAssets[i]);
						File.Copy(mAdditionalAssets[i], newPathName, true);
						FileHelper.MakeFileWritable(newPathName, null);
						ExternalFileRefs.Add(newPathName);
						FixCtsFileReferences(mAdditionalAssets[i], newPathName);
						if (String.Compare(mAdditionalAssets[i], BackgroundImagePath, true) == 0)
							BackgroundImagePath = newPathName;
					}

				string newCtsName = BuildNewLocalFilePathName(SpecFileName);
				WriteCTSFile(mCtsFile, newCtsName);
				SpecFileName = newCtsName;
				ExternalFileRefs.Add(newCtsName);
				return mCopiedLocal = true;
			}
		}

		// suffix should not include a "." character
		internal string BuildLocalFilePathNameWithSuffix(string originalFilePathName, string suffix)
		{
			return LocalFolder + "\\" + Path.GetFileNameWithoutExtension(originalFilePathName) + "-" + suffix + Path.GetExtension(originalFilePathName);
		}
		internal string BuildNewLocalFilePathName(string originalFilePathName)
		{
			int suffix = 1;
			string path = null;
			do
			{ path = BuildLocalFilePathNameWithSuffix(originalFilePathName,(suffix++).ToString()); } while (File.Exists(path));

			return path;
		}

		internal void FixCtsFileReferences(string origPath, string newPath)
		{
			string origFilename = Path.GetFileName(origPath);
			string newFilename = Path.GetFileName(newPath);

			foreach (Canvas canvas in mCtsFile.Canvas)
				if (canvas != null)
					foreach (Layer layer in canvas.Layer)
						if (layer != null)
						{
							Velneto.RetailPlatform.Imaging.Common.CTS.Image image = (layer.Item as Velneto.RetailPlatform.Imaging.Common.CTS.Image);
							if (image != null)
								FixImageFileReference(image.ImageSource, origFilename, newFilename);
							if (layer.Mask != null)
								FixImageFileReference(layer.Mask.ImageSource, origFilename, newFilename);
						}
		}

		internal void FixImageFileReference(ImageSource source, string origFilename, string newFilename)
		{
			if (source == null)
				return;
			ImageFile imageFile = (source.Item as ImageFile);
			if (imageFile == null)
				return;
			if (String.IsNullOrEmpty(imageFile.Pathname))
				// previously validated -- e.g. should never happen:
				return;

			string imageFilename = Path.GetFileName(imageFile.Pathname);
			if (String.Compare(origFilename, imageFilename, true) == 0)
				imageFile.Pathname = newFilename;
		}


		internal void DoGetPrintRes(string cookie, object clientData,
		                            Action<string, object, ContentAccessorError> callback)
		{
			// this would be overridden by a CreativeFactory-produced 
			// Creative instance if GetCreativeAtPrintRes is implmented
			Resolution = CreativeResolution.PRINT;

			bool canceled;
			mGetPrintResCookies.Release(cookie, out canceled);

			if (!canceled && callback != null)
			{
				try { callback(cookie, clientData, ContentAccessorError.SUCCESS); } catch {}
			}
		}


		internal static bool IsWritable(AssetGroup assetGroup)
		{
		    if (assetGroup.AssetInfos == null)
		        return false;
			foreach (AssetInfo info in assetGroup.AssetInfos)
				if (info.Type == AssetType.INTERMEDIATE_FILE && info.Description.StartsWith(CreativeType.DUPLEX_CARD__FRONT_FACE.ToString()))
					return true;
			return false;
		}

		#region Member data
		private CookieJar mGetPrintResCookies;

		// constructor arguments
		protected string mLanguageCultureExtension;

		// operational member vars
		protected string mOrigFolder;
		protected bool mCopiedLocal;
		protected string[] mAdditionalAssets;

		protected List<Roi> mFixedImageHoleRois = new List<Roi>();
		protected List<IImageHoleAttrs> mImageHoleAttrs = new List<IImageHoleAttrs>();
		protected CTSFile mCtsFile;
		protected Canvas mCanvas;
		protected List<Layer> mImageHoleLayers = new List<Layer>();
		protected List<ITextHoleAttrs> mTextHoleAttrs = new List<ITextHoleAttrs>();
		protected List<Layer> mTextHoleLayers = new List<Layer>();
		private static char[] semicolon = new char[] {';'};
		private static char[] comma = new char[] {','};

		static private object mWriteLock = new object();
		#endregion
	}
}
