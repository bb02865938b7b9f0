/*
 * Keeps a working copy of image preferences for the setup form. The constructor reads the copy
 * from BasicSettings and ImagingPrefsHelper, the property setters change only that copy, and
 * SaveAllSettings writes it back to both helpers. Processing modes cross the interface as indexes
 * into paired arrays, one holding display text keys and one holding stored mode strings.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormImagePreferencesController.
	/// </summary>
	/// 
	public class FormImagePreferencesController : SetupKioskFormController, FormImagePreferences.IController
	{
		//
		// member variables
		//
		private int _Red;
		private int _Blue;
		private int _Green;
		private int _Brightness;
		private int _Contrast;
		private int _MinNumberIDPhotoColorAdjust;
		private int _MaxNumberIDPhotoColorAdjust;
		private bool _IDPhotoColorAdjustEnable;
		private string _ImageProcessing;
		private string _IDImageProcessing;
		private bool _autoRedeye;
		private bool _IDautoRedeye;

		/// <summary>
		/// _ipModes and _ipModeKeys are parallel, so the same index gives a display key and its
		/// stored value; for example, index 2 shows "FormImagePreferences.KPTPro" and stores
		/// "KPTPro". Reordering one array without the other breaks the mapping.
		/// </summary>
		string[] _ipModes = {	"FormImagePreferences.SceneBalance", "FormImagePreferences.KPT", 
								"FormImagePreferences.KPTPro", "FormImagePreferences.None"};
		/// <summary>
		/// The ID-photo arrays are parallel in the same way but ordered differently: "KPT" is index
		/// 2 here and index 1 in the regular arrays.
		/// </summary>
		string[] _IDipModes = {	"FormImagePreferences.SBIDPhoto", "FormImagePreferences.BackdropWhitener", 
								 "FormImagePreferences.KPT", "FormImagePreferences.None"};
		string[] _ipModeKeys = { "SBA", "KPT", "KPTPro", "None"};
		string[] _IDipModeKeys = { "SBA", "IDPhotoBackdropWhitener", "KPT", "None"};


		private LoggingHelper _logger;
		private BasicSettings IDPhotoColorhelper;
		private ImagingPrefsHelper _imagingPrefsHelper;

		/// <summary>
		/// Takes a snapshot of every value once, so helper changes made after construction are not
		/// seen until a new controller is created.
		/// </summary>
		public FormImagePreferencesController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("FormImagePreferencesController");
			IDPhotoColorhelper = new BasicSettings();
			_imagingPrefsHelper = new ImagingPrefsHelper();

			_Red = IDPhotoColorhelper.Red;
			_Blue = IDPhotoColorhelper.Blue;
			_Green = IDPhotoColorhelper.Green;
			_Contrast = IDPhotoColorhelper.Contrast;
			_Brightness = IDPhotoColorhelper.Brightness;
			_IDPhotoColorAdjustEnable = IDPhotoColorhelper.IDPhotoColorEnable;

			// The bounds are only read here; they are exposed read-only and SaveAllSettings never
			// writes them back.
			_MinNumberIDPhotoColorAdjust = IDPhotoColorhelper.MinNumberIDPhotoColorAdjust;
			_MaxNumberIDPhotoColorAdjust = IDPhotoColorhelper.MaxNumberIDPhotoColorAdjust;

			_ImageProcessing = _imagingPrefsHelper.ImageProcessing;
			_IDImageProcessing = _imagingPrefsHelper.IDImageProcessing;

			_autoRedeye = _imagingPrefsHelper.AutoRedeye;
			_IDautoRedeye = _imagingPrefsHelper.IDAutoRedeye;
		}
		#region FormImagePreferencesController Interface Implementation

		/// <summary>
		/// None of the colour setters clamp to MinNumberIDPhotoColorAdjust or
		/// MaxNumberIDPhotoColorAdjust, so keeping values in range is up to the caller.
		/// </summary>
		public int Blue
		{
			get
			{
				return _Blue;
			}
			set
			{
				_Blue = value;
			}
		}

		public int Red
		{
			get
			{
				return _Red;
			}
			set
			{
				_Red = value;
			}
		}

		public int Green
		{
			get
			{
				return _Green;
			}
			set
			{
				_Green = value;
			}
		}

		public int Brightness
		{
			get
			{
				return _Brightness;
			}
			set
			{
				_Brightness = value;
			}
		}

		public int Contrast
		{
			get
			{
				return _Contrast;
			}
			set
			{
				_Contrast = value;
			}
		}

		public int MinNumberIDPhotoColorAdjust
		{
			get	{return _MinNumberIDPhotoColorAdjust;}
		}

		public int MaxNumberIDPhotoColorAdjust
		{
			get	{return _MaxNumberIDPhotoColorAdjust;}
		}

		/// <summary>
		/// FormImagePreferences.IController does not include this property, yet SaveAllSettings
		/// persists it.
		/// </summary>
		public bool IDPhotoColorAdjustEnable
		{
			get	{return _IDPhotoColorAdjustEnable;}
			set	{_IDPhotoColorAdjustEnable = value;}
		}

		public string[] ImageProcessingOptions
		{
			get
			{
				return _ipModes;
			}
		}

        public string[] IDImageProcessingOptions
        {
            get
            {
                return _IDipModes;
            }
        }

        public int ImageProcessingIndex
        {
            get
            {
                // A linear search maps the stored string to its index, and any unmatched value,
                // including null, falls back to the last index, "None". For example, "KPTPro"
                // gives 2 and "Foo" gives 3.
                int newIndex = _ipModeKeys.Length -1; // default to none
                for (int i=0; i<_ipModeKeys.Length; i++)
                {
                    if (_ImageProcessing == _ipModeKeys[i])
                    {
                        newIndex = i;
                        break;
                    }
                }
                return newIndex;
            }
            set
            {
                // Indexes the array directly, so a value outside 0..3 throws
                // IndexOutOfRangeException and leaves the field unchanged.
                _ImageProcessing = _ipModeKeys[value];
            }
        }

        public int IDImageProcessingIndex
        {
            get
            {
                // Same lookup over the ID keys; for example, "IDPhotoBackdropWhitener" gives 1,
                // and an unknown string gives 3.
                int newIndex = _IDipModeKeys.Length -1; // default to none
                for (int i=0; i<_IDipModeKeys.Length; i++)
                {
                    if (_IDImageProcessing == _IDipModeKeys[i])
                    {
                        newIndex = i;
                        break;
                    }
                }
                return newIndex;
            }
            set
            {
                _IDImageProcessing = _IDipModeKeys[value];
            }
        }

        public bool AutoRedeye
        {
            get
            {
                return _autoRedeye;
            }
            set
            {
                _autoRedeye = value;
            }
        }

        public bool IDAutoRedeye
        {
            get
            {
                return _IDautoRedeye;
            }
            set
            {
                _IDautoRedeye = value;
            }
        }

        /// <summary>
        /// Copies every editable working value back to the two helpers and returns true in every
        /// case, since nothing here reports failure.
        /// </summary>
        public bool SaveAllSettings()
        {
            IDPhotoColorhelper.Red = _Red;
            IDPhotoColorhelper.Blue = _Blue;
            IDPhotoColorhelper.Green = _Green;
            IDPhotoColorhelper.Contrast = _Contrast;
            IDPhotoColorhelper.Brightness = _Brightness;
            IDPhotoColorhelper.IDPhotoColorEnable = _IDPhotoColorAdjustEnable;

            // Writes the stored key strings such as "SBA", not the display text keys shown by the
            // form.
            _imagingPrefsHelper.ImageProcessing = _ImageProcessing;
            _imagingPrefsHelper.IDImageProcessing = _IDImageProcessing;

            _imagingPrefsHelper.AutoRedeye = _autoRedeye;
            _imagingPrefsHelper.IDAutoRedeye = _IDautoRedeye;
			return true;
        }
        #endregion FormImagePreferencesController Interface Implementation
    }
}
