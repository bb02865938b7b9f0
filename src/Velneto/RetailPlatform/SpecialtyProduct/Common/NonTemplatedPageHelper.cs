/*
 * Builds an in-memory CTS composition for a page. It first chooses a background and a configured
 * border colour, depending on whether the page has a background user image, a theme background
 * path or neither. It then adds layers for each hole's image and its caption text.
 * CreateInMemoryCTSFile adds a hole's caption layers to the writer before that hole's image layer.
 * The other methods pass text-box layer work straight to CTSProdPartHelper, and the shorter
 * overloads supply a rotation angle of 0.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Velneto.RetailPlatform.ContentServiceClient;
using CTS = Velneto.RetailPlatform.Imaging.Common.CTS;
using ImageOps = Velneto.RetailPlatform.Imaging.Common;
using ImageObjectsCTS = Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
	/// <summary>
	/// This class provides some common methods that are used by all derived classes of SpecialtyNonTemplatedPage.
	/// </summary>
	public static class NonTemplatedPageHelper
	{
		/// <summary>
		/// CreateInMemoryCTSFile
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
			Justification = "Part of original code; remained untouched on refactoring.")]
		public static CTS.CTSFile CreateInMemoryCTSFile(ISpecialtyPageInternal page, bool bIncludeInputs = true)
		{
			// Every branch below assigns all three border components, each falling back to 1.0
			// when its config key is absent. They are used only on image layers whose hole has
			// borders enabled.
			double borderColor0, borderColor1, borderColor2;
			var simpleCTSWriter = new ImageOps.SimpleCTSWriter(page.PageWidth, page.PageHeight);

			ImageOps.SimpleCTSWriter.Image bkgrndLayer = null;
			// A background user image takes precedence over a theme path. A page with both takes
			// this branch, so its theme path is never used here.
			if (page.BackgroundUserImage != null)
			{
				// This layer is built without an image path, and unlike the theme branch it leaves
				// BackgroundElement unset.
				bkgrndLayer = new ImageOps.SimpleCTSWriter.Image(0, 0, page.PageWidth, page.PageHeight, false, false);
				borderColor0 = Cfg.GetDouble(page.SpecialtyProductCfgKey, "DefaultBorderColorWhenBackgroundUserImageColor0", 1.0);
				borderColor1 = Cfg.GetDouble(page.SpecialtyProductCfgKey, "DefaultBorderColorWhenBackgroundUserImageColor1", 1.0);
				borderColor2 = Cfg.GetDouble(page.SpecialtyProductCfgKey, "DefaultBorderColorWhenBackgroundUserImageColor2", 1.0);
			}
			else if (page.Background != null && !string.IsNullOrEmpty(page.Background.BackgroundImagePath))
			{
				// Index 0 is set only in this branch, and the background layer is the first
				// element this method adds to the writer.
				simpleCTSWriter.BackgroundElement = 0;
				bkgrndLayer = new ImageOps.SimpleCTSWriter.Image(page.Background.BackgroundImagePath,
					0, 0, page.PageWidth, page.PageHeight, false, false);
				borderColor0 = Cfg.GetDouble(page.SpecialtyProductCfgKey, "DefaultBorderColorWhenThemeColor0", 1.0);
				borderColor1 = Cfg.GetDouble(page.SpecialtyProductCfgKey, "DefaultBorderColorWhenThemeColor1", 1.0);
				borderColor2 = Cfg.GetDouble(page.SpecialtyProductCfgKey, "DefaultBorderColorWhenThemeColor2", 1.0);
			}
			else
			{
				// With no background, bkgrndLayer stays null, so the opacity and Add step below is
				// skipped and only the writer's fill components of 1.0 apply.
				simpleCTSWriter.FillColor0 = 1.0;
				simpleCTSWriter.FillColor1 = 1.0;
				simpleCTSWriter.FillColor2 = 1.0;
				borderColor0 = Cfg.GetDouble(page.SpecialtyProductCfgKey, "DefaultBorderColorWhenNoThemeAndNoBackgroundUserImageColor0", 1.0);
				borderColor1 = Cfg.GetDouble(page.SpecialtyProductCfgKey, "DefaultBorderColorWhenNoThemeAndNoBackgroundUserImageColor1", 1.0);
				borderColor2 = Cfg.GetDouble(page.SpecialtyProductCfgKey, "DefaultBorderColorWhenNoThemeAndNoBackgroundUserImageColor2", 1.0);
			}

			if (bkgrndLayer != null)
			{
				// Page opacity applies to either kind of background layer, the user image or the
				// theme image.
				bkgrndLayer.Opacity = page.BackgroundOpacity;
				simpleCTSWriter.Add(bkgrndLayer);
			}

			// When bIncludeInputs is false, the result holds only the background layer or the
			// plain fill.
			if (bIncludeInputs)
			{
				foreach (ImageObjectsCTS.IProductInputHole hole in page.Holes)
				{
					// An image hole with no input image is skipped entirely, including its
					// captions.
					if (hole.IsForAnImage && hole.Input.ProductInputImage != null)
					{
						ImageObjectsCTS.ITextBoxRois[] boxesRois = hole.CaptionsNonNormalizedRois;
						// The caption index is passed through so the helper can tell the hole's
						// caption boxes apart.
						for (int i = 0; i < boxesRois.Length; i++)
						{
							NonTemplatedPageHelper.CreateCTSLayersForATextBoxIfWarranted(i, hole, boxesRois[i], simpleCTSWriter);
						}

						ImageOps.SimpleCTSWriter.Image imageLayer = null;
						// Choice of region: when rotation, border and shadow metadata are
						// supported, a bordered hole with outer border style uses the bare image
						// region and every other hole uses the region including the border.
						// Without that support the region including the shadow is used.
						if (ImageOps.SimpleCTSWriter.Image.SupportMetaDataForRotationAngleBorderAndShadow)
						{
							if (hole.EnableBorders && ImageOps.SimpleCTSWriter.Image.DefaultBorderStyleIsOuter)
							{
								imageLayer = new ImageOps.SimpleCTSWriter.Image(hole.ImageNonNormalizedRoi.XLoc, hole.ImageNonNormalizedRoi.YLoc, hole.ImageNonNormalizedRoi.Width, hole.ImageNonNormalizedRoi.Height);
							}
							else
							{
								imageLayer = new ImageOps.SimpleCTSWriter.Image(hole.ImageWithBorderNonNormalizedRoi.XLoc, hole.ImageWithBorderNonNormalizedRoi.YLoc, hole.ImageWithBorderNonNormalizedRoi.Width, hole.ImageWithBorderNonNormalizedRoi.Height);
							}
						}
						else
						{
							imageLayer = new ImageOps.SimpleCTSWriter.Image(hole.ImageWithShadowNonNormalizedRoi.XLoc, hole.ImageWithShadowNonNormalizedRoi.YLoc, hole.ImageWithShadowNonNormalizedRoi.Width, hole.ImageWithShadowNonNormalizedRoi.Height);
						}
						imageLayer.RotationAngle = hole.RotationAngle;
						imageLayer.Border = hole.EnableBorders;
						imageLayer.Shadow = hole.EnableDropShadows;
						// Border colours are copied only when borders are on, so unbordered layers
						// keep the writer's own defaults.
						if (hole.EnableBorders)
						{
							imageLayer.BorderColor0 = borderColor0;
							imageLayer.BorderColor1 = borderColor1;
							imageLayer.BorderColor2 = borderColor2;
						}
						if (hole.EnableDropShadows)
						{
							// With drop shadows on, this flag is set to false.
							imageLayer.ShadowOutsideROI = false;
						}
						simpleCTSWriter.Add(imageLayer);
					}
					else if (hole.IsForATextBlock && (hole.Input.TextBoxes != null) && (hole.Input.TextBoxes.Count == 1))
					{
						// The single text box is always addressed as index 0.
						NonTemplatedPageHelper.CreateCTSLayersForATextBoxIfWarranted(0, hole, hole.TextBlockNonNormalizedRois, simpleCTSWriter);
					}
				}
			}

			// The composition is returned without being written anywhere, which is why it stays in
			// memory.
			return simpleCTSWriter.CTSFile;
		}

		/// <summary>
		/// CreateCTSLayersForATextBoxIfWarranted
		/// </summary>
		public static void CreateCTSLayersForATextBoxIfWarranted(int index, ImageObjectsCTS.IProductInputHole hole, ImageObjectsCTS.ITextBoxRois tbRois, ImageOps.SimpleCTSWriter simpleCTSWriter)
		{
			// This is pure delegation, and CTSProdPartHelper decides whether any layers are
			// warranted.
			ImageObjectsCTS.CTSProdPartHelper.CreateCTSLayersForATextBoxIfWarranted(index, hole, tbRois, simpleCTSWriter);
		}

		/// <summary>
		/// CreateCTSLayersForATextBox
		/// </summary>
		public static List<ImageOps.SimpleCTSWriter.ICompositionElement> CreateCTSLayersForATextBox(ImageObjectsCTS.ITextBox tBox, ImageObjectsCTS.ITextBoxRois tBoxRois)
		{
			// This overload without an angle passes a rotation of 0 to the helper.
			return ImageObjectsCTS.CTSProdPartHelper.CreateCTSLayersForATextBox(tBox, tBoxRois, 0);
		}

		/// <summary>
		/// CreateCTSLayersForATextBox
		/// </summary>
		public static List<ImageOps.SimpleCTSWriter.ICompositionElement> CreateCTSLayersForATextBox(ImageObjectsCTS.ITextBox tBox, ImageObjectsCTS.ITextBoxRois tBoxRois, double rotationAngle)
		{
			return ImageObjectsCTS.CTSProdPartHelper.CreateCTSLayersForATextBox(tBox, tBoxRois, rotationAngle);
		}

		/// <summary>
		/// CreateBackgroundLayerForATextBox
		/// </summary>
		public static ImageOps.SimpleCTSWriter.Image CreateBackgroundLayerForATextBox(ImageObjectsCTS.ITextBox tBox, ImageObjectsCTS.ITextBoxRois tBoxRois)
		{
			// The background layer is built with a rotation of 0.
			return ImageObjectsCTS.CTSProdPartHelper.CreateBackgroundLayerForATextBox(tBox, tBoxRois, 0);
		}

		/// <summary>
		/// CreateBackgroundLayerForATextBox
		/// </summary>
		public static ImageOps.SimpleCTSWriter.Image CreateBackgroundLayerForATextBox(ImageObjectsCTS.ITextBox tBox, ImageObjectsCTS.ITextBoxRois tBoxRois, double rotationAngle)
		{
			return ImageObjectsCTS.CTSProdPartHelper.CreateBackgroundLayerForATextBox(tBox, tBoxRois, rotationAngle);
		}

		/// <summary>
		/// CreateTextLayerForATextBox
		/// </summary>
		public static ImageOps.SimpleCTSWriter.Text CreateTextLayerForATextBox(ImageObjectsCTS.ITextBox tBox, ImageObjectsCTS.ITextBoxRois tBoxRois)
		{
			// The text layer is built with a rotation of 0, and the overload below passes the
			// caller's angle through unchanged.
			return ImageObjectsCTS.CTSProdPartHelper.CreateTextLayerForATextBox(tBox, tBoxRois, 0);
		}

		/// <summary>
		/// CreateTextLayerForATextBox
		/// </summary>
		public static ImageOps.SimpleCTSWriter.Text CreateTextLayerForATextBox(ImageObjectsCTS.ITextBox tBox, ImageObjectsCTS.ITextBoxRois tBoxRois, double rotationAngle)
		{
			return ImageObjectsCTS.CTSProdPartHelper.CreateTextLayerForATextBox(tBox, tBoxRois, rotationAngle);
		}
	}
}
