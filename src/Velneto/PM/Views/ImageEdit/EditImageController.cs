/*
 * Drives an auto-enhance editing screen: it opens an edit session on the current item's image,
 * exposes the enhancement level and its range read through the edit helper, adds or removes the
 * auto-enhance edit in the image's edit chain, and queues preview renders whose results come back
 * through PreviewReady. BeginEditing has to run before EnteringForm, ApplyAutoEnhance and
 * RemoveAutoEnhance, because they use mImage and mHelper, which EndEditing clears again. Per-item
 * flags ("enhancement-edit-rejected", "enhancement-edit-done") live in the item's ClientData. A
 * dialog flag lives in the task session's "session-state" hashtable. Leaving through Previous or
 * Start Over cancels the open edit and puts back the rejected flag captured on entry.
 */
using System;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormEditAutoEnhanceController : EditFormBaseController, FormEditAutoEnhance.IController
    {
        #region Events
        public event FormEditAutoEnhance.PreviewReadyHandler PreviewReady;
        #endregion

        #region Private Members
        IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// Set by BeginEditing and cleared by EndEditing, so it is non-null only while an edit is
        /// open.
        /// </summary>
        IEditFormHelper mHelper = null;
        IEditImage mImage = null;

        /// <summary>
        /// Level cache filled by EnteringForm from the helper; the min and max bound the level and
        /// pick the name and help strings.
        /// </summary>
        int _currentEnhancement = 0;
        int _maxEnhancement = 0;
        int _minEnhancement = 0;

        /// <summary>
        /// Rejected flag as it stood when the form was entered, so that leaving without committing
        /// can restore it.
        /// </summary>
        bool _initialRejectedState = false;

        #endregion

        #region Constructor

        public FormEditAutoEnhanceController(Navigator navigator) : base(navigator)
        {

        }
        #endregion

        #region IController members
        /// <summary>
        /// Cancels the edit and restores the item's rejected flag before the base class navigates
        /// away, so toggles made on this form are discarded.
        /// </summary>
        public override void HandlePrevious()
        {
            // End any edits in prgoress
            EndEditing(false);
            ResetRejectedState();

            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            // End any edits in prgoress
            EndEditing(false);
            ResetRejectedState();

            return base.HandleStartOver();
        }

        public int CurrentEnhancementLevel
        {
            get { return _currentEnhancement; }
            // While no edit is open mHelper is null, and the value only changes the local field
            // without reaching the image.
            set 
            {
                _currentEnhancement = value;
                if (mHelper != null)
                {
                    mHelper.WriteNamedIntParameter(ParameterNames.CorrectionValue, _currentEnhancement);
                }
            }
        }

        public int MaxEnhancementLevel
        {
            get { return _maxEnhancement; }
        }

        public int MinEnhancementLevel
        {
            get { return _minEnhancement; }
        }

        /// <summary>
        /// True only when the batch premium edit exists and its current name contains "RDIP" in any
        /// letter case, since the name is upper-cased before the search.
        /// </summary>
        public bool KPTApplied
        {
            get
            {
                bool bKpt = false;
                IApplyRDIP apply = GetCurrentImage().GetEdit(EditNames.BatchPremiumName) as IApplyRDIP;
                if (apply != null)
                {
                    string theName = apply.CurrentRDIP;
                    if (theName != null)
                    {
                        if (theName.ToUpper().IndexOf("RDIP") >= 0 )
                            bKpt = true;
                    }
                }
                return bKpt;
            }
        }

        /// <summary>
        /// Only the key's presence matters: the getter ignores the stored value and the setter does
        /// nothing for false, so once set the flag stays for the rest of the task session.
        /// </summary>
        public bool KPTDialogDisplayed
        {
            get
            {
                ISession task = SessionManager.Instance.GetTaskSession(State.TaskId);
                System.Collections.Hashtable bob = task.GetBusinessObject("session-state") as System.Collections.Hashtable;
                return bob.ContainsKey("kpt-dialog-displayed");
            }

            set
            {
                ISession task = SessionManager.Instance.GetTaskSession(State.TaskId);
                System.Collections.Hashtable bob = task.GetBusinessObject("session-state") as System.Collections.Hashtable;

                if (value == true)
                {
                    bob["kpt-dialog-displayed"] = true;
                }
            }
        }

        /// <summary>
        /// True only when the item carries the flag and its value is true; any exception, such as a
        /// non-bool value failing the cast, is caught and gives false.
        /// </summary>
        public bool EnhancementEditRejected
        {
            get
            {
                bool rejected = false;

                try
                {
                    IProductItem item = GetCurrentItem();
                    if (item != null)
                    {
                        if (item.ClientData.ContainsKey("enhancement-edit-rejected"))
                        {
                            if ((bool)(item.ClientData["enhancement-edit-rejected"]) == true)
                            {
                                rejected = true;
                            }
                        }
                    }
                }
                catch
                {

                    ProductEdits editChain = (ProductEdits)State["item-to-edit"];
                }

                return rejected;
            }
        }

        /// <summary>
        /// True until a committed edit (EndEditing(true)) has stored "enhancement-edit-done" on the
        /// item; also true when there is no current item.
        /// </summary>
        public bool FirstEnhancementEdit
        {
            get
            {
                bool firstEdit = true;

                IProductItem item = GetCurrentItem();
                
                if (item != null)
                {
                    if (item.ClientData.ContainsKey("enhancement-edit-done"))
                    {
                        firstEdit = false;
                    }
                }

                return firstEdit;
            }
        }

        /// <summary>
        /// Captures the rejected state before any toggling, then reads the current, max and min
        /// levels; mHelper is used unchecked, so BeginEditing must already have run.
        /// </summary>
        public void EnteringForm()
        {
            _initialRejectedState = EnhancementEditRejected;

            // Get useful state information
            _currentEnhancement = mHelper.ReadNamedIntParameter(ParameterNames.CorrectionValue);
            _maxEnhancement = mHelper.ReadNamedIntParameter(ParameterNames.MaxCorrectionValue);
            _minEnhancement = mHelper.ReadNamedIntParameter(ParameterNames.MinCorrectionValue);

        }

        /// <summary>
        /// Max is tested before min, so if both are equal the high text wins; with min 0 and max 2,
        /// level 0 gives the none text, 1 the normal text and 2 the high text.
        /// </summary>
        public string ConvertLevelToNameString(int enhancementLevel)
        {
            string nameCode = _mm.GetTextString("FormEditAutoEnhance.NormalEnhancement");
            
            if (enhancementLevel == _maxEnhancement)
            {
                nameCode = _mm.GetTextString("FormEditAutoEnhance.HighEnhancement");
            }
            else if (enhancementLevel == _minEnhancement)
            {
                nameCode = _mm.GetTextString("FormEditAutoEnhance.NoEnhancement");
            }

            return nameCode;
        }

        /// <summary>
        /// Same mapping as ConvertLevelToNameString, but returns the help tag key itself rather
        /// than looking up a text string.
        /// </summary>
        public string ConvertLevelToHelpTag(int enhancementLevel)
        {
            string helpCode = "FormEditAutoEnhance.Help.Normal";

            if (enhancementLevel == _maxEnhancement)
            {
                helpCode = "FormEditAutoEnhance.Help.High";
            }
            else if (enhancementLevel == _minEnhancement)
            {
                helpCode = "FormEditAutoEnhance.Help.None";
            }

            return helpCode;
        }

        /// <summary>
        /// Puts the edit back only if it is absent, so repeated calls never add it twice, and
        /// clears the rejected flag.
        /// </summary>
        public void ApplyAutoEnhance()
        {
            // Add auto-enhance edit back into chain
            if (mImage.EditIsInChain(EditNames.AutoEnhanceName) == false)
            {
                mImage.AddEdit(EditNames.AutoEnhanceName);
            }
            IProductItem item = GetCurrentItem();
            if (item != null)
            {
                if (item.ClientData.ContainsKey("enhancement-edit-rejected") == true)
                {
                    item.ClientData.Remove("enhancement-edit-rejected");
                }
            }

        }

        /// <summary>
        /// Marks the item as rejected after taking the edit out; errors while setting the flag are
        /// swallowed, leaving the chain change in place.
        /// </summary>
        public void RemoveAutoEnhance()
        {
            // Remove auto-enhance edit into chain
            if (mImage.EditIsInChain(EditNames.AutoEnhanceName) == true)
            {
                mImage.RemoveEdit(EditNames.AutoEnhanceName);
            }
            try
            {
                IProductItem item = GetCurrentItem();
                if (item != null)
                {
                    item.ClientData["enhancement-edit-rejected"] = true;
                }
            }
            catch
            { }
        }

        public void BeginEditing()
        {
            // Start a new edit
            mImage = GetCurrentImage();
            // Starts the edit with the compose and text edits named as a comma-separated exclusion
            // list, the same list the preview request uses.
            mHelper = mImage.BeginEdit2(EditNames.AutoEnhanceName, EditNames.CreativeComposeName + "," + EditNames.TextName);

            // Force cache point at this point in edit chain
            mImage.SetCachePoint();
            // Makes sure the auto-enhance edit is in the chain as soon as editing starts, so the
            // default state is enhanced.
            if (mImage.EditIsInChain(EditNames.AutoEnhanceName) == false)
            {
                mImage.AddEdit(EditNames.AutoEnhanceName);
            }
        }

        /// <summary>
        /// Without an open edit it only clears the fields, so HandlePrevious and HandleStartOver
        /// can call it unconditionally.
        /// </summary>
        public void EndEditing(bool commit)
        {
            if (mImage != null)
            {
                if (commit)
                {
                    IProductItem item = GetCurrentItem();
                    if (item != null)
                    {
                        // The done flag is written before the image edit is committed, and only on
                        // commit, which is what makes FirstEnhancementEdit turn false.
                        item.ClientData["enhancement-edit-done"] = true;
                    }
                    mImage.EndEdit(true);
                }
                else
                {
                    mImage.EndEdit(false);
                }
            }

            mImage = null;
            mHelper = null;
        }

        /// <summary>
        /// Throws when the current image cannot be rendered; if building or queuing the request
        /// fails, listeners get a null preview instead of never hearing back.
        /// </summary>
        public virtual void NeedPreviewImage(int maxDimension)
        {
            IRenderable ird = GetCurrentImage() as IRenderable;

            if (ird == null)
            {
                throw new Exception("Image data supplier does not implement IRenderable");
            }

            try
            {
                RenderRequest req = new RenderRequest("FormEditAutoEnhanceController", ird, new RenderRequest.RenderDoneHandler(PreviewRenderDone), (uint)maxDimension);
                req.InputRes = ImageSize.INPUTRES;
                req.EditExclusions = EditNames.CreativeComposeName + "," + EditNames.TextName;
                RenderThread.Queue.Add(req);
            }
            catch
            {
                RaisePreviewReady(null);
            }

        }

        [CLSCompliant(false)]
        protected virtual void PreviewRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            if (req != null)
            {
                req.OnRenderDone -= new RenderRequest.RenderDoneHandler(this.PreviewRenderDone);
            }

            Image img = renderInfo.RenderedImage;

            if ((renderInfo.Status != RenderRequest.RenderState.Complete) && (img != null))
            {
                img.Dispose();
                img = null;
            }

            // After this point the handler receives the image and is responsible for it.
            RaisePreviewReady(img);
        }

        #endregion

        #region Internal methods

        private void RaisePreviewReady(Image img)
        {
            if (PreviewReady != null)
            {
                PreviewReady(img);
            }
        }

        /// <summary>
        /// Rewrites the item's rejected flag to match _initialRejectedState: sets it when it was
        /// rejected on entry, otherwise removes any flag added since.
        /// </summary>
        private void ResetRejectedState()
        {
            IProductItem item = GetCurrentItem();
            if (item != null)
            {
                if (_initialRejectedState == true)
                {
                    item.ClientData["enhancement-edit-rejected"] = true;
                }
                else
                {
                    if (item.ClientData.ContainsKey("enhancement-edit-rejected") == true)
                    {
                        item.ClientData.Remove("enhancement-edit-rejected");
                    }
                }
            }

        }

        /// <summary>
        /// Returns null rather than throwing when the "item-to-edit" state entry is missing or is
        /// not an IProductItem.
        /// </summary>
        public override IProductItem GetCurrentItem()
        {
            IProductItem item = null;

            try
            {
                item = (IProductItem)State["item-to-edit"];
            }
            catch
            { 
            }

            return item;
        }
        #endregion
    }
}
