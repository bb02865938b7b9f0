/*
 * Keeps a page's stored background settings (PageBackgroundInfo) in step with the design, texture
 * and picture picker lists that live in the base class. SelectCurrentPageSettings clears every
 * selection, switches to the style tab that matches BackgroundInfo.BackgroundStyle, and marks the
 * matching item, tint and picture colour option. UpdateCurrentPageSettings re-marks items in the
 * lists that are already loaded and does not switch tabs. When a texture or design is tapped, the
 * overrides build a new PageBackgroundInfo, store it as the current one and raise
 * BackgroundSelection with a stick-to-layout flag. BackgroundInfo must be set before the select
 * and update methods run, because they read it without a null check.
 */
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.ComponentModel;
using System.Linq;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    [Serializable]
    public class PageBackgroundHelper : BackgroundHelperBase, IPageBackgroundHelper
    {
        #region Protected Fields

        /// <summary>
        /// Backs BackgroundInfo. TextureTapped and DesignSelected also assign it directly, without
        /// going through the setter.
        /// </summary>
        protected PageBackgroundInfo _pageBackgroundInfo;

        #endregion Protected Fields


        #region Public Constructors

        /// <summary>
        /// All list and selection state comes from the base class, which is built from this state
        /// object.
        /// </summary>
        public PageBackgroundHelper(State state) : base(state)
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public PageBackgroundInfo BackgroundInfo
        {
            get
            {
                return _pageBackgroundInfo;
            }
            set
            {
                // The setter only stores the value and raises no change notification, so the
                // reference check has no effect beyond skipping a same-value assignment.
                if (value != _pageBackgroundInfo)
                {
                    _pageBackgroundInfo = value;
                }
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Rebuilds the whole picker for the page: all three selections are cleared first, so
        /// nothing stays marked from a previously shown page; then exactly one Select* method opens
        /// its tab and marks the item.
        /// </summary>
        public virtual void SelectCurrentPageSettings()
        {
            ClearDesignSelection();
            base.ClearTextureSelection();
            base.ClearPictureSelection();
            switch (BackgroundInfo.BackgroundStyle)
            {
                case BackgroundStyle.Design:

                    // When designs are not installed, a Design-style page opens the texture tab
                    // instead. SelectCurrentTexture then looks for Background.Id among the
                    // textures.
                    if (this.DesignsInstalled)
                    {
                        this.SelectCurrentDesign();
                    }
                    else
                    {
                        this.SelectCurrentTexture();
                    }
                    break;

                case BackgroundStyle.Texture:

                    this.SelectCurrentTexture();
                    break;

                // Picture and any other style value fall through to the picture tab.
                default:

                    this.SelectCurrentPicture();
                    break;
            }
            
        }

        /// <summary>
        /// Refreshes the selection marks without calling StyleTapped, so the visible tab stays as
        /// it is. Each branch returns as soon as it shows a match. When it falls through to break,
        /// nothing is left selected for that style.
        /// </summary>
        public virtual void UpdateCurrentPageSettings()
        {
            switch(this.BackgroundInfo.BackgroundStyle)
            {
                case BackgroundStyle.Design:

                    base.ClearTextureSelection();
                    base.ClearPictureSelection();

                    if(this.BackgroundInfo.Background == null)
                    {
                        this._currentDesignSelection = null;
                    }
                    else
                    {
                        // A design matches when the background Id contains its BackgroundBaseID.
                        // The texture and picture lookups instead compare IDs for equality.
                        this._currentDesignSelection = this.DesignSet.FirstOrDefault(b => BackgroundInfo.Background.Id.Contains(b.BackgroundBaseID));
                    }
                    foreach (DesignBackgroundViewModel designViewModel in this.DesignSet)
                    {
                        designViewModel.Selected = designViewModel == this._currentDesignSelection;
                    }
                    if (this._currentDesignSelection != null)
                    {
                        base.ShowSelectedDesign();
                        return;
                    }
                    break;
                case BackgroundStyle.Texture:

                    this.ClearDesignSelection();
                    base.ClearPictureSelection();
                    base.ClearTextureSelection();

                    // A texture is reselected only when the page's tint equals the tint now
                    // selected in the picker. With a different tint, the texture list stays
                    // cleared. _selectedTextureTint must be non-null whenever Background is set.
                    if(BackgroundInfo.Background != null && BackgroundInfo.TextureTint == _selectedTextureTint.DrawingColor)
                    {
                        this._currentTextureSelection = this.TextureSet.FirstOrDefault(delegate (TextureBackgroundViewModel t) {
                            return t.BackgroundTheme.BackgroundID == BackgroundInfo.Background.Id;
                        });

                        foreach (TextureBackgroundViewModel texviewModel in this.TextureSet)
                        {
                            texviewModel.Selected = texviewModel == this._currentTextureSelection;
                        }
                        if(this._currentTextureSelection != null)
                        {
                            base.ShowSelectedTexture();

                            return;
                        }
                    }
                    break;
                case BackgroundStyle.Picture:

                    this.ClearDesignSelection();
                    base.ClearTextureSelection();
                    // Becomes true only if both the colour effect and the tint agree with what the
                    // picker currently shows.
                    bool foundPictureTextureMatch = false;
                    // The page's effect must equal the effect implied by the selected colour type.
                    // For example, if the picker shows a type whose effect differs from
                    // PictureEffect, no picture is reselected.
                    if (BackgroundInfo.PictureEffect == this.GetPictureSelectedColorEffectType(this.SelectedPictureBackgroundColorType))
                    {
                        // A non-transparent page tint matches only a selected custom tint with
                        // exactly the same DrawingColor.
                        if(BackgroundInfo.PictureTint != System.Drawing.Color.Transparent)
                        {
                            if(SelectedPictureCustomTint != null && SelectedPictureCustomTint.DrawingColor == BackgroundInfo.PictureTint)
                            {
                                foundPictureTextureMatch = true;
                            }
                        }
                        else
                        {
                            // A transparent page tint means no custom tint. It matches when no
                            // custom tint is selected, or when the selected one is pure white (R,
                            // G and B all 255; alpha is not checked).
                            if(SelectedPictureCustomTint == null || (SelectedPictureCustomTint.DrawingColor.R == 255 && SelectedPictureCustomTint.DrawingColor.G == 255 && SelectedPictureCustomTint.DrawingColor.B == 255))
                            {
                                foundPictureTextureMatch = true;
                            }
                        }
                    }

                    // The picture selection was not cleared at the start of this case. The loop
                    // below overwrites every Selected flag, and the else branch clears it
                    // explicitly.
                    if(foundPictureTextureMatch)
                    {
                        this._currentPictureSelection = this.SelectedSet.FirstOrDefault(delegate (SelectionSetImageViewModel p) {
                            return p.InputSource.Identifier == BackgroundInfo.PictureBackgroundID;
                        });

                        foreach (SelectionSetImageViewModel selectionModel in this.SelectedSet)
                        {
                            selectionModel.Selected = selectionModel == this._currentPictureSelection;
                        }
                        if (this._currentPictureSelection != null)
                        {
                            base.ShowSelectedPicture();

                            return;
                        }
                    }
                    else
                    {
                        base.ClearPictureSelection();
                    }
                    break;
            }
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Opens the Design tab through StyleTapped and then clears the design marks, so only the
        /// page's own design ends up selected. Nothing happens if the Styles list has no Design
        /// entry.
        /// </summary>
        protected virtual void SelectCurrentDesign()
        {
            object model = this.Styles.FirstOrDefault(delegate (object s) {
                return ((BackgroundStyleViewModel)s).Style == BackgroundStyle.Design;
            });
            if (model != null)
            {
                this.StyleTapped(model);
                this.ClearDesignSelection();
                if (BackgroundInfo.Background != null)
                {
                    this._currentDesignSelection = this.DesignSet.FirstOrDefault(b => BackgroundInfo.Background.Id.Contains(b.BackgroundBaseID));

                    // If the design is not in the loaded set, the Favorite group is selected and
                    // the search runs again. SelectDesignGroupCompleted repeats the same lookup
                    // after it loads designs in the background.
                    if (this._currentDesignSelection == null)
                    {
                        DesignGroupViewModel designGroupViewModel = this.DesignGroups.FirstOrDefault(delegate (DesignGroupViewModel d) {
                            return d.DesignCategory == DesignBackgroundCategory.Favorite;
                        });
                        if (designGroupViewModel != null)
                        {
                            this.DesignGroupSelected(designGroupViewModel);
                        }

                        this._currentDesignSelection = this.DesignSet.FirstOrDefault(b => BackgroundInfo.Background.Id.Contains(b.BackgroundBaseID));
                    }

                    if (this._currentDesignSelection != null)
                    {
                        foreach (DesignBackgroundViewModel designViewModel in this.DesignSet)
                        {
                            designViewModel.Selected = designViewModel == this._currentDesignSelection;
                        }
                        base.ShowSelectedDesign();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the Texture tab, marks the texture whose BackgroundID equals the page's
        /// Background.Id, and then applies the page's texture tint. When Background is null, only
        /// the tab switch happens and no tint is applied.
        /// </summary>
        protected virtual void SelectCurrentTexture()
        {
            object model = this.Styles.FirstOrDefault(delegate (object s) {
                return ((BackgroundStyleViewModel)s).Style == BackgroundStyle.Texture;
            });
            if (model != null)
            {
                this.StyleTapped(model);
                base.ClearTextureSelection();

                if (BackgroundInfo.Background != null)
                {
                    this._currentTextureSelection = this.TextureSet.FirstOrDefault(delegate (TextureBackgroundViewModel t) {
                        return t.BackgroundTheme.BackgroundID == BackgroundInfo.Background.Id;
                    });

                    foreach (TextureBackgroundViewModel texviewModel in this.TextureSet)
                    {
                        texviewModel.Selected = texviewModel == this._currentTextureSelection;
                    }
                    if (this._currentTextureSelection != null)
                    {
                        base.ShowSelectedTexture();
                    }

                    // Tints are compared by R, G and B only, so an alpha difference still matches.
                    this.SelectedTextureTint = this.TextureTints.FirstOrDefault(delegate (ColorSelectionViewModel t) {
                        return ((t.Color.R == BackgroundInfo.TextureTint.R) && (t.Color.G == BackgroundInfo.TextureTint.G)) && (t.Color.B == BackgroundInfo.TextureTint.B);
                    });

                    if (this.SelectedTextureTint == null)
                    {
                        // With no matching tint, the first tint is used, so TextureTints must not
                        // be empty here.
                        this.SelectedTextureTint = this.TextureTints[0];
                    }

                    this.TintTapped(this.SelectedTextureTint);
                }               
            }
        }

        /// <summary>
        /// Opens the Picture tab, marks the picture whose InputSource.Identifier equals
        /// PictureBackgroundID, then restores the colour option and the custom tint.
        /// </summary>
        protected virtual void SelectCurrentPicture()
        {
            object model = this.Styles.FirstOrDefault(delegate (object s) {
                return ((BackgroundStyleViewModel)s).Style == BackgroundStyle.Picture;
            });
            if (model != null)
            {
                this.StyleTapped(model);
                this._currentPictureSelection = this.SelectedSet.FirstOrDefault(delegate (SelectionSetImageViewModel p) {
                    return p.InputSource.Identifier == BackgroundInfo.PictureBackgroundID;
                });
                foreach (SelectionSetImageViewModel selectionModel in this.SelectedSet)
                {
                    selectionModel.Selected = selectionModel == this._currentPictureSelection;
                }
                if (this._currentPictureSelection != null)
                {
                    base.ShowSelectedPicture();
                }

                // The colour type comes from PictureEffect, but any non-transparent PictureTint
                // overrides it with CustomTint. For example, a page with a red tint opens the
                // CustomTint option whatever its effect is.
                PictureBackgroundColorType type = PictureBackgroundColorType.None;
                type = this.GetPictureSelectedColorType(BackgroundInfo.PictureEffect);

                if (BackgroundInfo.PictureTint != System.Drawing.Color.Transparent)
                {
                    type = PictureBackgroundColorType.CustomTint;
                }
                PictureBackgroundColorViewModel colorViewModel = this.PictureColorOptions.FirstOrDefault(delegate (PictureBackgroundColorViewModel p) {
                    return p.ColorType == type;
                });
                // If no option has this colour type, no option is tapped and the current option
                // stays active.
                if (colorViewModel != null)
                {
                    this.PictureColorOptionTapped(colorViewModel);
                }

                if(BackgroundInfo.PictureTint != System.Drawing.Color.Transparent)
                {
                    // This can yield null when no tint has the same RGB, in which case the loop
                    // below leaves every tint unselected.
                    this.SelectedPictureCustomTint = this.PictureTints.FirstOrDefault(delegate (ColorSelectionViewModel t) {
                        return ((t.Color.R == BackgroundInfo.PictureTint.R) && (t.Color.G == BackgroundInfo.PictureTint.G)) && (t.Color.B == BackgroundInfo.PictureTint.B);
                    });
                }
                else
                {
                    // A transparent tint selects the first entry, so PictureTints must not be
                    // empty.
                    this.SelectedPictureCustomTint = this.PictureTints[0];
                }

                foreach (ColorSelectionViewModel t in PictureTints)
                {
                    t.Selected = (t == SelectedPictureCustomTint);
                }
                // The tint is applied only for the custom-tint colour type. Other colour types
                // keep their own effect without a tint.
                if (type == PictureBackgroundColorType.CustomTint)
                {
                    this.TintTapped(this.SelectedPictureCustomTint);
                }
            }
        }
        #endregion Protected Methods

        #region Public Events

        /// <summary>
        /// Receives the new page background and whether the current layout should be kept.
        /// </summary>
        public event PageBackgroundSelectionHandler BackgroundSelection;

        #endregion Public Events

        #region Protected Methods

        /// <summary>
        /// The default returns true. Subclasses override this to change the flag sent with
        /// BackgroundSelection.
        /// </summary>
        protected virtual bool CanStickToCurrentLayoutOnBackgroundChange()
        {
            return true;
        }

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Base handling runs first, so _currentTextureSelection reflects the tap before it is read
        /// here.
        /// </summary>
        public override void TextureTapped(TextureBackgroundViewModel textureViewModel)
        {
            base.TextureTapped(textureViewModel);

            bool stickToCurrentLayout = this.CanStickToCurrentLayoutOnBackgroundChange();

            // If no texture ends up selected, an empty PageBackgroundInfo is still stored and
            // raised.
            PageBackgroundInfo pageBackgroundInfo = new PageBackgroundInfo();
            
            if (_currentTextureSelection != null)
            {
                pageBackgroundInfo.Theme = this._currentTextureSelection.BackgroundTheme.Theme;
                pageBackgroundInfo.BackgroundIndex = this._currentTextureSelection.BackgroundTheme.BackgroundIndex;

                // The concrete background is resolved from the theme's Backgrounds at
                // BackgroundIndex. The index must be in range for that list.
                pageBackgroundInfo.Background = pageBackgroundInfo.Theme.Backgrounds[pageBackgroundInfo.BackgroundIndex];

                pageBackgroundInfo.BackgroundStyle = BackgroundStyle.Texture;
                // _selectedTextureTint must be non-null at this point, or this line throws.
                pageBackgroundInfo.TextureTint = this._selectedTextureTint.DrawingColor;
                pageBackgroundInfo.TextureBackgroundFilePath = this._currentTextureSelection.BackgroundTheme.ImagePath;
                pageBackgroundInfo.Opacity = 1d;
            }

            // Design and picture selections are cleared, and the texture selection is kept, so
            // only the tapped style stays marked.
            ClearDesignSelection();
            this.ClearPictureSelection();

            // The field is written directly, so BackgroundInfo reflects the new choice before
            // listeners run.
            _pageBackgroundInfo = pageBackgroundInfo;

            BackgroundSelection?.Invoke(pageBackgroundInfo, stickToCurrentLayout);
        }

        /// <summary>
        /// Builds the new page background from the selected design's first background. It sets no
        /// tint, and it still raises the event when nothing is selected.
        /// </summary>
        public override void DesignSelected(DesignBackgroundViewModel designModel)
        {
            base.DesignSelected(designModel);

            bool stickToCurrentLayout = this.CanStickToCurrentLayoutOnBackgroundChange();

            PageBackgroundInfo pageBackgroundInfo = new PageBackgroundInfo();
            if (this._currentDesignSelection != null && this._currentDesignSelection.Backgrounds != null)
            {
                // The first entry of Backgrounds must exist and be a ThemeBackground, or the cast
                // throws InvalidCastException.
                pageBackgroundInfo.Theme = ((ThemeBackground)this._currentDesignSelection.Backgrounds[0]).Theme;
                pageBackgroundInfo.BackgroundIndex = ((ThemeBackground)this._currentDesignSelection.Backgrounds[0]).BackgroundIndex;
                pageBackgroundInfo.Background = pageBackgroundInfo.Theme.Backgrounds[pageBackgroundInfo.BackgroundIndex];
                pageBackgroundInfo.BackgroundStyle = BackgroundStyle.Design;
                pageBackgroundInfo.Opacity = 1d;
            }

            this.ClearPictureSelection();
            this.ClearTextureSelection();

            _pageBackgroundInfo = pageBackgroundInfo;

            BackgroundSelection?.Invoke(pageBackgroundInfo, stickToCurrentLayout);
        }

        /// <summary>
        /// Finishes the background design-group load: it detaches and disposes the worker, appends
        /// the loaded designs, and restores the page's design selection.
        /// </summary>
        protected override void SelectDesignGroupCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            if (worker != null)
            {
                // The handlers are removed before Dispose so the finished worker holds no
                // reference to this helper.
                worker.DoWork -= new DoWorkEventHandler(this.SelectDesignGroupDoWork);
                worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.SelectDesignGroupCompleted);
                worker.Dispose();
            }

            // Results are appended only from the worker now stored in _designWorker, so results
            // from a superseded worker are ignored. The marking and HideProgress below still run
            // in that case.
            if (sender == _designWorker && e.Result is System.Collections.Generic.List<DesignBackgroundViewModel>)
            {
                foreach (DesignBackgroundViewModel designBackgroundViewModel in e.Result as System.Collections.Generic.List<DesignBackgroundViewModel>)
                {
                    this.DesignSet.Add(designBackgroundViewModel);
                }

                if (BackgroundInfo.Background != null)
                {
                    this._currentDesignSelection = this.DesignSet.FirstOrDefault(b => BackgroundInfo.Background.Id.Contains(b.BackgroundBaseID));
                }
            }

            // This runs even when no new designs were added, so the marks always agree with
            // _currentDesignSelection.
            foreach (DesignBackgroundViewModel designViewModel in this.DesignSet)
            {
                designViewModel.Selected = designViewModel == this._currentDesignSelection;
            }
            if (this._currentDesignSelection != null)
            {
                base.ShowSelectedDesign();
            }

            // The progress indicator is hidden on every path, including ignored results.
            base.HideProgress();
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Lets subclasses raise BackgroundSelection, since C# only allows an event to be invoked
        /// inside its declaring class.
        /// </summary>
        protected void SelectPageBackground(PageBackgroundInfo pageBackgroundInfo, bool stickToCurrentLayout)
        {
            BackgroundSelection?.Invoke(pageBackgroundInfo, stickToCurrentLayout);
        }

        #endregion Protected Methods
    }
}
