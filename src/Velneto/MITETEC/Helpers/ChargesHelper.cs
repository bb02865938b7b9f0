/*
 * Works out how many units of each configured charge the selected products need and keeps the
 * totals in the task's session state. The constructor reads a config section whose value names are
 * product ids and whose values are charge ids. UpdateQuantitiesForCharges clears the stored
 * totals, starts every charge at zero and adds each mapped product's page count. It then asks the
 * cart to update charges it already holds. Session state, the product source and the cart are
 * fetched lazily from the task session for the state's TaskId.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.ShoppingCart;
using Velneto.RetailPlatform.Config;

namespace Velneto.MITETEC.Helpers
{
	public class ChargesHelper
	{
		private const string DocumentProductChargePrivate = "DocumentProductChargePrivate";
		protected State _state;
		protected Hashtable _sessionState;
		protected MIKE _mike;
		protected KpkShoppingCart _cart;
		protected Dictionary<string, string> _productChargeLookup = new Dictionary<string, string>();

		public ChargesHelper(State state)
		{
			_state = state;

			foreach (string currText in Cfg.GetValueNames(DocumentProductChargePrivate))
			{
				// Several products may name the same charge, so charge ids can repeat across
				// values.
				_productChargeLookup.Add(currText, Cfg.GetString(DocumentProductChargePrivate, currText));
			}
		}

		public void UpdateQuantitiesForCharges()
		{
			Dictionary<string, int> chargeQuantityLookup = null;
			// The dictionary already held in session is cleared and reused rather than replaced,
			// so any other holder of the same instance sees the new totals.
			if (SessionState.ContainsKey("charge-quantity-lookup"))
			{
				chargeQuantityLookup = SessionState["charge-quantity-lookup"] as Dictionary<string, int>;
				chargeQuantityLookup.Clear();
			}
			else
			{
				chargeQuantityLookup = new Dictionary<string, int>();
				SessionState["charge-quantity-lookup"] = chargeQuantityLookup;
			}

			// initlig to 0 used to be a necissity to insure all charges being evaluated
			// are rolled up into the correct product by reseting the value in the table
			// each time
			foreach (string currValue in _productChargeLookup.Values)
			{
				// Guarded because several products can map to one charge and Add would throw on
				// the second.
				if (!chargeQuantityLookup.ContainsKey(currValue))
				{
					chargeQuantityLookup.Add(currValue, 0);
				}
			}

			foreach (IProductInstance currProductInstance in Mike.GetSelectedProducts())
			{
				if (_productChargeLookup.ContainsKey(currProductInstance.ProductID))
				{
					// ClientData["total-pages"] must hold a boxed int for this cast to succeed.
					int TotalImages = (int)currProductInstance.ClientData["total-pages"];
					string charge = _productChargeLookup[currProductInstance.ProductID];
					// Two selected products mapped to one charge with 3 and 5 pages give that
					// charge a total of 8.
					if (chargeQuantityLookup.ContainsKey(charge))
					{
						chargeQuantityLookup[charge] += TotalImages;
					}
					else
					{
						chargeQuantityLookup.Add(charge, TotalImages);
					}
				}
			}

			// charges already in the cart are set to their updated quantities
			Cart.UpdateQuantitiesForExistingCharges();
		}

		// lazy loaded private instance variables

		protected Hashtable SessionState
		{	
			get
			{
				// Each lazy getter resolves the session once and caches the object for this
				// helper's lifetime.
				if (_sessionState == null)
				{
					ISession currSession = SessionManager.Instance.GetTaskSession(_state.TaskId);
					_sessionState = (Hashtable)currSession.GetBusinessObject("session-state");
				}
				return _sessionState;
			}
		}

		protected MIKE Mike
		{
			get
			{
				if (_mike == null)
				{
					ISession currSession = SessionManager.Instance.GetTaskSession(_state.TaskId);
					_mike = currSession.GetBusinessObject("mike") as MIKE;
				}
				return _mike;
			}
		}

		protected KpkShoppingCart Cart
		{
			get
			{
				if (_cart == null)
				{
					ISession currSession = SessionManager.Instance.GetTaskSession(_state.TaskId);
					_cart = currSession.GetBusinessObject("shopping-cart") as KpkShoppingCart;
				}
				return _cart;
			}
		}
	}
}
