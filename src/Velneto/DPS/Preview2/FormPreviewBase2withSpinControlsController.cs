/*
 * Connects the spin controls, quantity buttons and accept/reject/select-all buttons of a preview
 * form to the inherited _products list. The getters summarize the selected products into one value
 * or one enabled flag. The handlers change the selected products in place. All of them read the
 * same shared _products entries, so what a getter shows reflects the most recent handler call.
 * Most enable checks return false while CheckIfOrderLocked reports true. Quantity and acceptance
 * changes are copied to linked entries by list position: pairs for duplex products and groups of
 * four for duplex greeting cards.
 */
using System;
using System.Windows.Forms;


using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Common;


using Velneto.DPS.ManageOrders;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.DPS.Preview2
{
	/// <summary>
	/// Responsible for all business logic of the upcoming controls. 
	/// </summary>
	internal class FormPreviewBase2withSpinControlsController : FormPreviewBase2Controller, FormPreviewBase2withSpinControls.IPreviewBase2withSpinControls, FormPreviewBase2.IPreviewBase2
	{
		#region Local variables

        /// <summary>
        /// logging helper object
        /// </summary>
        Velneto.RetailPlatform.Logging.LoggingHelper _log;

		#endregion

		#region Constructor

        /// <summary>
        /// Passes the navigator to the base controller, then creates the logging helper under this
        /// class's name.
        /// </summary>
        public FormPreviewBase2withSpinControlsController(Navigator navigator)
			: base(navigator)
		{
            _log = new Velneto.RetailPlatform.Logging.LoggingHelper("FormPreviewBase2withSpinControlsController");
		}

		#endregion

		#region IPreviewBase2 Members

		// Filter 1 public members
		public string Filter1Key
		{
			// The five key properties return fixed label keys for the spin controls, numbered in
			// the same order as the FilterNValue, FilterNClicked and EnableFilterN members below.
			get { return "FormPreviewOrder.lblRed"; }
		}
		public string Filter2Key
		{
			get { return "FormPreviewOrder.lblGreen"; }
		}
		public string Filter3Key
		{
			get { return "FormPreviewOrder.lblBlue"; }
		}
		public string Filter4Key
		{
			// The fourth control uses the density label key, but its value, edits and limits use
			// the brightness fields (BrightEdit, FilterNames.Brightness, _minBright/_maxBright).
			get { return "FormPreviewOrder.lblDensity"; }
		}
		public string Filter5Key
		{
			get { return "FormPreviewOrder.lblContrast"; }
		}

		/// <summary>
		/// Reports the red adjustment shared by every selected product, or INDETERMINATE_VALUE when
		/// the selected products differ. For example, selected RedEdit values 3 and 3 give "3",
		/// while 3 and 5 give INDETERMINATE_VALUE as text.
		/// </summary>
		public string Filter1Value
		{
			get
			{
				// INDETERMINATE_VALUE also means "no value seen yet", so a selected product whose
				// own value equals it is handled as if no value had been taken, and the next
				// selected product's value is adopted.
				int filterValue = INDETERMINATE_VALUE;
				for (int index = 0; index < _products.Count; index++)
				{
					if (_products[index]._selected)
					{
						int tempValue = _products[index].RedEdit;
						if (filterValue == INDETERMINATE_VALUE)
						{
							filterValue = tempValue;
						}
						else if (filterValue != tempValue)
						{
							// Once two selected values disagree the result cannot become
							// determinate again, so the loop stops early.
							filterValue = INDETERMINATE_VALUE;
							break;
						}
					}
				}

				// With no selected products, or an empty list, the initial INDETERMINATE_VALUE is
				// returned as its string form.
				return filterValue.ToString();
			}
		}
		/// <summary>
		/// Uses the same agreement rule as Filter1Value, applied to GreenEdit; the next three
		/// getters apply it to BlueEdit, BrightEdit and ConEdit.
		/// </summary>
		public string Filter2Value
		{
			get
			{
				int filterValue = INDETERMINATE_VALUE;
				for (int index = 0; index < _products.Count; index++)
				{
					if (_products[index]._selected)
					{
						int tempValue = _products[index].GreenEdit;
						if (filterValue == INDETERMINATE_VALUE)
						{
							filterValue = tempValue;
						}
						else if (filterValue != tempValue)
						{
							filterValue = INDETERMINATE_VALUE;
							break;
						}
					}
				}

				return filterValue.ToString();
			}
		}
		public string Filter3Value
		{
			get
			{
				int filterValue = INDETERMINATE_VALUE;
				for (int index = 0; index < _products.Count; index++)
				{
					if (_products[index]._selected)
					{
						int tempValue = _products[index].BlueEdit;
						if (filterValue == INDETERMINATE_VALUE)
						{
							filterValue = tempValue;
						}
						else if (filterValue != tempValue)
						{
							filterValue = INDETERMINATE_VALUE;
							break;
						}
					}
				}

				return filterValue.ToString();
			}
		}
		/// <summary>
		/// The fourth value is read from BrightEdit, to match the brightness edits made by
		/// Filter4Clicked.
		/// </summary>
		public string Filter4Value
		{
			get
			{
				int filterValue = INDETERMINATE_VALUE;
				for (int index = 0; index < _products.Count; index++)
				{
					if (_products[index]._selected)
					{
						int tempValue = _products[index].BrightEdit;
						if (filterValue == INDETERMINATE_VALUE)
						{
							filterValue = tempValue;
						}
						else if (filterValue != tempValue)
						{
							filterValue = INDETERMINATE_VALUE;
							break;
						}
					}
				}

				return filterValue.ToString();
			}
		}
		public string Filter5Value
		{
			get
			{
				int filterValue = INDETERMINATE_VALUE;
				for (int index = 0; index < _products.Count; index++)
				{
					if (_products[index]._selected)
					{
						int tempValue = _products[index].ConEdit;
						if (filterValue == INDETERMINATE_VALUE)
						{
							filterValue = tempValue;
						}
						else if (filterValue != tempValue)
						{
							filterValue = INDETERMINATE_VALUE;
							break;
						}
					}
				}

				return filterValue.ToString();
			}
		}
       
        /// <summary>
        /// Each FilterNClicked handler calls SetOrderDirty and then passes the direction and its
        /// filter name to the inherited EditImages, which applies the step to the images.
        /// </summary>
        public void Filter1Clicked(bool increased)
        {
            SetOrderDirty();
            EditImages(increased, FilterNames.Red);
        }

        public void Filter2Clicked(bool increased)
        {
            SetOrderDirty();
            EditImages(increased, FilterNames.Green); 
        }

        public void Filter3Clicked(bool increased)
        {
            SetOrderDirty();
            EditImages(increased, FilterNames.Blue);        
        }

        public void Filter4Clicked(bool increased)
        {
            SetOrderDirty();
            EditImages(increased, FilterNames.Brightness);        
        }

        public void Filter5Clicked(bool increased)
        {
            SetOrderDirty();
            EditImages(increased, FilterNames.Contrast);            
        }

        /// <summary>
        /// Enables the red up button when at least one selected, editable product is still below
        /// its own _maxR. Each product is checked against its own limit, so a mixed selection stays
        /// enabled while any one product can still move.
        /// </summary>
        public bool EnableFilter1Up
        {
            get
            {
                // A locked order disables the button no matter what the products contain.
                if (CheckIfOrderLocked())
                    return false;

                bool enabled = false;
                for (int index = 0; index < _products.Count; index++)
                {
                    if (_products[index]._selected && _products[index]._editable && _products[index].RedEdit < _products[index]._maxR)
                    {
                        enabled = true;
                        break;
                    }
                }

                return enabled;
            }
        }

        public bool EnableFilter2Up
        {
            get
            {
                if (CheckIfOrderLocked())
                    return false;

                bool enabled = false;
                for (int index = 0; index < _products.Count; index++)
                {
                    if (_products[index]._selected && _products[index]._editable && _products[index].GreenEdit < _products[index]._maxG)
                    {
                        enabled = true;
                        break;
                    }
                }

                return enabled;
            }
        }

        public bool EnableFilter3Up
        {
            get
            {
                if (CheckIfOrderLocked())
                    return false;

                bool enabled = false;
                for (int index = 0; index < _products.Count; index++)
                {
                    if (_products[index]._selected && _products[index]._editable && _products[index].BlueEdit < _products[index]._maxB)
                    {
                        enabled = true;
                        break;
                    }
                }

                return enabled;
            }
        }

        /// <summary>
        /// The brightness up check compares BrightEdit with each product's _maxBright, in line with
        /// Filter4Value.
        /// </summary>
        public bool EnableFilter4Up
        {
            get
            {
                if (CheckIfOrderLocked())
                    return false;

                bool enabled = false;
                for (int index = 0; index < _products.Count; index++)
                {
                    if (_products[index]._selected && _products[index]._editable && _products[index].BrightEdit < _products[index]._maxBright)
                    {
                        enabled = true;
                        break;
                    }
                }

                return enabled;
            }
        }

        public bool EnableFilter5Up
        {
            get
            {
                if (CheckIfOrderLocked())
                    return false;

                bool enabled = false;
                for (int index = 0; index < _products.Count; index++)
                {
                    if (_products[index]._selected && _products[index]._editable && _products[index].ConEdit < _products[index]._maxCon)
                    {
                        enabled = true;
                        break;
                    }
                }

                return enabled;
            }
        }

        /// <summary>
        /// Mirrors the up checks: enabled when at least one selected, editable product is strictly
        /// above its own minimum for this channel.
        /// </summary>
        public bool EnableFilter1Down
        {
            get
            {
                if (CheckIfOrderLocked())
                    return false;

                bool enabled = false;
                for (int index = 0; index < _products.Count; index++)
                {
                    if (_products[index]._selected && _products[index]._editable && _products[index].RedEdit > _products[index]._minR)
                    {
                        enabled = true;
                        break;
                    }
                }

                return enabled;
            }
        }

        public bool EnableFilter2Down
        {
            get
            {
                if (CheckIfOrderLocked())
                    return false;

                bool enabled = false;
                for (int index = 0; index < _products.Count; index++)
                {
                    if (_products[index]._selected && _products[index]._editable && _products[index].GreenEdit > _products[index]._minG)
                    {
                        enabled = true;
                        break;
                    }
                }

                return enabled;
            }
        }

        public bool EnableFilter3Down
        {
            get
            {
                if (CheckIfOrderLocked())
                    return false;

                bool enabled = false;
                for (int index = 0; index < _products.Count; index++)
                {
                    if (_products[index]._selected && _products[index]._editable && _products[index].BlueEdit > _products[index]._minB)
                    {
                        enabled = true;
                        break;
                    }
                }

                return enabled;
            }
        }

        public bool EnableFilter4Down
        {
            get
            {
                if (CheckIfOrderLocked())
                    return false;

                bool enabled = false;
                for (int index = 0; index < _products.Count; index++)
                {
                    if (_products[index]._selected && _products[index]._editable && _products[index].BrightEdit > _products[index]._minBright)
                    {
                        enabled = true;
                        break;
                    }
                }

                return enabled;
            }
        }

        public bool EnableFilter5Down
        {
            get
            {
                if (CheckIfOrderLocked())
                    return false;

                bool enabled = false;
                for (int index = 0; index < _products.Count; index++)
                {
                    if (_products[index]._selected && _products[index]._editable && _products[index].ConEdit > _products[index]._minCon)
                    {
                        enabled = true;
                        break;
                    }
                }

                return enabled;
            }
        }       

		// Quantity public members
		public bool EnableQuantityUp
		{
			// Enables quantity up when a selected, accepted product has an updatable quantity
			// below the limit from GetMaxQuantityForProduct. Rejected products never enable it,
			// even when selected.
			get
			{
                if (CheckIfOrderLocked())
                    return false;

                bool enabled = false;
                for (int index = 0; index < _products.Count; index++)
                {
                    if (_products[index]._selected && _products[index]._accepted && QuantityUpdateable(index) && _products[index]._currentqty < GetMaxQuantityForProduct(index))
                    {
                        enabled = true;
                        break;
                    }
                }

                return enabled;
			}
		}
		public bool EnableQuantityDown
		{
			get
			{
                if (CheckIfOrderLocked())
                    return false;

                bool enabled = false;
                for (int index = 0; index < _products.Count; index++)
                {
                    // A quantity can go down to 0 but not below it, so a selected accepted product
                    // already at 0 does not enable this button.
                    if (_products[index]._selected && _products[index]._accepted && QuantityUpdateable(index) && _products[index]._currentqty > 0)
                    {
                        enabled = true;
                        break;
                    }
                }
                return enabled;
			}
		}

		/// <summary>
		/// Reports the quantity shared by the selected products. For example, accepted quantities 2
		/// and 2 give "2", while 2 and 4 give INDETERMINATE_VALUE.
		/// </summary>
		public string QuantityValue
		{
			get
			{
				int quantityValue = INDETERMINATE_VALUE;
				for (int index = 0; index < _products.Count; index++)
				{
					if (_products[index]._selected)
					{
						if (!_products[index]._accepted) // It is always INDETERMINATE if a single of them is not accepted
						{
							quantityValue = INDETERMINATE_VALUE;
							break;
						}

						// The first selected, accepted product sets the candidate. Any later
						// selected product with a different quantity ends the scan.
						if (quantityValue == INDETERMINATE_VALUE)
						{
							quantityValue = _products[index]._currentqty;
						}
						else if (quantityValue != _products[index]._currentqty)
						{
							quantityValue = INDETERMINATE_VALUE;
							break;
						}
					}
				}

				return quantityValue.ToString();
			}
		}

		/// <summary>
		/// Adds one to each selected product whose quantity can still be updated, up to its
		/// _maxqty. The new value is then copied to the linked entries of that product's duplex
		/// pair or greeting-card group.
		/// </summary>
		public void QuantityIncreased()
		{
			SetOrderDirty();
			for (int i = 0; i < _products.Count; i++)
			{
				if (_products[i]._selected)
				{
					// Quantity pairs have same print/filter data, make sure they match before increasing (we do not modify anything for locked products)
                    if (QuantityUpdateable(i) && _products[i]._currentqty < _products[i]._maxqty)
					{
						// After syncing, the loop index skips the linked entries already written.
						// An even duplex index skips its partner. A greeting card at i moves to
						// the group's last member; for example, i=5 gives i += 3 - 1, so i becomes
						// 7 and the loop continues at 8. These skips only happen when the
						// product's quantity was actually changed.
						_products[i]._currentqty++;

						// Adjust the quantity of the "pair"
                        if (_products[i]._duplexproduct)
						{
							// We are assuming wheel duplex and greeting cards are in pairs
							if (i % 2 == 0 && (i + 1) < _products.Count)
							{
								// A duplex pair is two adjacent entries starting at an even index.
								// The partner is i+1 for even i and i-1 for odd i; a partner
								// outside the list is not touched.
								_products[i + 1]._currentqty = _products[i]._currentqty;
							}
							else if (i % 2 == 1 && (i - 1) >= 0)
							{
								_products[i - 1]._currentqty = _products[i]._currentqty;
							}
						}
						else if (_products[i]._duplexgreetingcard)
						{
							// A greeting-card group is four entries starting at a multiple of 4. i
							// % 4 gives the position inside the group, and the other three members
							// get the new quantity; for example, i=4 updates 5, 6 and 7.
							if (i % 4 == 0 && (i + 3) < _products.Count)
							{
								_products[i + 1]._currentqty = _products[i]._currentqty;
								_products[i + 2]._currentqty = _products[i]._currentqty;
								_products[i + 3]._currentqty = _products[i]._currentqty;
							}
							else if (i % 4 == 1 && (i + 2) < _products.Count && (i - 1) >= 0)
							{
								// Position 1 in a group, for example i=5, copies to 6, 7 and 4.
								// Each branch first checks that every neighbor it writes exists,
								// so an incomplete group at the end of the list leaves its members
								// unchanged.
								_products[i + 1]._currentqty = _products[i]._currentqty;
								_products[i + 2]._currentqty = _products[i]._currentqty;
								_products[i - 1]._currentqty = _products[i]._currentqty;
							}
							else if (i % 4 == 2 && (i + 1) < _products.Count && (i - 2) >= 0)
							{
								_products[i + 1]._currentqty = _products[i]._currentqty;
								_products[i - 2]._currentqty = _products[i]._currentqty;
								_products[i - 1]._currentqty = _products[i]._currentqty;
							}
							else if (i % 4 == 3 && (i) < _products.Count && (i - 3) >= 0)
							{
								_products[i - 3]._currentqty = _products[i]._currentqty;
								_products[i - 2]._currentqty = _products[i]._currentqty;
								_products[i - 1]._currentqty = _products[i]._currentqty;
							}
						}

						// The other members of this group were already set above
						if (_products[i]._duplexproduct && i % 2 == 0)
							i++;
						else if (_products[i]._duplexgreetingcard)
							i += 3 - i % 4;
					}
				}
			}		
		}

		/// <summary>
		/// Mirrors QuantityIncreased: each selected, updatable product with a quantity above 0
		/// loses one unit, and the result is copied to its pair or group with the same index
		/// skipping.
		/// </summary>
		public void QuantityDecreased()
		{
			SetOrderDirty();
			for (int i = 0; i < _products.Count; i++)
			{
				if (_products[i]._selected)
				{
					// Duplex/GreetingCard pairs have same print/filter data, make sure they match before decreasing (we do not modify anything for locked products)
                    if (QuantityUpdateable(i) && _products[i]._currentqty > 0)
					{
						// The check above keeps the quantity from dropping below 0, because a
						// product already at 0 is left alone.
						_products[i]._currentqty--;

						// Adjust the quantity of the "pair"
                        if (_products[i]._duplexproduct)
						{
							// We are assuming wheel duplex and greeting cards are in pairs
							if (i % 2 == 0 && (i + 1) < _products.Count)
							{
								_products[i + 1]._currentqty = _products[i]._currentqty;
							}
							else if (i % 2 == 1 && (i - 1) >= 0)
							{
								_products[i - 1]._currentqty = _products[i]._currentqty;
							}
						}
						else if (_products[i]._duplexgreetingcard)
						{
							if (i % 4 == 0 && (i + 3) < _products.Count)
							{
								_products[i + 1]._currentqty = _products[i]._currentqty;
								_products[i + 2]._currentqty = _products[i]._currentqty;
								_products[i + 3]._currentqty = _products[i]._currentqty;
							}
							else if (i % 4 == 1 && (i + 2) < _products.Count && (i - 1) >= 0)
							{
								_products[i + 1]._currentqty = _products[i]._currentqty;
								_products[i + 2]._currentqty = _products[i]._currentqty;
								_products[i - 1]._currentqty = _products[i]._currentqty;
							}
							else if (i % 4 == 2 && (i + 1) < _products.Count && (i - 2) >= 0)
							{
								_products[i + 1]._currentqty = _products[i]._currentqty;
								_products[i - 2]._currentqty = _products[i]._currentqty;
								_products[i - 1]._currentqty = _products[i]._currentqty;
							}
							else if (i % 4 == 3 && (i) < _products.Count && (i - 3) >= 0)
							{
								_products[i - 3]._currentqty = _products[i]._currentqty;
								_products[i - 2]._currentqty = _products[i]._currentqty;
								_products[i - 1]._currentqty = _products[i]._currentqty;
							}
						}

						// The other members of this group were already set above
						if (_products[i]._duplexproduct && i % 2 == 0)
							i++;
						else if (_products[i]._duplexgreetingcard)
							i += 3 - i % 4;
					}
				}
			}		
		}

        /// <summary>
        /// Gives false for every product while the order is locked; otherwise the answer comes from
        /// the product's own _quantityupdatable flag. Subclasses can override it to add their own
        /// rules.
        /// </summary>
        protected virtual bool QuantityUpdateable(int index)
        {
            if (CheckIfOrderLocked())
                return false;

            return _products[index]._quantityupdatable;
        }

        /// <summary>
        /// The upper quantity limit used by EnableQuantityUp; here it is the product's _maxqty. The
        /// increase handler reads _maxqty directly.
        /// </summary>
        protected virtual int GetMaxQuantityForProduct(int index)
        {
            return _products[index]._maxqty;
        }

		/// <summary>
		/// Accepts all selected products
		/// </summary>
		public void AcceptedClicked()
		{
			// Sets _accepted to true on each selected product and on the members of its duplex
			// pair or greeting-card group, using the same index positions as the quantity
			// handlers. Members get the same value, so reaching them more than once does no harm.
			SetOrderDirty();
			for (int i = 0; i < _products.Count; i++)
			{
				if (_products[i]._selected)
				{
					_products[i]._accepted = true;

					// Adjust the acceptance of the "pair"
                    if (_products[i]._duplexproduct)
					{
						// We are assuming wheel duplex and greeting cards are in pairs
						if (i % 2 == 0 && (i + 1) < _products.Count)
						{
							_products[i + 1]._accepted = true;
						}
						else if (i % 2 == 1 && (i - 1) >= 0)
						{
							_products[i - 1]._accepted = true;
						}
					}
					else if (_products[i]._duplexgreetingcard)
					{
						// For example, selecting only entry 6 of a greeting card accepts entries
						// 4, 5, 6 and 7.
						if (i % 4 == 0 && (i + 3) < _products.Count)
						{
							_products[i + 1]._accepted = true;
							_products[i + 2]._accepted = true;
							_products[i + 3]._accepted = true;
						}
						else if (i % 4 == 1 && (i + 2) < _products.Count && (i - 1) >= 0)
						{
							_products[i + 1]._accepted = true;
							_products[i + 2]._accepted = true;
							_products[i - 1]._accepted = true;
						}
						else if (i % 4 == 2 && (i + 1) < _products.Count && (i - 2) >= 0)
						{
							_products[i + 1]._accepted = true;
							_products[i - 2]._accepted = true;
							_products[i - 1]._accepted = true;
						}
						else if (i % 4 == 3 && (i) < _products.Count && (i - 3) >= 0)
						{
							_products[i - 3]._accepted = true;
							_products[i - 2]._accepted = true;
							_products[i - 1]._accepted = true;
						}
					}
				}
			}		
		}

		/// <summary>
		/// Rejects all selected products
		/// </summary>
		public void RejectedClicked()
		{
			// The reverse of AcceptedClicked: it clears _accepted on selected products and their
			// linked entries. QuantityValue then reports INDETERMINATE_VALUE whenever a rejected
			// product is selected.
			SetOrderDirty();
			for (int i = 0; i < _products.Count; i++)
			{
				if (_products[i]._selected)
				{
					_products[i]._accepted = false;

					// Adjust the acceptance of the "pair"
                    if (_products[i]._duplexproduct)
					{
						// We are assuming wheel duplex and greeting cards are in pairs
						if (i % 2 == 0 && (i + 1) < _products.Count)
						{
							_products[i + 1]._accepted = false;
						}
						else if (i % 2 == 1 && (i - 1) >= 0)
						{
							_products[i - 1]._accepted = false;
						}
					}
					else if (_products[i]._duplexgreetingcard)
					{
						if (i % 4 == 0 && (i + 3) < _products.Count)
						{
							_products[i + 1]._accepted = false;
							_products[i + 2]._accepted = false;
							_products[i + 3]._accepted = false;
						}
						else if (i % 4 == 1 && (i + 2) < _products.Count && (i - 1) >= 0)
						{
							_products[i + 1]._accepted = false;
							_products[i + 2]._accepted = false;
							_products[i - 1]._accepted = false;
						}
						else if (i % 4 == 2 && (i + 1) < _products.Count && (i - 2) >= 0)
						{
							_products[i + 1]._accepted = false;
							_products[i - 2]._accepted = false;
							_products[i - 1]._accepted = false;
						}
						else if (i % 4 == 3 && (i) < _products.Count && (i - 3) >= 0)
						{
							_products[i - 3]._accepted = false;
							_products[i - 2]._accepted = false;
							_products[i - 1]._accepted = false;
						}
					}
				}
			}		
		}

		/// <summary>
		/// Selects all products
		/// </summary>
		public void SelectAllClicked()
		{			
			// Marks every product as selected. It does not call SetOrderDirty, unlike the handlers
			// that change product data.
			for (int i = 0; i < _products.Count; i++)
			{
                _products[i]._selected = true;
			}
		}

        public virtual bool EnableSelectAll
        {
            get
            {
                // Select-all is available whenever the order is not locked, with no check on the
                // products.
                if (CheckIfOrderLocked())
                    return false;
                else
                    return true;
            }
        }

        public virtual bool EnableAccept
        {
            get
            {
                // Enabled when the order is not locked and at least one selected product is not
                // yet accepted. With nothing selected it is disabled.
                if (CheckIfOrderLocked())
                    return false;

                bool enabled = false;
                for (int index = 0; index < _products.Count; index++)
                {
                    // If any selected and not accepted then return true
                    if (_products[index]._selected && !_products[index]._accepted)
                    {
                        enabled = true;
                        break;
                    }
                }

                return enabled;
            }
        }

        public virtual bool EnableReject
        {
            get
            {
                // Enabled when the order is not locked and at least one selected product is
                // currently accepted.
                if (CheckIfOrderLocked())
                    return false;

                bool enabled = false;
                for (int index = 0; index < _products.Count; index++)
                {
                    // If any selected and accepted then return true
                    if (_products[index]._selected && _products[index]._accepted)
                    {
                        enabled = true;
                        break;
                    }
                }

                return enabled;
            }
        }

		#endregion
	}
}
