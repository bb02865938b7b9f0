/*
 * Holds the string constants for the disc-conversion order flow and a helper that reads its
 * settings from the platform config. The constants cover input type names, charge names, UI
 * process State keys, product attribute names, viewing orders and per-input attribute values.
 * YESVideoHelper builds config key paths from fixed private prefixes and reads theme, music,
 * music-charge and product values from them. Graphic and recipe values go through
 * PathAccessor.Qualify. A group of predicates reads the input type stored in a State, and
 * GetYesProductIdFromState uses them to turn that value into a product ID.
 */
using System;
using System.Collections;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.AppObjects
{
  /// <summary>
  /// The input type names double as product IDs: GetYesProductIdFromState returns one of these
  /// strings unchanged.
  /// </summary>
  public sealed class VideoInputTypeOption
  {
    public const string TypeVideoTape  = "HomeVideoToDVD";
    public const string TypeMovieFilm  = "MovieFilmToDVD";
    public const string Type35mmSlides = "35mmSlidesToDVD";
    public const string TypePrints     = "PhotoPrintsToDVD";
    public const string TypeImages     = "ImagesToDVD";
  }

  public sealed class YesVideoCharges
  {
    public const string Combine2TapeCharge              = "Combine2TapeCharge";
    public const string VideoTapeRepairCharge           = "VideoTapeRepairCharge";
    public const string VideoTapeCaseReplacementCharge  = "VideoTapeCaseReplacementCharge";
    public const string ForeignVideoTapeFormatCharge    = "ForeignVideoTapeFormatCharge";
    public const string AdditionalMovieFilmFeet         = "AdditionalMovieFilmFeetCharge";
    public const string MovieFilmUseOrigAudioTransfer   = "MovieFilmUseOrigAudioTransferCharge";
    public const string AdditionalSlidesCharge          = "AdditionalSlidesCharge";
    public const string SlideTrayCarouselSubmittedCharge = "SlideTrayCarouselSubmittedCharge";
    public const string AdditionalPictureCharge         = "AdditionalPictureCharge";
    public const string AdditionalDVDCopyCharge         = "AdditionalDVDCopyCharge";
    // Added AdditionalImageCharge on for Images submitted. 
    public const string AdditionalImageCharge = "AdditionalImageCharge";
  }

  /// <summary>
  /// Keys under which the UI process State holds the user's selections; the helper itself reads
  /// only YesVideoInputKey.
  /// </summary>
  public sealed class YV_StateKeys
  {
    public const string YesVideoInputKey           = "inputType";
    public const string YesVideoThemeKey           = "themeType";
    public const string YesVideoTitleKey           = "dvdTitleText";
    public const string YesBackgroundMusicKey      = "BkgdMusic";
    public const string YesInputQtyKey             = "YesInputQuantity";
    public const string YesTotalSourceItemsSubmittedKey = "TotalSourceItemsSubmitted";
    public const string YesExternalReferenceIDKey  = "YES_ExternalReferenceID";
    public const string YesViewingOrderKey         = "YES_ViewingOrder";
    public const string YesCaptureAllFootageKey    = "CaptureAllFootage";

    //Keys Added For Images 
    public const string Yes_Image_Slide_SourceItemsSubmittedKey = "TotalImageForSlideSourceItemsSubmitted";
    public const string Yes_Image_prints_SourceItemsSubmittedKey = "TotalImageForPrintSourceItemsSubmitted";
    public const string Yes_Image_negative_SourceItemsSubmittedKey = "TotalImageForNegativeSourceItemsSubmitted";

  }

  public sealed class YV_ProductAttributeKeys
  {
    public const string BaseQuantity   = "BASEQUANTITY";
    public const string Title          = "TITLE";
    public const string Music          = "MUSIC";
    public const string Theme          = "THEME";
    public const string Sequence       = "SEQUENCE";
    public const string InputQuantity  = "INPUTQUANTITY";
    public const string NumberOfInputTypes = "NUMBEROFINPUTTYPES";
    /// <summary>
    /// A prefix rather than a full attribute name, unlike the other keys here.
    /// </summary>
    public const string INPUT_ATTRIBUTE_prefix = "INPUT_";
    public const string CaptureAllFootage = "CAPTUREALLFOOTAGE";
  }

  public sealed class YV_ViewingOrderKeys
  {
    public const string RandomKey   = "RANDOM";
    public const string LabeledKey  = "LABELED";
  }

  public sealed class YV_MovieFilmInputAttributes
  {
    /// <summary>
    /// Reel sizes for movie film; GetSourceInputSize takes such a value as the name of the config
    /// entry it reads.
    /// </summary>
    public const string ATTRIBUTE_3INCH = "3INCH";
    public const string ATTRIBUTE_5INCH = "5INCH";
    public const string ATTRIBUTE_7INCH = "7INCH";

    public const string ATTRIBUTE_value = "REEL";
    public const int    MAX_FEET_PER_ORDER = 1600; //the max feet allowed per order.
  }

  public sealed class YV_35mmSlidesInputAttributes
  {
    public const string ATTRIBUTE_value = "SLIDE";
  }

  public sealed class YV_PrintsInputAttributes
  {
    public const string ATTRIBUTE_value = "PRINT";
  }

  public sealed class YV_VideoTapeInputAttributes
  {
    public const string ATTRIBUTE_value = "TAPE";
  }
    //Attributes class that are added for the Images 
  public sealed class YV_ImageInputAttributes
  {
      public const string ATTRIBUTE_PHOTO = "PHOTO";
      /// <summary>
      /// Has the same value, "SLIDE", as YV_35mmSlidesInputAttributes.ATTRIBUTE_value, so the two
      /// attributes compare equal.
      /// </summary>
      public const string ATTRIBUTE_SLIDE = "SLIDE";
      public const string ATTRIBUTE_NEGATIVE = "NEGATIVE";

  }
  



  public class YESVideoHelper
  {
    /// <summary>
    /// The private prefixes end in a backslash, and the methods add a further "\\" and the subkey
    /// names after them to form the config key path.
    /// </summary>
    private const string YesVideoSettingPrivateKey = @"YesVideoPrivate\InputTypes\";
    private const string YesVideoThemesPrivateKey  = @"YesVideoThemesPrivate\";
    private const string ThemesKey                 = "Themes";
    private const string ThemeDefaultKey           = "Default";

    private const string YesVideoMusicPrivateKey   = @"YesVideoMusicPrivate\";
    private const string MusicKey                  = "Music";

    private const string MusicChargeTextKey        = @"MusicChargeText";
    private const string YesVideoProductPrivateKey = @"YesVideoProductsPrivate\";
    private const string BaseQuantityKey           = "BaseQuantity";
    private const string ProductsKey               = "Products";
    private const string SourceInputKey            = "SourceInput";
    private const string SizeKey                   = "Size";
    private const string ProductTypeKey            = "Type";
    private const string ProductCodeKey            = "Code";

    private ArrayList                               curProductList = new ArrayList();
    private ArrayList                               curChargeList  = new ArrayList();

    /// <summary>
    /// Each child key name under the Themes key is a theme name that can be passed to
    /// GetThemeGraphic or GetThemeText.
    /// </summary>
    public string[] GetThemes
    {
      get
      {
        string subKey = YesVideoThemesPrivateKey + "\\" + ThemesKey;
        return Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(subKey);
      }
    }

    public string GetDefaultThemeGraphic()
    {
      // If no default theme is configured, "Standard" is used, and the graphic is resolved through
      // GetThemeGraphic, so it is path-qualified too.
      string defaultTheme = Velneto.RetailPlatform.Config.Cfg.GetString(YesVideoThemesPrivateKey, ThemeDefaultKey, "Standard");

      return GetThemeGraphic(defaultTheme);
    }

    public string GetDefaultThemeText()
    {
      // Reads the same default entry as GetDefaultThemeGraphic, with the same "Standard" fallback,
      // so the text and graphic refer to the same theme.
      string defaultTheme = Velneto.RetailPlatform.Config.Cfg.GetString(YesVideoThemesPrivateKey, ThemeDefaultKey, "Standard");

      return GetThemeText(defaultTheme);
    }

    public  string GetThemeGraphic(string themeName)
    {
      string subKey = YesVideoThemesPrivateKey + "\\" + ThemesKey + "\\" + themeName;
      // The raw value may be a relative path, so it is read first and qualified on the next step.
      string graphic = Velneto.RetailPlatform.Config.Cfg.GetString(subKey, "Graphic");
      //qualify this graphic if its configured as a relational path
      graphic = Velneto.RetailPlatform.Config.PathAccessor.Qualify(graphic);

      return graphic;
    }

    public string GetThemeText(string themeName)
    {
      string subKey = YesVideoThemesPrivateKey + "\\" + ThemesKey + "\\" + themeName;

      return Velneto.RetailPlatform.Config.Cfg.GetString(subKey, "Text");
    }


    public string[] GetMusic
    {
      get
      {
        string subKey = YesVideoMusicPrivateKey + "\\" + MusicKey;
        return Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(subKey);
      }
    }

    /// <summary>
    /// Unlike GetThemeGraphic, the value is returned as configured, without PathAccessor.Qualify.
    /// </summary>
    public string GetMusicGraphic(string musicName)
    {
      string subKey = YesVideoMusicPrivateKey + "\\" + MusicKey + "\\" + musicName;
      string graphic = Velneto.RetailPlatform.Config.Cfg.GetString(subKey, "Graphic");

      return graphic;
    }

    public string GetMusicText(string musicName)
    {
      string subKey = YesVideoMusicPrivateKey + "\\" + MusicKey + "\\" + musicName;

      // If the Text entry is missing, the key path itself is the fallback, and either value is
      // then passed to MediaSupport.GetTextString to get the displayed string.
      string musicNameValue = Velneto.RetailPlatform.Config.Cfg.GetString(subKey, "Text", subKey);

      musicNameValue = MediaSupport.Instance.GetTextString(musicNameValue);

      return musicNameValue;
    }

    /// <summary>
    /// The child key names under MusicChargeText act as the set of valid charge tags that
    /// MusicChargeTextContainsKey and MusicChargeGetText check against.
    /// </summary>
    public string[] GetMusicChargeTags
    {
      get
      {
        string subKey = YesVideoMusicPrivateKey + "\\" + MusicChargeTextKey;
        return Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(subKey);
      }
    }

    public string GetMusicChargeText(string musicChargeTag)
    {
      string subKey = YesVideoMusicPrivateKey + "\\" + MusicChargeTextKey + "\\" + musicChargeTag;
      // The key path is the fallback when Text is missing; unlike GetMusicText, the result is not
      // passed through MediaSupport.
      string musicChargeText = Velneto.RetailPlatform.Config.Cfg.GetString(subKey, "Text", subKey);

      return musicChargeText;
    }

    public bool MusicChargeTextContainsKey(string value)
    {
      // The tag list is read from config again on every call, and ArrayList.Contains matches by
      // Equals, so the tag must match exactly, including case.
      string[] validKeys = GetMusicChargeTags;

      ArrayList keyList = new ArrayList(validKeys);

      return keyList.Contains(value);
    }
    /// <summary>
    /// Example: for a tag that is not among the configured child keys, the result is "" rather than
    /// the key-path fallback that GetMusicChargeText would give.
    /// </summary>
    public string MusicChargeGetText(string value)
    {
      string[] validKeys = GetMusicChargeTags;

      ArrayList keyList = new ArrayList(validKeys);

      if (keyList.Contains(value))
        //The value is a valid tag name for a music charge, we set the music charge to the text for this key
        return GetMusicChargeText(value);
      else
        //Value is not a valid music charge tag key
        return "";
    }
   

    #region Methods For Interrogating The Product Configuration Values

    /// <summary>
    /// Returns the configured text as is; callers parse it if they need a number.
    /// </summary>
    public string GetProductBaseQty(string product)
    {
      string subKey = YesVideoProductPrivateKey + "\\" + ProductsKey + "\\" + product;

      return Velneto.RetailPlatform.Config.Cfg.GetString(subKey, BaseQuantityKey);
    }

    public string GetProductType(string product)
    {
        string subKey = YesVideoProductPrivateKey + "\\" + ProductsKey + "\\" + product;

        return Velneto.RetailPlatform.Config.Cfg.GetString(subKey, ProductTypeKey);
    }

    public string GetProductCode(string product)
    {
        string subKey = YesVideoProductPrivateKey + "\\" + ProductsKey + "\\" + product;

        return Velneto.RetailPlatform.Config.Cfg.GetString(subKey, ProductCodeKey);
    }

    /// <summary>
    /// The Size key of a product's source input holds one entry per input attribute, so the
    /// attribute value (for example a reel size) is used as the entry name.
    /// </summary>
    public string GetSourceInputSize(string product, string inputAttributeType)
    {
      string subKey = YesVideoProductPrivateKey + "\\" + SourceInputKey + "\\" + product +"\\" + SizeKey;

      return Velneto.RetailPlatform.Config.Cfg.GetString(subKey, inputAttributeType);
    }

    #endregion

    public bool IsProduct(string product)
    {
      return true; //currently no way to look this up here
    }


    public bool IsCharge(string charge)
    {
      return true; //currently no way to look this up here
    }

    /// <summary>
    /// Reads RecipeName with an empty default and qualifies it as a path, so it is read again from
    /// config on each get.
    /// </summary>
    public string Recipe
    {
      get
      {
        string recipeName = Velneto.RetailPlatform.Config.PathAccessor.Qualify(
                            Velneto.RetailPlatform.Config.Cfg.GetString(YesVideoProductPrivateKey, "RecipeName", ""));
        return recipeName;
      }
    }

    /// <summary>
    /// This routine returns the product ID string that matches the input type
    /// held in the intended state object.
    /// </summary>
    /// <param name="state">State object to be questioned.</param>
    /// <returns>The product ID string, or an empty string if no input type matches.</returns>

    public string GetYesProductIdFromState(State state)
    {
      
      // Each predicate compares the same state value with a different constant, so at most one can
      // match and the order of checks does not change the result. Example: with "MovieFilmToDVD"
      // in the state, the images, prints and slides checks fail and "MovieFilmToDVD" is returned.
      if (IsImagesInput(state))
        return (VideoInputTypeOption.TypeImages).ToString();

      if (IsPrintsInput(state))
        return (VideoInputTypeOption.TypePrints).ToString();

      if (IsSlidesInput(state))
        return (VideoInputTypeOption.Type35mmSlides).ToString();
      
      if (IsMovieFilmInput(state))
        return (VideoInputTypeOption.TypeMovieFilm).ToString();

      if (IsVideotapeInput(state))
        return ( VideoInputTypeOption.TypeVideoTape).ToString();

      // Reached when the stored input type matches none of the five names.
      return "";

    }

    public bool IsImagesInput(State state)
    {
      // The state must hold a value under the input key, since ToString is called on it directly;
      // a null entry would throw. Equals is an ordinal, case-sensitive comparison.
      if (state[YV_StateKeys.YesVideoInputKey].ToString().Equals(VideoInputTypeOption.TypeImages.ToString()))
        return true;
      else
        return false;
    }

    public bool IsSlidesInput(State state)
    {
      // Same check as IsImagesInput against the slides name: a case-sensitive match of the stored
      // value, which must not be null.
      if (state[YV_StateKeys.YesVideoInputKey].ToString().Equals(VideoInputTypeOption.Type35mmSlides.ToString()))
        return true;
      else
        return false;
    }

    public bool IsPrintsInput(State state)
    {
      // Same pattern for prints; the stored value must match the constant exactly, including case.
      if (state[YV_StateKeys.YesVideoInputKey].ToString().Equals(VideoInputTypeOption.TypePrints.ToString()))
        return true;
      else
        return false;
    }

    public bool IsMovieFilmInput(State state)
    {
      // Same pattern for movie film; GetYesProductIdFromState checks this after images, prints and
      // slides.
      if (state[YV_StateKeys.YesVideoInputKey].ToString().Equals(VideoInputTypeOption.TypeMovieFilm.ToString()))
        return true;
      else
        return false;
    }


    public bool IsVideotapeInput(State state)
    {
      // Same pattern for video tape, the last check in GetYesProductIdFromState before it falls
      // back to "".
      if (state[YV_StateKeys.YesVideoInputKey].ToString().Equals(VideoInputTypeOption.TypeVideoTape.ToString()))
        return true;
      else
        return false;
    }
  }
}
