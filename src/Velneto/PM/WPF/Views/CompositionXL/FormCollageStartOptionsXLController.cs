/*
 * Drives the kiosk screen where the customer chooses how to start a collage: tapping the Express
 * or GuideMe tile, or an automatic Curated path when State holds a preselected curated product.
 * InitializeKioskFormView can skip the screen by choosing an option itself and setting
 * _redirectNeeded, so every later move uses Redirect instead of Navigate. StartOptionTapped stores
 * the choice and a layout style in the shared State. For Curated and Express it ensures a
 * CollageBackgroundHelper has textures, either moving on at once or waiting for its TexturesLoaded
 * event. UpdateTextureDefaultSettings then applies the configured default texture and tint and
 * writes the resulting theme values into State for later forms.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Velneto.PM.AppObjects;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.MITETEC.Helpers;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public class FormCollageStartOptionsXLController : CompositionControllerBase, FormCollageStartOptionsXL.IController
    {
        #region Constants

        /// <summary>
        /// Express values come from the AutoCollagePrivate section, while curated values come from
        /// its CurationSettings subsection, which uses different key names for the same three
        /// settings.
        /// </summary>
        private const string AUTO_COLLAGE_SETTINGS = "AutoCollagePrivate";
        private const string EXPRESS_LAYOUT_STYLE = "ExpressLayoutStyleID";
        private const string EXPRESS_TEXTURE_ID = "ExpressTextureID";
        private const string EXPRESS_TEXTURE_TINT = "ExpressTextureTint";
        private const string CURATED_AUTO_COLLAGE_SETTINGS = "AutoCollagePrivate\\CurationSettings";
        private const string CURATED_LAYOUT_STYLE = "LayoutStyleID";
        private const string CURATED_TEXTURE_ID = "TextureID";
        private const string CURATED_TEXTURE_TINT = "TextureTint";

        #endregion

        #region Variables

        /// <summary>
        /// Built once in the constructor and exposed through StartOptions for the view to bind its
        /// tiles to.
        /// </summary>
        private ObservableCollection<CollageStartOptionViewModel> _startOptions;
        private ICollageBackgroundHelper _collageBackgroundHelper;

        /// <summary>
        /// Guards against a second tap starting a second navigation; EnteringForm resets it so a
        /// returning customer can choose again.
        /// </summary>
        private bool _startOptionSelected;
        /// <summary>
        /// Set to true by InitializeKioskFormView when it picks the option itself; while true, each
        /// forward move uses Redirect rather than Navigate.
        /// </summary>
        private bool _redirectNeeded;
        /// <summary>
        /// Kept so Helper_TexturesLoaded, which runs after loading finishes, knows which page to
        /// open.
        /// </summary>
        private CollageStartOption _startOption;

        #endregion

        #region Constructor

        public FormCollageStartOptionsXLController(Navigator navigator)
            : base(navigator)
        {
            CreateStartOptions();
        }

        #endregion

        #region IController Implementation

        /// <summary>
        /// Picks up a helper left in State by an earlier visit and clears its state, so its
        /// textures can be reused without reloading.
        /// </summary>
        public override void EnteringForm()
        {
            _startOptionSelected = false;

            RaisePropertyChanged("HeaderText");

            if (State.Contains("collage-background-helper"))
            {
                _collageBackgroundHelper = (ICollageBackgroundHelper)State["collage-background-helper"];
                _collageBackgroundHelper.ClearState();
            }
        }

        /// <summary>
        /// Disposes the helper held in the field and the one stored in State, then removes the key
        /// so the next EnteringForm does not pick up a disposed helper.
        /// </summary>
        public void ClearOutEverything()
        {
            if (_collageBackgroundHelper != null)
            {
                _collageBackgroundHelper.Dispose();
                _collageBackgroundHelper = null;
            }
            if (State.Contains("collage-background-helper"))
            {
                ICollageBackgroundHelper helper =
                    (ICollageBackgroundHelper)State["collage-background-helper"];

                if (helper != null)
                {
                    helper.Dispose();
                }

                State.Remove("collage-background-helper");
            }
        }

        public void StartOptionTapped(CollageStartOption startOption)
        {
            if (_startOptionSelected)
            {
                return;
            }

            _startOptionSelected = true;

            _startOption = startOption;

            // Later forms read the chosen path from this key.
            State["collage-start-option"] = startOption;

            if (startOption == CollageStartOption.Curated)
            {
                // "01_Kiosk-Classic" is used when the configuration has no curated layout style.
                State["collage-layout-style"] = Cfg.GetString(CURATED_AUTO_COLLAGE_SETTINGS,
                                                               CURATED_LAYOUT_STYLE, "01_Kiosk-Classic");

                if (_collageBackgroundHelper == null)
                {
                    // Unlike the Express branch, the curated helper has Initialize(true) called on
                    // it before use.
                    _collageBackgroundHelper = new CollageBackgroundHelper(State);
                    _collageBackgroundHelper.Initialize(true);
                }

                // An empty TextureSet means textures are not loaded yet, so navigation is deferred
                // to Helper_TexturesLoaded; otherwise defaults are applied and the move happens at
                // once.
                if (_collageBackgroundHelper.TextureSet.Count == 0)
                {
                    _collageBackgroundHelper.TexturesLoaded += new TexturesLoadedHandler(Helper_TexturesLoaded);
                    _collageBackgroundHelper.LoadTextures();
                }
                else
                {
                    UpdateTextureDefaultSettings();


                    if (_redirectNeeded)
                    {
                        Redirect("curated");
                    }
                    else
                    {
                        Navigate("curated");
                    }
                }
            }
            else if (startOption == CollageStartOption.GuideMe)
            {
                // GuideMe needs no textures; the helper is passed on in State only when designs
                // are installed, with its background style switched to Designs.
                if (_collageBackgroundHelper != null && _collageBackgroundHelper.DesignsInstalled)
                {
                    _collageBackgroundHelper.CurrentBackgroundStyle = BackgroundStyle.Designs;
                    State["collage-background-helper"] = _collageBackgroundHelper;
                }

                if(_redirectNeeded)
                {
                    Redirect("guideMe");
                }
                else
                {
                    Navigate("guideMe");
                }
            }
            else
            {
                State["collage-layout-style"] = Cfg.GetString(AUTO_COLLAGE_SETTINGS,
                                                               EXPRESS_LAYOUT_STYLE, "01_Kiosk-Classic");

                if (_collageBackgroundHelper == null)
                {
                    _collageBackgroundHelper = new CollageBackgroundHelper(State);
                }

                if (_collageBackgroundHelper.TextureSet.Count == 0)
                {
                    _collageBackgroundHelper.TexturesLoaded += new TexturesLoadedHandler(Helper_TexturesLoaded);
                    _collageBackgroundHelper.LoadTextures();
                }
                else
                {
                    UpdateTextureDefaultSettings();


                    if(_redirectNeeded)
                    {
                        Redirect("express");
                    }
                    else
                    {
                        Navigate("express");
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the screen is shown. For example, with express enabled and GuideMe
        /// disabled, the XOR is true, so Express is tapped and Redirect is returned; with both
        /// enabled or both disabled, None is returned and the tiles are shown.
        /// </summary>
        public ViewChange InitializeKioskFormView()
        {
            bool expressEnabled = CollageSettings.ExpressCollageEnabled;
            bool guideMeEnabled = CollageSettings.GuideMeCollageEnabled;

            // check targetted curation product scenario first
            if (State.Contains("PreselectedCuratedProduct"))
            {
                // Must be set before the tap so the tapped path redirects instead of navigating.
                _redirectNeeded = true;
                StartOptionTapped(CollageStartOption.Curated);

                return ViewChange.Redirect;
            }

            //if only one option is available redirect to that guided/express selection page
            if (expressEnabled ^ guideMeEnabled)
            {
                _redirectNeeded = true;
                if(expressEnabled)
                {                
                    StartOptionTapped(CollageStartOption.Express);
                }
                else
                {
                    StartOptionTapped(CollageStartOption.GuideMe);
                }

                return ViewChange.Redirect;
            }
            else
            {
                //enable both and display options
                return ViewChange.None;
            }
        }

        #endregion

        #region IController Members

        public ObservableCollection<CollageStartOptionViewModel> StartOptions
        {
            get { return _startOptions; }
        }

        #endregion

        #region BaseController Overrides

        /// <summary>
        /// The action button is hidden; moving on happens only through a tile tap.
        /// </summary>
        public override bool ActionVisible
        {
            get { return false; }
        }

        public override string ActionTextKey
        {
            get { return "Common.Next"; }
        }
        /// <summary>
        /// Only for application names containing "collagepanel" in any case (for example
        /// "CollagePanel-XL" lowers to "collagepanel-xl") that also have a CURRENTPRODUCTID is the
        /// header the product's localized text, picked by the metric-or-English key; otherwise the
        /// base header is used.
        /// </summary>
        public override string HeaderText
        {
            get
            {
                string currentProductId = null;

                // The as cast yields null when the value is not a string, which the next check and
                // IsNullOrEmpty handle.
                var appName = State["application-name"] as string;
                if (appName != null)
                    appName = appName.ToLower();

                if (!String.IsNullOrEmpty(appName) &&
                    appName.Contains("collagepanel") &&
                    State.Contains("CURRENTPRODUCTID"))
                {
                    currentProductId = State["CURRENTPRODUCTID"].ToString();
                }

                if (String.IsNullOrEmpty(currentProductId))
                {
                    return base.HeaderText;
                }

                return MediaSupport.Instance.GetTextString(MediaSupport.Instance.GetMetricOrEnglishKey(currentProductId));
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only Express and GuideMe get tiles, in that order; Curated is reached only through a
        /// preselected curated product.
        /// </summary>
        private void CreateStartOptions()
        {
            _startOptions = new ObservableCollection<CollageStartOptionViewModel>();
            CollageStartOptionViewModel express = new CollageStartOptionViewModel
            {
                CollageStartOption = CollageStartOption.Express,
                ImageKey = "FormCollageStartOptionsXL.Express",
                TextKey = "FormCollageStartOptionsXL.Express",
                MarketingTextKey = "FormCollageStartOptionsXL.ExpressMarketingText",
                AutomationName = "ExpressButton"
            };
         
            CollageStartOptionViewModel guideMe = new CollageStartOptionViewModel
            {
                CollageStartOption = CollageStartOption.GuideMe,
                ImageKey = "FormCollageStartOptionsXL.GuideMe",
                TextKey = "FormCollageStartOptionsXL.GuideMe",
                MarketingTextKey = "FormCollageStartOptionsXL.GuideMeMarketingText",
                AutomationName = "GuideMeButton"
            };

            _startOptions.Add(express);
            _startOptions.Add(guideMe);
        }

        void Helper_TexturesLoaded()
        {
            // Unsubscribing first stops a later load on the same helper from firing navigation
            // again; removing a new delegate instance works because delegate equality compares
            // target and method.
            _collageBackgroundHelper.TexturesLoaded -= new TexturesLoadedHandler(Helper_TexturesLoaded);

            Thread.Sleep(100);

            UpdateTextureDefaultSettings();

            
            // Publishes the loaded helper so the next form can use its textures and current
            // selection.
            State["collage-background-helper"] = _collageBackgroundHelper;

            // GuideMe never waits for textures, so any option other than Curated here can only be
            // Express.
            if (_startOption == CollageStartOption.Curated)
            {
                if(_redirectNeeded)
                {
                    Redirect("curated");
                }
                else
                {
                    Navigate("curated");
                }
            }
            else
            {
                if(_redirectNeeded)
                {
                    Redirect("express");
                }
                else
                {
                    Navigate("express");
                }                
            }
        }


        /// <summary>
        /// Which configuration section supplies the defaults depends on whether State holds
        /// PreselectedCuratedProduct, not on _startOption.
        /// </summary>
        private void UpdateTextureDefaultSettings()
        {
            _collageBackgroundHelper.CurrentBackgroundStyle = BackgroundStyle.Texture;

            string textureID = null;
            string textureTintName = null;

            if (State.Contains("PreselectedCuratedProduct"))
            {
                textureID = Cfg.GetString(CURATED_AUTO_COLLAGE_SETTINGS, CURATED_TEXTURE_ID);
                textureTintName = Cfg.GetString(CURATED_AUTO_COLLAGE_SETTINGS, CURATED_TEXTURE_TINT);
            }
            else
            {
                textureID = Cfg.GetString(AUTO_COLLAGE_SETTINGS, EXPRESS_TEXTURE_ID);
                textureTintName = Cfg.GetString(AUTO_COLLAGE_SETTINGS, EXPRESS_TEXTURE_TINT);
            }

            TextureBackgroundViewModel texture =
                _collageBackgroundHelper.GetTextureByID(textureID);

            // Falls back to the first texture when the configured ID is missing or unknown; on
            // both call paths TextureSet is non-empty by this point.
            if(texture == null)
            {
                texture = _collageBackgroundHelper.TextureSet[0];
            }
            _collageBackgroundHelper.TextureTapped(texture);

            // Matches the configured tint by name among the helper's tints, falling back to the
            // first tint when there is no match.
            ColorSelectionViewModel defaultColor = ColorSelectionHelper.GetColorViewModelByName(_collageBackgroundHelper.TextureTints.ToList(), textureTintName);

            if (defaultColor == null)
            {
                defaultColor =
                    _collageBackgroundHelper.TextureTints[0];
            }

            _collageBackgroundHelper.TintTapped(defaultColor);

            // Later forms read these keys to render the themed texture background with the chosen
            // theme, background index and tint color.
            State["themed-background"] = "true";
            State["themed-background-theme"] = texture.BackgroundTheme.Theme;
            State["themed-background-theme-index"] = texture.BackgroundTheme.BackgroundIndex;
            State["texture-custom-color-choice"] = defaultColor.DrawingColor;
        }

        #endregion
    }
}
