/*
 * Runs a screen for choosing a collage layout. On entry it reads the motif named in State, falling
 * back to "KioskCollageMotif". It gets an ordered list of layout style ids from configuration, or
 * from the motif's own ids when configuration has none, and builds one tile view model per id.
 * Replacing LayoutStyleButtons also signals the tile size and gutter properties, which derive
 * their values from the tile count. A selection flag, cleared on entry, makes only the first tile
 * choice store its name in State and navigate, and it cancels a pending back navigation.
 */
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Styles;

using Microsoft.ApplicationBlocks.UIProcess;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;

namespace Velneto.PM.WPF.Views.CompositionXL
{
	public class FormCollageSelectLayoutXLController : CompositionControllerBase, FormCollageSelectLayoutXL.IController
	{	
		// UI layout constraints
		public const int MAX_LARGE_BUTTONS = 3;
		/// <summary>
		/// Count thresholds for tile size: 0 to 3 tiles get large tiles, 4 to 8 get medium, and 9
		/// or more get small; the gutter is large for up to 8 tiles.
		/// </summary>
		public const int MAX_MEDIUM_BUTTONS = 8;

        public const double LARGE_BUTTON_WIDTH = 430.0;
		public const double LARGE_BUTTON_HEIGHT = 400.0;

		public const double MEDIUM_BUTTON_WIDTH = 390.0;
		public const double MEDIUM_BUTTON_HEIGHT = 362.0;

        public const double SMALL_BUTTON_WIDTH = 350.0;
        public const double SMALL_BUTTON_HEIGHT = 326.0;

        public const double LARGE_GUTTER = 22.0;
        public const double SMALL_GUTTER = 12.0;

        protected ObservableCollection<object> _layoutStyleButtonModels;
        /// <summary>
        /// Cleared in EnteringForm and set by the first DoButtonSelected call; it blocks repeat
        /// selections and checks HandlePrevious.
        /// </summary>
        private bool _layoutButtonSelected;
        /// <summary>
        /// Rewritten by GetLayoutStyleIDList on every call, depending on the motif id.
        /// </summary>
        private string _configPath;

        #region Constructors - Destructors
        public FormCollageSelectLayoutXLController(Navigator navigator) : base(navigator)
		{
            _log = new LoggingHelper("FormCollageSelectLayoutXLController");
            // The can-execute predicate always returns true, so DoButtonSelected filters duplicate
            // taps through the selection flag rather than CanExecute.
            ButtonSelectedCommand = new DelegateCommand(new Action<Object>(o =>
            {
                DoButtonSelected(o);
            }),
            new Func<object, bool>(o =>
            {
                return true;
            }));
         }
		#endregion Constructors - Destructors

		public override string ActionTextKey { get { return "Common.Next"; } }

		public override bool ActionVisible { get { return false; } }

        public override async void HandlePrevious()
        {
            // Waits a second before going back, so a tile selected during that delay sets the flag
            // and stops the back navigation.
            await Task.Delay(1000);

            if (!_layoutButtonSelected)
            {
                base.HandlePrevious();
            }
        }

        public override void EnteringForm()
        {
            // Reset on every visit so the form accepts a fresh selection after returning to it.
            _layoutButtonSelected = false;

            ObservableCollection<object> layoutStyleButtons = new ObservableCollection<object>();

            try
            {
                string collageMotif = "KioskCollageMotif";
                if (State.Contains("CollageMotif"))
                {
                    collageMotif = State["CollageMotif"].ToString();
                }

                IMotif motif = MotifsManager.Instance.GetMotif(collageMotif);

                // A missing motif, or one with no layout ids, leaves the tile list empty.
                if (motif != null && motif.LayoutStyleIds.Count > 0)
                {
                    // Configured value names replace the motif's ids outright rather than
                    // filtering them, so they decide both which tiles appear and their order.
                    List<string> motifLayoutStyleIds = GetLayoutStyleIDList(motif);

                    foreach (var layoutStyleId in motifLayoutStyleIds)
                    {
                        TileButtonViewModel layoutButton = new TileButtonViewModel(layoutStyleId);
                        // A layout id such as "Grid4" becomes the key "LayoutStyle.Grid4", which
                        // is shared by the text, the image and the automation name.
                        string layoutStyleButtonKey = "LayoutStyle" + "." + layoutStyleId;
                        layoutButton.TextKey = layoutStyleButtonKey;
                        layoutButton.ImageKey = layoutStyleButtonKey;
                        layoutButton.ImageAreaBackgroundColorKey = "FormCollageSelectLayoutXL.TileImageBackground";
                        layoutButton.TextAreaBackgroundColorKey = "FormInputSelect.TileTextBackground";
                        layoutButton.TextColorKey = "FormInputSelect.TileTextForeground";
                        layoutButton.AutomationName = layoutStyleButtonKey;

                        layoutStyleButtons.Add(layoutButton);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception retrieving layout styles! {0}", ex.ToString());
            }
            finally
            {
                // Runs even after an exception, so the view always receives a list, possibly empty
                // or partial, along with the size and gutter notifications.
                LayoutStyleButtons = layoutStyleButtons;
            }
        }

        private List<string> GetLayoutStyleIDList(IMotif motif)
        {
            List<string> layoutStyleKeyNames = null;

            if (motif.MotifId.Equals("KioskCollageCanvasMotif"))
            {
                _configPath = @"AutoCollagePrivate\CollageCanvasLayoutStyleIdList";
            }
            else
            {
                _configPath = @"AutoCollagePrivate\CollageLayoutStyleIdList";
            }

            // The value names under the chosen configuration path give the display order of the
            // layout ids.
            layoutStyleKeyNames = Cfg.GetValueNames(_configPath).ToList<string>();
            if (layoutStyleKeyNames == null || layoutStyleKeyNames.Count == 0)
            {
                // no sorting specified -- use the sorting implicit on the motif list
                layoutStyleKeyNames = new List<string>(motif.LayoutStyleIds);
                // Sorted with the default string comparer, because the motif's ids carry no
                // configured order.
                layoutStyleKeyNames.Sort();
            }

            return layoutStyleKeyNames;
        }

        public ObservableCollection<object> LayoutStyleButtons
        {
            get { return _layoutStyleButtonModels; }
            set
            {
                _layoutStyleButtonModels = value;
                // Tile size and gutter are computed from the collection count, so bindings must
                // re-read them whenever the collection is replaced.
                RaisePropertyChanged("LayoutStyleButtons");

                RaisePropertyChanged("ButtonTileSize");
                RaisePropertyChanged("ButtonTileGutter");
            }
        }

        public DelegateCommand ButtonSelectedCommand { get; set; }

        public virtual double ButtonTileGutter
        {
            get
            {
                // For example, 8 tiles give 22 and 9 give 12, and a null collection also gives 12.
                if ((_layoutStyleButtonModels != null) &&
                    (_layoutStyleButtonModels.Count <= MAX_MEDIUM_BUTTONS))
                {
                    return LARGE_GUTTER;
                }
                else
                {
                    return SMALL_GUTTER;
                }
            }
        }

        public virtual Size ButtonTileSize
        {
            get
            {
                // For example, 0 to 3 tiles give 430x400, 5 give 390x362, and 9 tiles or a null
                // collection fall through to 350x326.
                if (_layoutStyleButtonModels != null)
                {
                    if (_layoutStyleButtonModels.Count <= MAX_LARGE_BUTTONS)
                    {
                        // use the larger tiles
                        return new Size(LARGE_BUTTON_WIDTH, LARGE_BUTTON_HEIGHT);
                    }
                    else if (_layoutStyleButtonModels.Count <= MAX_MEDIUM_BUTTONS)
                    {
                        // use the medium tiles
                        return new Size(MEDIUM_BUTTON_WIDTH, MEDIUM_BUTTON_HEIGHT);
                    }
                }
                
                // use the small tiles
                return new Size(SMALL_BUTTON_WIDTH, SMALL_BUTTON_HEIGHT);
            }
        }

        public virtual string ContainerBackgroundColorKey
        {
            get { return "FormInputSelect.Background"; }
        }

        protected virtual void DoButtonSelected(object o)
        {
            if (!_layoutButtonSelected)
            {
                _layoutButtonSelected = true;
                // Notifies bound controls that the command state changed, although the predicate
                // still reports it executable.
                ButtonSelectedCommand.RaiseCanExecuteChanged();

                TileButtonViewModel tileViewModel = o as TileButtonViewModel;

                if (tileViewModel != null)
                {
                    // Stored before navigating, so the next form can read the chosen layout from
                    // State.
                    State["collage-layout-style"] = tileViewModel.Name;

                    // A substring match, so any tile name containing the designer id routes to the
                    // designer layout screen instead of continuing.
                    if (tileViewModel.Name.Contains(DESIGNER_LAYOUT_ID))
                    {
                        Navigate("SelectDesignerLayout");
                    }
                    else
                    {
                        Navigate("continue");
                    }
                }
            }
        }
	}
}
