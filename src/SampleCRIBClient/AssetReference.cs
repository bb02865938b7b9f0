/*
 * Holds how one Asset is placed in an order (rotation, crop coordinates, crop switch and padding),
 * next to an order line contract and two enums. Each setting pairs with a Specified flag, and each
 * crop coordinate starts at Int32.MinValue, the same value as the unspecified constant.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.ISIXML;

namespace SampleCRIBClient
{
	public class AssetReference
	{
		public Asset asset;
		public bool rotationSpecified;
		public int rotation;
		public bool croppingSpecified;
		/// <summary>
		/// Compare a coordinate with this constant to tell whether it was set.
		/// </summary>
		public const int unspecified = Int32.MinValue;
		public int x1 = Int32.MinValue;
		public int x2 = Int32.MinValue;
		public int w = Int32.MinValue;
		public int y1 = Int32.MinValue;
		public int y2 = Int32.MinValue;
		public int h = Int32.MinValue;
		public CroppingEnabledOption croppingEnabled;
		public bool padToFitSpecified;
		public bool padToFit;

		public AssetReference(Asset a)
		{
			asset = a;
		}
		/// <summary>
		/// The flag is stored on the Asset rather than here, so any reference sharing that Asset
		/// sees the change.
		/// </summary>
		public bool AssetAlreadyOptimized
		{
			get { return asset.AssetAlreadyOptimized;  }
			set { asset.AssetAlreadyOptimized = value; }
		}

		/// <summary>
		/// Copies every setting from copy but binds them to a instead of copy's own asset.
		/// </summary>
		public AssetReference(Asset a, AssetReference copy)
		{
			asset = a;

			//rotation
			rotationSpecified = copy.rotationSpecified;
			rotation = copy.rotation;
			//cropping
			croppingSpecified = copy.croppingSpecified;
			x1 = copy.x1;
			x2 = copy.x2;
			w = copy.w;
			y1 = copy.y1;
			y2 = copy.y2;
			h = copy.h;
			croppingEnabled = copy.croppingEnabled;

			padToFitSpecified = copy.padToFitSpecified;
			padToFit = copy.padToFit;
		}
	}

	public interface IOrderLine
	{
		int Quantity { get; }
		decimal UnitPrice { get; }
		List<IOrderLine> Links { get; }
		void Summarize(System.Windows.Forms.ListBox summary);
		OrderLineType CreateOrderLine(int index, bool includePricing, bool includeSubtotal, CurrencyType currency, decimal taxPercent, List<Asset> usedAssets);
		OrderLineType LastOrderLine { get; }
	}
	public enum ProductAttributeDataType
	{
		String,
		Boolean,
		Integer,
		Float
	}
	public enum CroppingEnabledOption
	{
		option_unspecified,

		option_YES,
		option_yes,
		option_TRUE,
		option_true,

		option_NO,
		option_no,
		option_FALSE,
		option_false,

		option_SNAFU
	}
}
