/*
 * Drives a promotional selection form without previews, where the user picks only a copy count and
 * thumbnails are chosen at random to match it. On entry the form reads optional icon tags from
 * State and applies the default count. SetProductQuantity then selects or deselects one increment
 * of random thumbnails per change and tags the newly selected ones with the icons. The increment
 * and the minimum print count come from State, with built-in defaults. Going back clears the
 * cached batch and restores the saved session before base navigation.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Preview
{
    [CLSCompliant(false)]
    public class FormSelectNoPreviewController : FormPromoSelectTN6Controller
    {
        public const int DefSelectionIncr = 5;  //5 copies per minimum selection

        protected int _Quantity = 0;
        protected string _ProductID = "";

        protected string smallIcon = "genericPromoSmall";
        protected string largeIcon = "genericPromoLarge";

        public FormSelectNoPreviewController(Navigator navigator)
            : base(navigator)
        {
        }

        public override void HandleTimeout()
        {
            base.HandleTimeout();
        }

        public override void HandleAction()
        {
            base.HandleAction();
        }


        public override void HandlePrevious()
        {
            // The cached batch entries and _currentBatch are dropped before the "appmgr" session
            // is restored, so no part of this batch is left in State when navigation returns.
            State.Remove("batch-information");
            State.Remove("context-image-index");
            _currentBatch = null;

            //restore the session
            SessionManager.Instance.RestoreSession(State.TaskId, "appmgr");
            
            //You don't want to return to the main menu, you want to go back to the choose product menu
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            return base.HandleStartOver();
        }

        public string GetProductInfo()
        {
            return _ProductID;
        }

        public int GetProductQuantity()
        {
            return _Quantity;
        }

        public int MaximumQty
        {
            get { return _currentBatch.NumberOfSources; }
        }

        public void SetProductQuantity(int n)
        {
            // Each call moves the selection by at most one increment, whatever the size of the
            // change. For example, going from 0 to 15 with an increment of 5 gives five thumbnails
            // one copy each, while _Quantity records 15.
            if (n > _Quantity)
            {
                // if we have added some more number, we have to take care of them...
                RandomSelect();
            }
            else if (n < _Quantity)
            {
                RandomDeSelect();
            }

            _Quantity = n;
        }

        public int MinimumPrintCount
        {
            get
            {
                int retVal = 1;
                try
                {
                    // The unboxing cast throws when the key is missing or holds anything other
                    // than a boxed int. The catch then keeps the default of 1, and CopiesIncrement
                    // gets its default of 5 the same way.
                    retVal = (int)State["minimum-print-count"];

                }
                catch (Exception)
                {
                    //use default
                }

                return retVal;
            }
        }
        public int CopiesIncrement
        {
            get
            {
                int retVal = DefSelectionIncr;
                try
                {
                    retVal = (int)State["noPreview-selection-inc"];

                }
                catch (Exception)
                {
                    //use default
                }

                return retVal;
            }
        }
		/// <summary>
		/// initializes the product count to the default value
		/// </summary>
		public override void EnteringForm()
		{
            base.EnteringForm();
            if (State.Contains("ProdIconSmall"))
            {
                smallIcon = State["ProdIconSmall"].ToString();
            }
            if (State.Contains("ProdIconLarge"))
            {
                largeIcon = State["ProdIconLarge"].ToString();
            }
			//get default selection
            SetProductQuantity(CopiesIncrement);
		}

        #region private members
        private void RandomSelect()
        {
            Random random = new Random((int)DateTime.Now.Ticks);
            int index;
            int available = 0;
            for (int j = 0; j < Count; j++)
            {
                if (GetThumbnailQuantity(j) == 0)
                {
                    available++;
                }
            }
            // Capping at the number of unselected thumbnails means a free index always remains
            // while the loop runs. For example, with 3 free thumbnails and an increment of 5, only
            // 3 are chosen.
            int increment = Math.Min(CopiesIncrement, available);    //we will select one increment of random images
            for (int i = 0; i < increment; i++)
            {
                index = random.Next(Count);
                if (GetThumbnailQuantity(index) == 0)
                {
                    SetThumbnailQuantity(index, GetThumbnailQuantity(index) + 1);
                    ((IRenderableConfiguration)_currentBatch[index]).SmallProductIconTag = smallIcon;
                    ((IRenderableConfiguration)_currentBatch[index]).LargeProductIconTag = largeIcon;
                }
                else
                {
                    // A pick that lands on an already selected index does not count, so the loop
                    // ends only after increment distinct thumbnails each have one copy.
                    i--;    //go back and randomly select again...
                }
            }
        }
        private void RandomDeSelect()
        {
            Random random = new Random((int)DateTime.Now.Ticks);
            int index;
            int available = 0;
            for (int j = 0; j < Count; j++)
            {
                if (GetThumbnailQuantity(j) > 0)
                {
                    available++;
                }
            }
            // Deselection mirrors selection: it counts the thumbnails that have copies, caps the
            // increment at that count and removes one copy from each randomly chosen thumbnail. It
            // leaves their icon tags unchanged.
            int increment = Math.Min(CopiesIncrement, available);    //we will deselect one increment of random images
            for (int i = 0; i < increment; i++)
            {
                index = random.Next(Count);
                if (GetThumbnailQuantity(index) > 0)
                {
                    SetThumbnailQuantity(index, GetThumbnailQuantity(index) - 1);
                }
                else
                {
                    i--;    //go back and randomly deselect again...
                }
            }
        }
        #endregion
    }
}
