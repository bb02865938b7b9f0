/*
 * Provides the shared base for specialty products made of an ordered list of pages, where optional
 * special pages (cover, inside cover, title, inside back cover, back cover and two
 * fulfillment-only pages) surround the standard pages. Most settings are read from product
 * properties on first use and cached in nullable fields, where null means "not read yet"; ROX
 * loading can fill these fields ahead of time. Inputs are kept in a used list and an unused list,
 * and the page replacement methods move inputs between the two lists as the page factory swaps
 * pages. ROX conversion writes the cached fields out, and ROX loading reads them back, then
 * rebuilds pages in front-to-back type order and rebuilds the used list from the page holes. Save
 * and load hooks pass through to the page factory and to both input lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using PerfEvent = Velneto.RetailPlatform.PerformanceLogging.PerformanceEvent;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    #region SpecialtyPagedProduct
    [Serializable]
    public abstract class SpecialtyPagedProduct : SpecialtyProduct, ISpecialtyPagedProduct
	{
		#region Class Inputcompare

		/// <summary>
		/// Adapts a comparer of inputs so that it can order ObjRef wrappers: each comparison
		/// dereferences both wrappers through p and hands the two inputs to the wrapped comparer. A
		/// null comparer is accepted here and fails only at the first Compare call.
		/// </summary>
		protected class InputCompare : IComparer<ObjRef<IProductCompoundInput>>
		{
			private IComparer<IProductCompoundInput> mComparer;
			public InputCompare(IComparer<IProductCompoundInput> comparer)
			{
				mComparer = comparer;
			}
			public int Compare(ObjRef<IProductCompoundInput> x, ObjRef<IProductCompoundInput> y)
			{
				// force the objRef's to load
				return mComparer.Compare(x.p, y.p);
			}
		}

		#endregion

		#region ctor

        /// <summary>
        /// Every argument goes unchanged to the base constructor. With the defaults there is no
        /// product info, no automatic background image selection, no color effect and no layout
        /// selector.
        /// </summary>
        protected SpecialtyPagedProduct(IProductInfo20 productInfo = null, bool autoSelectBackgroundUserImage = false,
            ColorEffectType backgroundUserImageColorEffect = ColorEffectType.None, ICTSLayoutSelector CTSLayoutSelector = null)
            : base(productInfo, autoSelectBackgroundUserImage, backgroundUserImageColorEffect, CTSLayoutSelector)
        {
		}

		#endregion
		
		#region other fields: mbHasCoverPage, mbHasInsideCoverPage, mbHasTitlePage,
		// mbHasInsideBackCoverPage, mbHasBackCoverPage,
		// mbHasFulfillmentOnlySecondToLastPage, mbHasFulfillmentOnlyLastPage,
		// mMaxNumInputsPerPage,
		// mCoverPageFileName, mInsideCoverPageFileName, mTitlePageFileName, mInsideBackCoverPageFileName,
		// mBackCoverPageFileName, mFulfillmentOnlySecondToLastPageFileName, mFulfillmentOnlyLastPageFileName
		// mCoverPageProdIDOverride, mInsideCoverPageProdIDOverride, mTitlePageProdIDOverride,
		// mFulfillmentOnlySecondToLastPageProdIDOverride, mFulfillmentOnlyLastPageProdIDOverride,
		// mInsideBackCoverPageProdIDOverride, mBackCoverPageProdIDOverride,
		// mCoverPageDestOverride, mInsideCoverPageDestOverride, mTitlePageDestOverride,
		// mInsideBackCoverPageDestOverride, mBackCoverPageDestOverride,
		// mUsedInputs, mUnusedInputs, mbEnableDropShadows, mbEnableBorders,
		// mSuggestedMaxNumPages, mSuggestedMinNumPages, mAbsoluteMaxNumPages,
		// mIdealNumInputsPerPage, mPageNumbersEnabledOverride

		#region fields
		protected bool mbEnableDropShadows = true;
		/// <summary>
		/// Drop shadows and borders both start on. LoadFromROXObject also resets each one to true
		/// when the ROX object leaves it unspecified.
		/// </summary>
		protected bool mbEnableBorders = true;
		/// <summary>
		/// Null means the HasXxxPage property has not been read yet. The getters fill these on
		/// first access, and ConvertToROXObject marks a flag as specified only when its field is
		/// non-null.
		/// </summary>
		protected Nullable<bool> mbHasCoverPage;
		protected Nullable<bool> mbHasInsideCoverPage;
		protected Nullable<bool> mbHasTitlePage;
		protected Nullable<bool> mbHasInsideBackCoverPage;
		protected Nullable<bool> mbHasBackCoverPage;
		/// <summary>
		/// The fulfillment-only flags and their product identifier overrides are NonSerialized, so
		/// they come back null after deserialization and are read again from product properties.
		/// ROX conversion never writes them.
		/// </summary>
		[NonSerialized]
		protected Nullable<bool> mbHasFulfillmentOnlySecondToLastPage;
		[NonSerialized]
		protected Nullable<bool> mbHasFulfillmentOnlyLastPage;
		/// <summary>
		/// One file-name field serves both a CTS getter and an Image getter. IsCTSFile classifies
		/// the cached value: a name ending in .xml is returned only by the CTS getter, and anything
		/// else, including null, only by the Image getter.
		/// </summary>
		protected string mCoverPageFileName;
		protected string mInsideCoverPageFileName;
		protected string mTitlePageFileName;
		protected string mInsideBackCoverPageFileName;
		protected string mBackCoverPageFileName;
		protected string mFulfillmentOnlySecondToLastPageFileName;
		protected string mFulfillmentOnlyLastPageFileName;
		/// <summary>
		/// Null means not read yet. After the first read a missing property is cached as an empty
		/// string, so the property lookup is not repeated.
		/// </summary>
		protected string mCoverPageProdIDOverride;
		protected string mInsideCoverPageProdIDOverride;
		protected string mTitlePageProdIDOverride;
		[NonSerialized]
		protected string mFulfillmentOnlySecondToLastPageProdIDOverride;
		[NonSerialized]
		protected string mFulfillmentOnlyLastPageProdIDOverride;
		protected string mInsideBackCoverPageProdIDOverride;
		protected string mBackCoverPageProdIDOverride;
		protected string mCoverPageDestOverride;
		protected string mInsideCoverPageDestOverride;
		protected string mTitlePageDestOverride;
		protected string mInsideBackCoverPageDestOverride;
		protected string mBackCoverPageDestOverride;
		/// <summary>
		/// Null until first needed. The getter takes the value from the page factory, or else from
		/// the first part. The private setter pushes a new value to both places.
		/// </summary>
		protected int? mMaxNumInputsPerPage;
		/// <summary>
		/// Inputs placed in page holes and inputs the product holds but has not placed. MoveInputs
		/// is the usual way to shift an input from one list to the other without duplicating it.
		/// </summary>
		protected ObjRefList<IProductCompoundInput> mUsedInputs;
		protected ObjRefList<IProductCompoundInput> mUnusedInputs;
	    /// <summary>
	    /// Cached page-count limits and the ideal inputs per page. The ProductDestinationTag setter
	    /// clears the two suggested counts so they are looked up again for the new destination.
	    /// </summary>
	    private int? mSuggestedMaxNumPages = null;
	    private int? mSuggestedMinNumPages = null;
	    private int? mAbsoluteMaxNumPages = null;
	    private int? mIdealNumInputsPerPage = null;
		/// <summary>
		/// Three states: null means no override has been set. The setter sends any change to the
		/// page factory and to every page.
		/// </summary>
		protected bool? mPageNumbersEnabledOverride;
		#endregion

		#region protected virtual bool HasCoverPage { get; }
		/// <summary>
		/// Reads the HasCoverPage property once and caches it. A missing property means false, and
		/// "true" or "false" match in any letter case, so "TRUE" gives true. Any other text throws
		/// an exception naming the product tag. The value is cast to string, so a property stored
		/// as another type throws InvalidCastException.
		/// </summary>
		protected virtual bool HasCoverPage
		{
			get
			{
				if (mbHasCoverPage == null)
				{
					object val = GetProductProperty("HasCoverPage", false);
					if (val == null)
					{
						mbHasCoverPage = false;
					}
					else if (String.Compare((string)val, "true", true) == 0)
					{
						mbHasCoverPage = true;
					}
					else if (String.Compare((string)val, "false", true) == 0)
					{
						mbHasCoverPage = false;
					}
					else
					{
						// Text such as "yes" or "1" ends up here instead of falling back to a
						// default. The field stays null, so every later read tries again and
						// throws again.
						throw new Exception(string.Format(
							"ProductIdentifier ({0}) has ProductProperty row with PropertyName = 'HasCoverPage' and illegal PropertyValue \"{1}\"",
							ProductInfo.ProductTag, (string)val));
					}
				}
				return (bool)mbHasCoverPage;
			}
		}
		#endregion

		#region protected ISpecialtyPage Cover { get; }
		/// <summary>
		/// Scans from the first part and returns the first part whose PartType is Cover. Returns
		/// null when HasCoverPage is false or no part has that type. Every part it visits is cast
		/// to ISpecialtyPage, so a part of any other type throws InvalidCastException.
		/// </summary>
		protected ISpecialtyPage Cover
		{
			get
			{
				if (HasCoverPage)
				{
					for (int i = 0; i < NumberOfParts; i++)
					{
						ISpecialtyPage page = (ISpecialtyPage)GetPart(i);
						if (page.PartType == PartType.Cover) return page;
					}
				}
				return null;
			}
		}
		#endregion

		#region protected virtual bool HasInsideCoverPage { get; }
		/// <summary>
		/// Same lazy, case-insensitive parsing and caching as HasCoverPage, applied to the
		/// HasInsideCoverPage property.
		/// </summary>
		protected virtual bool HasInsideCoverPage
		{
			get
			{
				if (mbHasInsideCoverPage == null)
				{
					object val = GetProductProperty("HasInsideCoverPage", false);
					if (val == null)
					{
						mbHasInsideCoverPage = false;
					}
					else if (String.Compare((string)val, "true", true) == 0)
					{
						mbHasInsideCoverPage = true;
					}
					else if (String.Compare((string)val, "false", true) == 0)
					{
						mbHasInsideCoverPage = false;
					}
					else
					{
						throw new Exception(string.Format(
							"ProductIdentifier ({0}) has ProductProperty row with PropertyName = 'HasInsideCoverPage' and illegal PropertyValue \"{1}\"",
							ProductInfo.ProductTag, (string)val));
					}
				}
				return (bool)mbHasInsideCoverPage;
			}
		}
		#endregion

		#region protected virtual bool HasTitlePage { get; }
		/// <summary>
		/// Same parsing as HasCoverPage, for the HasTitlePage property. The result decides whether
		/// ROX loading builds a title page.
		/// </summary>
		protected virtual bool HasTitlePage
		{
			get
			{
				if (mbHasTitlePage == null)
				{
					object val = GetProductProperty("HasTitlePage", false);
					if (val == null)
					{
						mbHasTitlePage = false;
					}
					else if (String.Compare((string)val, "true", true) == 0)
					{
						mbHasTitlePage = true;
					}
					else if (String.Compare((string)val, "false", true) == 0)
					{
						mbHasTitlePage = false;
					}
					else
					{
						throw new Exception(string.Format(
							"Productdentifier ({0}) has ProductProperty row with PropertyName = 'HasTitlePage' and illegal PropertyValue \"{1}\"",
							ProductInfo.ProductTag, (string)val));
					}
				}
				return (bool)mbHasTitlePage;
			}
		}
		#endregion

		#region protected virtual bool HasInsideBackCoverPage { get; }
		/// <summary>
		/// Same parsing as HasCoverPage, for the HasInsideBackCoverPage property.
		/// NumSpecialBackPages counts it.
		/// </summary>
		protected virtual bool HasInsideBackCoverPage
		{
			get
			{
				if (mbHasInsideBackCoverPage == null)
				{
					object val = GetProductProperty("HasInsideBackCoverPage", false);
					if (val == null)
					{
						mbHasInsideBackCoverPage = false;
					}
					else if (String.Compare((string)val, "true", true) == 0)
					{
						mbHasInsideBackCoverPage = true;
					}
					else if (String.Compare((string)val, "false", true) == 0)
					{
						mbHasInsideBackCoverPage = false;
					}
					else
					{
						throw new Exception(string.Format(
							"ProductIdentifier ({0}) has ProductProperty row with PropertyName = 'HasInsideBackCoverPage' and illegal PropertyValue \"{1}\"",
							ProductInfo.ProductTag, (string)val));
					}
				}
				return (bool)mbHasInsideBackCoverPage;
			}
		}
		#endregion

		#region protected virtual bool HasBackCoverPage { get; }
		/// <summary>
		/// Same parsing as HasCoverPage, for the HasBackCoverPage property. BackCover and
		/// NumSpecialBackPages both depend on it.
		/// </summary>
		protected virtual bool HasBackCoverPage
		{
			get
			{
				if (mbHasBackCoverPage == null)
				{
					object val = GetProductProperty("HasBackCoverPage", false);
					if (val == null)
					{
						mbHasBackCoverPage = false;
					}
					else if (String.Compare((string)val, "true", true) == 0)
					{
						mbHasBackCoverPage = true;
					}
					else if (String.Compare((string)val, "false", true) == 0)
					{
						mbHasBackCoverPage = false;
					}
					else
					{
						throw new Exception(string.Format(
							"ProductIdentifier ({0}) has ProductProperty row with PropertyName = 'HasBackCoverPage' and illegal PropertyValue \"{1}\"",
							ProductInfo.ProductTag, (string)val));
					}
				}
				return (bool)mbHasBackCoverPage;
			}
		}
		#endregion

		#region protected ISpecialtyPage BackCover { get; }
		/// <summary>
		/// Scans from the last part toward the front, so if several parts carry BackCover, the one
		/// nearest the end is returned. Returns null when HasBackCoverPage is false or nothing
		/// matches.
		/// </summary>
		protected ISpecialtyPage BackCover
		{
			get
			{
				if (HasBackCoverPage)
				{
					for (int i = NumberOfParts - 1; i >= 0; i--)
					{
						ISpecialtyPage page = (ISpecialtyPage)GetPart(i);
						if (page.PartType == PartType.BackCover) return page;
					}
				}
				return null;
			}
		}
		#endregion

		#region protected virtual bool HasFulfillmentOnlySecondToLastPage { get; }
		/// <summary>
		/// Same parsing as HasCoverPage. When true, GetNumberOfPagesToBeFulfilled adds one page.
		/// ROX loading never sets this flag, so its value always comes from product properties.
		/// </summary>
		protected virtual bool HasFulfillmentOnlySecondToLastPage
		{
			get
			{
				if (mbHasFulfillmentOnlySecondToLastPage == null)
				{
					object val = GetProductProperty("HasFulfillmentOnlySecondToLastPage", false);
					if (val == null)
					{
						mbHasFulfillmentOnlySecondToLastPage = false;
					}
					else if (String.Compare((string)val, "true", true) == 0)
					{
						mbHasFulfillmentOnlySecondToLastPage = true;
					}
					else if (String.Compare((string)val, "false", true) == 0)
					{
						mbHasFulfillmentOnlySecondToLastPage = false;
					}
					else
					{
						throw new Exception(string.Format(
							"ProductIdentifier ({0}) has ProductProperty row with PropertyName = 'HasFulfillmentSecondToLastPage' and illegal PropertyValue \"{1}\"",
							ProductInfo.ProductTag, (string)val));
					}
				}
				return (bool)mbHasFulfillmentOnlySecondToLastPage;
			}
		}
		#endregion

		#region protected virtual bool HasFulfillmentOnlyLastPage { get; }
		/// <summary>
		/// Same parsing as HasCoverPage. When true, GetNumberOfPagesToBeFulfilled adds one page
		/// even though no part exists for it in Parts.
		/// </summary>
		protected virtual bool HasFulfillmentOnlyLastPage
		{
			get
			{
				if (mbHasFulfillmentOnlyLastPage == null)
				{
					object val = GetProductProperty("HasFulfillmentOnlyLastPage", false);
					if (val == null)
					{
						mbHasFulfillmentOnlyLastPage = false;
					}
					else if (String.Compare((string)val, "true", true) == 0)
					{
						mbHasFulfillmentOnlyLastPage = true;
					}
					else if (String.Compare((string)val, "false", true) == 0)
					{
						mbHasFulfillmentOnlyLastPage = false;
					}
					else
					{
						throw new Exception(string.Format(
							"ProductIdentifier ({0}) has ProductProperty row with PropertyName = 'HasFulfillmentOnlyLastPage' and illegal PropertyValue \"{1}\"",
							ProductInfo.ProductTag, (string)val));
					}
				}
				return (bool)mbHasFulfillmentOnlyLastPage;
			}
		}
		#endregion

		#region protected virtual string CoverPageCTSFileName
		/// <summary>
		/// Loads and qualifies the CoverPageFileName property, then returns the name only when it
		/// ends in .xml, or "" otherwise. A missing property leaves the field null, so each access
		/// repeats the property lookup. Example: a property of "front.xml" gives the qualified name
		/// here and "" from CoverPageImageFileName.
		/// </summary>
		protected virtual string CoverPageCTSFileName
		{
			get
			{
				if (mCoverPageFileName == null)
				{
					mCoverPageFileName = GetSpecialPageFileNameFromProductProperty("CoverPageFileName");
				}
				if (!IsCTSFile(mCoverPageFileName))
				{
					return "";
				}
				else
				{
					return mCoverPageFileName;
				}
			}
		}
		#endregion

		#region protected virtual string CoverPageImageFileName
		/// <summary>
		/// Works on the same cached value as CoverPageCTSFileName but returns non-.xml names. It
		/// returns null, not "", when the property is missing, so callers test the result with
		/// IsNullOrEmpty or a null-and-length check.
		/// </summary>
		protected virtual string CoverPageImageFileName
		{
			get
			{
				if (mCoverPageFileName == null)
				{
					mCoverPageFileName = GetSpecialPageFileNameFromProductProperty("CoverPageFileName");
				}
				if (!IsCTSFile(mCoverPageFileName))
				{
					return mCoverPageFileName;
				}
				else
				{
					return "";
				}
			}
		}
		#endregion

		#region protected virtual string InsideCoverPageCTSFileName
		/// <summary>
		/// The CTS side of the InsideCoverPageFileName property, which shares its cached field with
		/// InsideCoverPageImageFileName.
		/// </summary>
		protected virtual string InsideCoverPageCTSFileName
		{
			get
			{
				if (mInsideCoverPageFileName == null)
				{
					mInsideCoverPageFileName = GetSpecialPageFileNameFromProductProperty("InsideCoverPageFileName");
				}
				if (!IsCTSFile(mInsideCoverPageFileName))
				{
					return "";
				}
				else
				{
					return mInsideCoverPageFileName;
				}
			}
		}
		#endregion

		#region protected virtual string InsideCoverPageImageFileName
		/// <summary>
		/// The image side of the InsideCoverPageFileName property. A non-empty result makes ROX
		/// loading build the inside cover from this image, and removes one page from the fulfilled
		/// count.
		/// </summary>
		protected virtual string InsideCoverPageImageFileName
		{
			get
			{
				if (mInsideCoverPageFileName == null)
				{
					mInsideCoverPageFileName = GetSpecialPageFileNameFromProductProperty("InsideCoverPageFileName");
				}
				if (!IsCTSFile(mInsideCoverPageFileName))
				{
					return mInsideCoverPageFileName;
				}
				else
				{
					return "";
				}
			}
		}
		#endregion

		#region protected virtual string TitlePageCTSFileName
		/// <summary>
		/// The CTS side of the TitlePageFileName property. When no image name is set, ROX loading
		/// builds the title page from this file.
		/// </summary>
		protected virtual string TitlePageCTSFileName
		{
			get
			{
				if (mTitlePageFileName == null)
				{
					mTitlePageFileName = GetSpecialPageFileNameFromProductProperty("TitlePageFileName");
				}
				if (!IsCTSFile(mTitlePageFileName))
				{
					return "";
				}
				else
				{
					return mTitlePageFileName;
				}
			}
		}
		#endregion

		#region protected virtual string TitlePageImageFileName
		/// <summary>
		/// The image side of the TitlePageFileName property. It returns null when the property is
		/// missing, because the cached field is null.
		/// </summary>
		protected virtual string TitlePageImageFileName
		{
			get
			{
				if (mTitlePageFileName == null)
				{
					mTitlePageFileName = GetSpecialPageFileNameFromProductProperty("TitlePageFileName");
				}
				if (!IsCTSFile(mTitlePageFileName))
				{
					return mTitlePageFileName;
				}
				else
				{
					return "";
				}
			}
		}
		#endregion

		#region protected virtual string InsideBackCoverPageCTSFileName
		/// <summary>
		/// The CTS side of the InsideBackCoverPageFileName property. The fallback page built when
		/// ROX has no inside back cover also uses this file name.
		/// </summary>
		protected virtual string InsideBackCoverPageCTSFileName
		{
			get
			{
				if (mInsideBackCoverPageFileName == null)
				{
					mInsideBackCoverPageFileName = GetSpecialPageFileNameFromProductProperty("InsideBackCoverPageFileName");
				}
				if (!IsCTSFile(mInsideBackCoverPageFileName))
				{
					return "";
				}
				else
				{
					return mInsideBackCoverPageFileName;
				}
			}
		}
		#endregion

		#region protected virtual string InsideBackCoverPageImageFileName
		/// <summary>
		/// The image side of the InsideBackCoverPageFileName property. A non-empty result removes
		/// one page from GetNumberOfPagesToBeFulfilled when the inside back cover is enabled.
		/// </summary>
		protected virtual string InsideBackCoverPageImageFileName
		{
			get
			{
				if (mInsideBackCoverPageFileName == null)
				{
					mInsideBackCoverPageFileName = GetSpecialPageFileNameFromProductProperty("InsideBackCoverPageFileName");
				}
				if (!IsCTSFile(mInsideBackCoverPageFileName))
				{
					return mInsideBackCoverPageFileName;
				}
				else
				{
					return "";
				}
			}
		}
		#endregion

		#region protected virtual string BackCoverPageCTSFileName
		/// <summary>
		/// The CTS side of the BackCoverPageFileName property, cached in the same field that
		/// BackCoverPageImageFileName reads.
		/// </summary>
		protected virtual string BackCoverPageCTSFileName
		{
			get
			{
				if (mBackCoverPageFileName == null)
				{
					mBackCoverPageFileName = GetSpecialPageFileNameFromProductProperty("BackCoverPageFileName");
				}
				if (!IsCTSFile(mBackCoverPageFileName))
				{
					return "";
				}
				else
				{
					return mBackCoverPageFileName;
				}
			}
		}
		#endregion

		#region protected virtual string BackCoverPageImageFileName
		/// <summary>
		/// The image side of the BackCoverPageFileName property. A name without an .xml suffix,
		/// such as a picture file, is returned here.
		/// </summary>
		protected virtual string BackCoverPageImageFileName
		{
			get
			{
				if (mBackCoverPageFileName == null)
				{
					mBackCoverPageFileName = GetSpecialPageFileNameFromProductProperty("BackCoverPageFileName");
				}
				if (!IsCTSFile(mBackCoverPageFileName))
				{
					return mBackCoverPageFileName;
				}
				else
				{
					return "";
				}
			}
		}
		#endregion

		#region protected string FulfillmentOnlySecondToLastPageCTSFileName
		/// <summary>
		/// The CTS side of the FulfillmentOnlySecondToLastPageFileName property. Unlike the other
		/// file-name getters it is not virtual, so subclasses cannot replace it.
		/// </summary>
		protected string FulfillmentOnlySecondToLastPageCTSFileName
		{
			get
			{
				if (mFulfillmentOnlySecondToLastPageFileName == null)
				{
					mFulfillmentOnlySecondToLastPageFileName = GetSpecialPageFileNameFromProductProperty("FulfillmentOnlySecondToLastPageFileName");
				}
				if (!IsCTSFile(mFulfillmentOnlySecondToLastPageFileName))
				{
					return "";
				}
				else
				{
					return mFulfillmentOnlySecondToLastPageFileName;
				}
			}
		}
		#endregion

		#region protected virtual string FulfillmentOnlySecondToLastPageImageFileName
		/// <summary>
		/// The image side of the FulfillmentOnlySecondToLastPageFileName property, cached in the
		/// field that ConvertToROXObject also writes out.
		/// </summary>
		protected virtual string FulfillmentOnlySecondToLastPageImageFileName
		{
			get
			{
				if (mFulfillmentOnlySecondToLastPageFileName == null)
				{
					mFulfillmentOnlySecondToLastPageFileName = GetSpecialPageFileNameFromProductProperty("FulfillmentOnlySecondToLastPageFileName");
				}
				if (!IsCTSFile(mFulfillmentOnlySecondToLastPageFileName))
				{
					return mFulfillmentOnlySecondToLastPageFileName;
				}
				else
				{
					return "";
				}
			}
		}
		#endregion

		#region protected virtual string FulfillmentOnlyLastPageCTSFileName
		/// <summary>
		/// The CTS side of the FulfillmentOnlyLastPageFileName property. It shares its lazy load
		/// with FulfillmentOnlyLastPageImageFileName.
		/// </summary>
		protected virtual string FulfillmentOnlyLastPageCTSFileName
		{
			get
			{
				if (mFulfillmentOnlyLastPageFileName == null)
				{
					mFulfillmentOnlyLastPageFileName = GetSpecialPageFileNameFromProductProperty("FulfillmentOnlyLastPageFileName");
				}
				if (!IsCTSFile(mFulfillmentOnlyLastPageFileName))
				{
					return "";
				}
				else
				{
					return mFulfillmentOnlyLastPageFileName;
				}
			}
		}
		#endregion

		#region protected virtual string FulfillmentOnlyLastPageImageFileName
		/// <summary>
		/// The image side of the FulfillmentOnlyLastPageFileName property. If the property is
		/// missing, the result is null and the property is read again on the next call.
		/// </summary>
		protected virtual string FulfillmentOnlyLastPageImageFileName
		{
			get
			{
				if (mFulfillmentOnlyLastPageFileName == null)
				{
					mFulfillmentOnlyLastPageFileName = GetSpecialPageFileNameFromProductProperty("FulfillmentOnlyLastPageFileName");
				}
				if (!IsCTSFile(mFulfillmentOnlyLastPageFileName))
				{
					return mFulfillmentOnlyLastPageFileName;
				}
				else
				{
					return "";
				}
			}
		}
		#endregion

		#region protected virtual string CoverPageProdIDOverride
		/// <summary>
		/// Reads the CoverPageProductIdentifier property once. After that the field is never null,
		/// because a missing property is cached as "". ROX page loading passes this value as the
		/// first argument to the factory's CreatePage.
		/// </summary>
		protected virtual string CoverPageProdIDOverride
		{
			get
			{
				if (mCoverPageProdIDOverride == null)
				{
					string val = GetStringProductProperty("CoverPageProductIdentifier");
					mCoverPageProdIDOverride = (val == null ? "" : val);
				}
				return mCoverPageProdIDOverride;
			}
		}
		#endregion

		#region protected virtual string InsideCoverPageProdIDOverride
		/// <summary>
		/// Reads InsideCoverPageProductIdentifier once, caching "" when it is missing. ROX does not
		/// carry this value, so it always comes from product properties.
		/// </summary>
		protected virtual string InsideCoverPageProdIDOverride
		{
			get
			{
				if (mInsideCoverPageProdIDOverride == null)
				{
					string val = GetStringProductProperty("InsideCoverPageProductIdentifier");
					mInsideCoverPageProdIDOverride = (val == null ? "" : val);
				}
				return mInsideCoverPageProdIDOverride;
			}
		}
		#endregion

		#region protected virtual string TitlePageProdIDOverride
		/// <summary>
		/// Reads TitlePageProductIdentifier once, caching "" when it is missing. ROX does not carry
		/// this value.
		/// </summary>
		protected virtual string TitlePageProdIDOverride
		{
			get
			{
				if (mTitlePageProdIDOverride == null)
				{
					string val = GetStringProductProperty("TitlePageProductIdentifier");
					mTitlePageProdIDOverride = (val == null ? "" : val);
				}
				return mTitlePageProdIDOverride;
			}
		}
		#endregion

		#region protected virtual string FulfillmentOnlySecondToLastPageProdIDOverride
		/// <summary>
		/// Reads FulfillmentOnlySecondToLastPageProductIdentifier once, caching "" when it is
		/// missing. The backing field is NonSerialized, so the property is read again after
		/// deserialization.
		/// </summary>
		protected virtual string FulfillmentOnlySecondToLastPageProdIDOverride
		{
			get
			{
				if (mFulfillmentOnlySecondToLastPageProdIDOverride == null)
				{
					string val = GetStringProductProperty("FulfillmentOnlySecondToLastPageProductIdentifier");
					mFulfillmentOnlySecondToLastPageProdIDOverride = (val == null ? "" : val);
				}
				return mFulfillmentOnlySecondToLastPageProdIDOverride;
			}
		}
		#endregion

		#region protected virtual string FulfillmentOnlyLastPageProdIDOverride
		/// <summary>
		/// Reads FulfillmentOnlyLastPageProductIdentifier once, caching "" when it is missing. Like
		/// its sibling, the field is NonSerialized.
		/// </summary>
		protected virtual string FulfillmentOnlyLastPageProdIDOverride
		{
			get
			{
				if (mFulfillmentOnlyLastPageProdIDOverride == null)
				{
					string val = GetStringProductProperty("FulfillmentOnlyLastPageProductIdentifier");
					mFulfillmentOnlyLastPageProdIDOverride = (val == null ? "" : val);
				}
				return mFulfillmentOnlyLastPageProdIDOverride;
			}
		}
		#endregion

		#region protected virtual string InsideBackCoverPageProdIDOverride
		/// <summary>
		/// Reads InsideBackCoverPageProductIdentifier once, caching "" when it is missing. ROX
		/// loading passes it to CreatePage for the inside back cover.
		/// </summary>
		protected virtual string InsideBackCoverPageProdIDOverride
		{
			get
			{
				if (mInsideBackCoverPageProdIDOverride == null)
				{
					string val = GetStringProductProperty("InsideBackCoverPageProductIdentifier");
					mInsideBackCoverPageProdIDOverride = (val == null ? "" : val);
				}
				return mInsideBackCoverPageProdIDOverride;
			}
		}
		#endregion

		#region protected virtual string BackCoverPageProdIDOverride
		/// <summary>
		/// Reads BackCoverPageProductIdentifier once, caching "" when it is missing. ROX conversion
		/// carries this override, so a loaded value can stand in place of the property.
		/// </summary>
		protected virtual string BackCoverPageProdIDOverride
		{
			get
			{
				if (mBackCoverPageProdIDOverride == null)
				{
					string val = GetStringProductProperty("BackCoverPageProductIdentifier");
					mBackCoverPageProdIDOverride = (val == null ? "" : val);
				}
				return mBackCoverPageProdIDOverride;
			}
		}
		#endregion

		#region protected virtual string CoverPageDestOverride
		/// <summary>
		/// Reads CoverPageDestination once, caching "" when it is missing. When non-empty, ROX
		/// loading sets it as the FulfilledDestination attribute on a fulfilled cover page that has
		/// product info.
		/// </summary>
		protected virtual string CoverPageDestOverride
		{
			get
			{
				if (mCoverPageDestOverride == null)
				{
					string val = GetStringProductProperty("CoverPageDestination");
					mCoverPageDestOverride = (val == null ? "" : val);
				}
				return mCoverPageDestOverride;
			}
		}
		#endregion

		#region protected virtual string InsideCoverPageDestOverride
		/// <summary>
		/// Reads InsideCoverPageDestination once, caching "" when it is missing. It is applied to
		/// the inside cover the same way as the cover destination.
		/// </summary>
		protected virtual string InsideCoverPageDestOverride
		{
			get
			{
				if (mInsideCoverPageDestOverride == null)
				{
					string val = GetStringProductProperty("InsideCoverPageDestination");
					mInsideCoverPageDestOverride = (val == null ? "" : val);
				}
				return mInsideCoverPageDestOverride;
			}
		}
		#endregion

		#region protected virtual string TitlePageDestOverride
		/// <summary>
		/// Reads TitlePageDestination once, caching "" when it is missing. This is one of the three
		/// destinations that ROX conversion carries.
		/// </summary>
		protected virtual string TitlePageDestOverride
		{
			get
			{
				if (mTitlePageDestOverride == null)
				{
					string val = GetStringProductProperty("TitlePageDestination");
					mTitlePageDestOverride = (val == null ? "" : val);
				}
				return mTitlePageDestOverride;
			}
		}
		#endregion

		#region protected virtual string InsideBackCoverPageDestOverride
		/// <summary>
		/// Reads InsideBackCoverPageDestination once, caching "" when it is missing. It always
		/// comes from product properties.
		/// </summary>
		protected virtual string InsideBackCoverPageDestOverride
		{
			get
			{
				if (mInsideBackCoverPageDestOverride == null)
				{
					string val = GetStringProductProperty("InsideBackCoverPageDestination");
					mInsideBackCoverPageDestOverride = (val == null ? "" : val);
				}
				return mInsideBackCoverPageDestOverride;
			}
		}
		#endregion

		#region protected virtual string BackCoverPageDestOverride
		/// <summary>
		/// Reads BackCoverPageDestination once, caching "" when it is missing. ROX loading may
		/// already have filled the field, and then the property is skipped.
		/// </summary>
		protected virtual string BackCoverPageDestOverride
		{
			get
			{
				if (mBackCoverPageDestOverride == null)
				{
					string val = GetStringProductProperty("BackCoverPageDestination");
					mBackCoverPageDestOverride = (val == null ? "" : val);
				}
				return mBackCoverPageDestOverride;
			}
		}
		#endregion

		#endregion

		#region protected string GetSpecialPageFileNameFromProductProperty(string keyName)
		/// <summary>
		/// Returns null when the property is missing. Otherwise returns the property's string form
		/// after QualifySpecialPageFileName. Because missing maps to null, a getter that caches in
		/// a field and tests for null repeats this lookup on every access.
		/// </summary>
		protected string GetSpecialPageFileNameFromProductProperty(string keyName)
		{
			string IOPath = null;
			object val = GetProductProperty(keyName, false);
			if (val != null)
			{
				IOPath = QualifySpecialPageFileName(val.ToString());
			}
			return IOPath;
		}
		#endregion

		#region protected string QualifySpecialPageFileName(string originalFileName)
		/// <summary>
		/// A null or empty name is returned as it is, so it keeps meaning "no file". Any other name
		/// goes through PathAccessor.Qualify.
		/// </summary>
		protected string QualifySpecialPageFileName(string originalFileName)
		{
			string ret = originalFileName;
			if (!string.IsNullOrEmpty(originalFileName))
			{
				ret = Velneto.RetailPlatform.Config.PathAccessor.Qualify(originalFileName);
			}
			return ret;
		}
		#endregion

		#region protected int NumSpecialBackPages
		/// <summary>
		/// Counts only the inside back cover and back cover flags, so the result is 0, 1 or 2.
		/// Duplex filler and fulfillment-only pages are not counted.
		/// </summary>
		protected int NumSpecialBackPages
		{
			get
			{
				int n = 0;
				if (HasInsideBackCoverPage) n++;
				if (HasBackCoverPage) n++;
				return n;
			}
		}
		#endregion

		#region protected bool IsCTSFile(string fileName)
		/// <summary>
		/// Classifies a name only by a case-insensitive .xml suffix. For example, "Cover.XML" is a
		/// CTS file, while "cover.jpg", "" and null are not.
		/// </summary>
		protected bool IsCTSFile(string fileName)
		{
			bool isCTS = false;
			if (!string.IsNullOrEmpty(fileName) && fileName.ToLower().EndsWith(".xml"))
			{
				isCTS = true;
			}

			return isCTS;
		}
		#endregion

		#region protected string GetStringProductProperty(string keyName)
		/// <summary>
		/// Casts the raw property value to string, so null passes through and a non-string value
		/// throws InvalidCastException instead of being converted.
		/// </summary>
		protected string GetStringProductProperty(string keyName)
		{
			object o = GetProductProperty(keyName, false);
			if (o == null) return null;
			return ((string)o);
		}
		#endregion

		//------------------------------------------------------------
		// "PagedProduct"
		//------------------------------------------------------------

		#region public int MaxNumInputsPerPage
		public int MaxNumInputsPerPage
		{
			// Resolved once. The page factory takes priority, then the first part's
			// ProductMaxNumInputsPerPage. With neither a factory nor any part the getter throws,
			// and nothing is cached, so a later call can succeed.
			get
			{
				if (mMaxNumInputsPerPage == null)
				{
					if (SpecialtyPartFactory != null)
						mMaxNumInputsPerPage = ((ISpecialtyPageFactory)SpecialtyPartFactory).MaxNumInputsPerPage;
					else if (Parts.Count > 0)
						mMaxNumInputsPerPage = ((ISpecialtyPageInternal)Parts[0]).ProductMaxNumInputsPerPage;
					else
						throw new Exception("Can't calculate a value for MaxNumInputsPerPage at this time");
				}
				return (int)mMaxNumInputsPerPage;
			}
			// Marks the product dirty and caches the value, then pushes it to the factory and to
			// every part so all of them agree. Every part is cast to ISpecialtyPageInternal.
			private set
			{
				Dirty = true;
				mMaxNumInputsPerPage = value;
				if (SpecialtyPartFactory != null)
					((ISpecialtyPageFactory)SpecialtyPartFactory).MaxNumInputsPerPage = value;
				foreach (ISpecialtyProductPart specialtyProductPart in Parts)
				{
					((ISpecialtyPageInternal)specialtyProductPart).ProductMaxNumInputsPerPage = value;
				}
			}
		}
		#endregion

        #region protected ObjRefList<IProductCompoundInput> UsedInputs { get; set; }
	    /// <summary>
	    /// Created empty on first read, so callers never get null. Setting the list replaces it as
	    /// a whole and marks the product dirty.
	    /// </summary>
	    protected ObjRefList<IProductCompoundInput> UsedInputs
	    {
	        get
	        {
	            if (mUsedInputs == null) mUsedInputs = new ObjRefList<IProductCompoundInput>();
	            return mUsedInputs;
	        }
	        set
	        {
	            Dirty = true;
	            mUsedInputs = value;
	        }
	    }
		#endregion

        #region public override List<string> UsedInputStorageKeys { get; }
	    /// <summary>
	    /// Reads the field directly, so asking for the keys never creates a list. Without a list it
	    /// returns a new empty list.
	    /// </summary>
	    public override List<string> UsedInputStorageKeys
	    {
	        get
	        {
	            if (mUsedInputs == null) return new List<string>();
	            return mUsedInputs.StorageKeys;
	        }
	    }
		#endregion

        #region protected virtual bool TrackUnusedInputs
        /// <summary>
        /// Subclasses return false to turn off unused-input tracking. UnusedInputs then stays null
        /// and its setter throws.
        /// </summary>
        protected virtual bool TrackUnusedInputs
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region protected ObjRefList<IProductCompoundInput> UnusedInputs { get; set; }
	    /// <summary>
	    /// Created on first read only while tracking is on. With tracking off and no list, it
	    /// returns null, which is why ContainsInput, UserInputs and ROX conversion check for null.
	    /// </summary>
	    protected ObjRefList<IProductCompoundInput> UnusedInputs
	    {
	        get
	        {
                if (mUnusedInputs == null && TrackUnusedInputs)
                {
                    mUnusedInputs = new ObjRefList<IProductCompoundInput>();
                }
	            return mUnusedInputs;
	        }
	        set
	        {
                // Refused whenever tracking is off, even for a null value.
                if (!TrackUnusedInputs)
                    throw new Exception("You cannot set UnusedInputs on a SpecialtyPageProduct that does not track unused inputs");
	            Dirty = true;
	            mUnusedInputs = value;
	        }
	    }
		#endregion

        #region public override List<string> UnusedInputStorageKeys { get; }
	    /// <summary>
	    /// Like UsedInputStorageKeys, reads the field so that no empty list is created, and returns
	    /// a new empty list when there is none.
	    /// </summary>
	    public override List<string> UnusedInputStorageKeys
	    {
	        get
	        {
	            if (mUnusedInputs == null) return new List<string>();
	            return mUnusedInputs.StorageKeys;
	        }
	    }
		#endregion

        #region protected override void AppendAllUnusedInputs(List<IProductCompoundInput> inputs)
	    /// <summary>
	    /// Appends the unused inputs to the caller's list. It does nothing when no unused list
	    /// exists, and it reads the field so that it never creates one.
	    /// </summary>
	    protected override void AppendAllUnusedInputs(List<IProductCompoundInput> inputs)
	    {
			if (mUnusedInputs != null)
				inputs.AddRange(from i in mUnusedInputs select (IProductCompoundInput)i);
	    }
		#endregion

		#region public bool ContainsInput(IProductCompoundInput input)
		/// <summary>
		/// Verifies whether SpecialtyProduct contains the IProductCompoundInput. It includes both used and unused inputs
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public bool ContainsInput(IProductCompoundInput input)
		{
            // Throws ArgumentException naming "input" for a null argument, before either list is
            // touched. Reading UsedInputs below can create its empty list.
            if (input == null)
                throw new ArgumentException("input cannot be null or empty", "input");

            // With tracking off, only the used list is searched. Otherwise the unused list is
            // checked first, then the used list.
            if (UnusedInputs == null)
                return UsedInputs.Contains(input);

            return UnusedInputs.Contains(input) || UsedInputs.Contains(input);
		}
		#endregion

		#region public List<IProductCompoundInput> UserInputs { get; }
		public List<IProductCompoundInput> UserInputs
		{
			get
			{
				// Returns a new list each time, with unused inputs first and used inputs after
				// them. Adding to or removing from the result does not change the product.
				List<IProductCompoundInput> l = new List<IProductCompoundInput>();
				if (UnusedInputs != null && UnusedInputs.Count > 0)
				{
					l.AddRange(this.UnusedInputs);
				}
				if (UsedInputs.Count > 0) l.AddRange(this.UsedInputs);
				return l;
			}
		}
		#endregion

		#region protected void MoveInputs(ObjRefList<IProductCompoundInput> fmList, ObjRefList<IProductCompoundInput> toList, params IProductCompoundInput[] inputs)
		/// <summary>
		/// For each non-null input: removes it from fmList if present and appends it to toList if
		/// absent, so repeated moves leave one copy. Either list may be null, which makes the call
		/// a pure add or a pure remove. Example: moving A from used to unused when unused already
		/// holds A only drops A from used. Dirty is set for every non-null input, even when neither
		/// list changes.
		/// </summary>
		protected void MoveInputs(ObjRefList<IProductCompoundInput> fmList, ObjRefList<IProductCompoundInput> toList, params IProductCompoundInput[] inputs)
		{
			if (inputs == null || inputs.Length == 0) return;
			foreach (IProductCompoundInput input in inputs)
			{
				if (input != null)
				{
					Dirty = true;
					if (fmList != null && fmList.Contains(input))
					{
						fmList.Remove(input);
					}
					if (toList != null && !toList.Contains(input))
					{
						toList.Add(input);
					}
				}
			}
		}
		#endregion

		#region protected void DiscardPage(int pageIndex)
		/// <summary>
		/// Rejects indexes at or past the end. For a page that is not auto and whose index is below
		/// the layout selector's page count, the selector deletes its page first. Then the part is
		/// notified, deleted, removed from Parts, and the product is marked dirty. Every later part
		/// moves down one index.
		/// </summary>
		protected void DiscardPage(int pageIndex)
		{
			if (pageIndex >= Parts.Count)
				throw new IndexOutOfRangeException(string.Format(
					"pageIndex of {0} is invalid, fyi number of pages is {1}", pageIndex, Parts.Count));

			if (GetPart(pageIndex).PartLayoutType != PartLayoutType.Auto &&
				NGLULayoutSelector != null && pageIndex < NGLULayoutSelector.GetNumberOfPages())
			{
				NGLULayoutSelector.DeletePage(pageIndex);
			}
			((IPersistentObject2)GetPart(pageIndex)).OnDiscarded(null);
			((ISpecialtyProductPartInternal)GetPart(pageIndex)).Delete();
			Parts.RemoveAt(pageIndex);
			Dirty = true;
		}
		#endregion

		#region protected void ReplacePageInCollection(int pageIndex, ISpecialtyPageInternal replacementPage)
		protected void ReplacePageInCollection(int pageIndex, ISpecialtyPageInternal replacementPage)
		{
			// The cast uses as, so a part that is not an ISpecialtyPageInternal gives null here.
			ISpecialtyPageInternal page = GetPart(pageIndex) as ISpecialtyPageInternal;

			// Replacing a page with itself returns at once, so no discard happens and Dirty is not
			// set.
			if (object.ReferenceEquals(page, replacementPage))
			{
				// No replacement necessary
				return;
			}
			// We only discard the page when they're not the same because if we discard first, we wipe
			// out the holes and can't tell what we're discarding.
			DiscardPage(pageIndex);
			// The replacement takes the old index. Because DiscardPage removed the old part at
			// that index, inserting here leaves every other part where it was.
			replacementPage.PageIndex = pageIndex;
			Parts.Insert(pageIndex, replacementPage);
			Dirty = true;
			// The store, when one is attached, swaps its in-memory reference from the old page
			// object to the new one.
			if (Store != null)
			{
				Store.ReplaceInMemoryObject(page, replacementPage);
			}
		}
		#endregion

		#region protected ISpecialtyPage ReplacePageWithFreeFormPage(int pageIndex, bool bRemovedInputsAreRemovedFmProduct, params HoleDescriptor[] inputDescriptors)
		/// <summary>
		/// Only a non-special auto or free-form page can be replaced, and only when a page factory
		/// exists. Inputs named in the descriptors must be unused or already on this page. The old
		/// page's placed inputs are either dropped from the product or moved to unused, depending
		/// on the flag. The factory's page then takes the descriptors, and their inputs move to
		/// used. Example: page holds A and B, descriptors name B and C, flag false: A ends unused,
		/// B and C end used.
		/// </summary>
		protected ISpecialtyPage ReplacePageWithFreeFormPage(int pageIndex, bool bRemovedInputsAreRemovedFmProduct, params HoleDescriptor[] inputDescriptors)
		{
			if (pageIndex < 0 || pageIndex >= Parts.Count)
				throw new IndexOutOfRangeException(string.Format(
					"pageIndex of {0} is invalid, fyi number of pages is {1}", pageIndex, Parts.Count));
			ISpecialtyPageInternal page = GetPart(pageIndex) as ISpecialtyPageInternal;
			if (page.PartLayoutType != PartLayoutType.Auto && page.PartLayoutType != PartLayoutType.FreeForm)
				throw new InvalidOperationException("It is invalid to replace a page with layout type " + page.PartLayoutType.ToString() + " with a free form page");
			if (IsSpecialPage(page))
				throw new InvalidOperationException("It is invalid to replace a special page with a free form page");
			if (SpecialtyPartFactory == null)
				throw new InvalidOperationException("ReplacePageWithFreeFormPage not supported on SpecialtyPagedProduct that does not have a page factory (e.g., annual calendars)");

			if (inputDescriptors != null)
			{
				// Check that any unused inputs they specify actually appear in the product; unused inputs may not have multiple
				// usages
				foreach (HoleDescriptor descriptor in inputDescriptors)
				{
					// HoleIndex below zero means the input is not on the page being replaced.
					// Example: an input already used on another page is rejected, while an input
					// taken from this page is allowed.
					if (descriptor != null
						&& descriptor.Input != null
						&& UsedInputs.Contains(descriptor.Input)
						&& page.HoleIndex(descriptor.Input) < 0)
					{
						throw new InvalidOperationException("You may not specify an input for the free-form page that already appears on a page in the product other than the page being replaced.");
					}
				}
			}

			{
				// The factory may return the same object it was given. In that case the collection
				// is left alone and only the inputs are replaced.
				ISpecialtyPageInternal ffPage = ((ISpecialtyPageFactory)SpecialtyPartFactory).ReplaceWithFFPage(page);
				// Before replacing the page, remove the inputs from the existing page that are already use
				// for attaching inputs
				foreach (IProductInputHole avHole in page.Holes)
				{
					if (avHole.Input != null)
					{
						// Only hole inputs listed as used are processed. With tracking off,
						// UnusedInputs is null and MoveInputs only removes them from the used
						// list.
						if (UsedInputs.Contains(avHole.Input))
						{
							if (bRemovedInputsAreRemovedFmProduct)
							{
								UsedInputs.Remove(avHole.Input);
							}
							else
							{
								MoveInputs(UsedInputs, UnusedInputs, avHole.Input);
							}
						}
					}
				}

				if (!object.ReferenceEquals(page, ffPage))
				{
					ReplacePageInCollection(pageIndex, ffPage);
				}
				// Descriptors are applied after the page is in the collection. Then each named
				// input leaves the unused list, and an input found in neither list is simply added
				// to used.
				ffPage.ReplaceInputs(inputDescriptors);
				if (inputDescriptors != null)
				{
					MoveInputs(UnusedInputs, UsedInputs, (from x in inputDescriptors select x.Input).ToArray());
				}
				return ffPage;
			}
		}
		#endregion

		#region protected ISpecialtyPage ReplacePageWithAutoPage(int pageIndex)
		/// <summary>
		/// An auto page is returned unchanged. A non-special free-form page is swapped for the
		/// factory's auto page, provided its hole count fits MaxNumInputsPerPage. The input lists
		/// are not changed here.
		/// </summary>
		protected ISpecialtyPage ReplacePageWithAutoPage(int pageIndex)
		{
			if (pageIndex < 0 || pageIndex >= Parts.Count)
				throw new IndexOutOfRangeException(string.Format(
					"pageIndex of {0} is invalid, fyi number of pages is {1}", pageIndex, Parts.Count));
			ISpecialtyPageInternal page = GetPart(pageIndex) as ISpecialtyPageInternal;
			if (page.PartLayoutType == PartLayoutType.Auto)
				return page;
			if (page.PartLayoutType != PartLayoutType.FreeForm)
				throw new InvalidOperationException("It is invalid to replace a page with layout type " + page.PartLayoutType.ToString() + " with an auto page");
			if (IsSpecialPage(page))
				throw new InvalidOperationException("It is invalid to replace a special page with an auto page");
			// Example: with MaxNumInputsPerPage of 4, a free-form page with 5 holes cannot become
			// an auto page. This check runs before the factory check, so MaxNumInputsPerPage may
			// be read from the first part.
			if (page.Holes.Count > MaxNumInputsPerPage)
				throw new InvalidOperationException("It is invalid to replace a page with an auto page when the page as more than the max number of inputs allows for a page");
			if (SpecialtyPartFactory == null)
				throw new InvalidOperationException("ReplacePageWithAutoPage not supported on SpecialtyPagedProduct that does not have a page factory (e.g., annual calendars)");

			{
				ISpecialtyPageInternal autoPage = ((ISpecialtyPageFactory)SpecialtyPartFactory).ReplaceWithAutoPage(page);
				ReplacePageInCollection(pageIndex, autoPage);
				return autoPage;
			}
		}
		#endregion

		//------------------------------
		// for multisheet products
		//------------------------------
		#region protected bool IsFrontSpecialPageGroup(PartType pageType)
		protected bool IsFrontSpecialPageGroup(PartType pageType)
		{
			// Cover, inside cover and title form the group of front special pages that
			// IndexOfLastSpecialFrontPart scans across.
			switch (pageType)
			{
				case PartType.Cover: return true;
				case PartType.InsideCover: return true;
				case PartType.Title: return true;
				default: return false;
			}
		}
		#endregion

		#region protected bool IsBackSpecialPageGroup(PartType pageType)
		/// <summary>
		/// Besides the inside back and back covers, duplex filler and both fulfillment-only types
		/// count as back special pages.
		/// </summary>
		protected bool IsBackSpecialPageGroup(PartType pageType)
		{
			switch (pageType)
			{
				case PartType.DuplexFiller: return true;
				case PartType.FulfillmentOnlySecondToLast: return true;
				case PartType.FulfillmentOnlyLast: return true;
				case PartType.InsideBackCover: return true;
				case PartType.BackCover: return true;
				default: return false;
			}
		}
		#endregion

		#region protected bool IsSpecialPage(ISpecialtyPageInternal page)
		/// <summary>
		/// A page counts as special when its type belongs to either group. Standard pages belong to
		/// neither, so only they can be replaced by the free-form and auto replacement methods.
		/// </summary>
		protected bool IsSpecialPage(ISpecialtyPageInternal page)
		{
			return IsFrontSpecialPageGroup(page.PartType) || IsBackSpecialPageGroup(page.PartType);
		}
		#endregion

		#region public override int IndexOfFirstSpecialBackPart
		/// <summary>
		/// Walks back from the end over consecutive back-group parts and returns the index just
		/// after the last part outside that group. Example: [Cover, Std, Std, InsideBackCover,
		/// BackCover] gives 3. If every part is back-group, or there are no parts, the result is 0.
		/// With no back parts it equals Parts.Count.
		/// </summary>
		public override int IndexOfFirstSpecialBackPart
		{
			get
			{
				if (Parts.Count == 0)
					return 0;

				// return last normal page index + 1
				int i = 0;
				i = Parts.Count - 1;
				for (; i >= 0; i--)
				{
					if (!IsBackSpecialPageGroup(GetPart(i).PartType))
						return i + 1;
				}
				return 0;
			}
		}
		#endregion

        #region public override int IndexOfLastSpecialFrontPart
	    /// <summary>
	    /// Returns the index just before the first part outside the front group. Example: [Cover,
	    /// Title, Std] gives 1, and a list starting with a standard page gives -1. An empty list,
	    /// or one holding only front parts, gives Parts.Count - 1.
	    /// </summary>
	    public override int IndexOfLastSpecialFrontPart
	    {
	        get
	        {
	            // return first normal page index - 1
	            int i;
	            for (i = 0; i < Parts.Count; i++)
	            {
	                if (!IsFrontSpecialPageGroup(GetPart(i).PartType))
	                    return i - 1;
	            }
	            return Parts.Count - 1;
	        }
	    }
		#endregion

		//------------------
		// ROX
		//------------------
		#region protected object ConvertToROXObject(ROX.ISpecialtyPagedProductRoxObj specialtyPagedProductRoxObj, ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err, out List<ROX.SpecialtyPage> roxPages)
		protected object ConvertToROXObject(ROX.ISpecialtyPagedProductRoxObj specialtyPagedProductRoxObj, ROX.Order order,
			object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err, out List<ROX.SpecialtyPage> roxPages)
		{
			// Fills the paged-product fields of a ROX object after the base class fills the shared
			// ones. A null argument or a cancelled conversion returns null with err set. An error
			// from the base or from any unused input stops the conversion, and any exception is
			// logged and reported as UnexpectedError. On success the object that was passed in is
			// returned.
			err = ConversionErrorType.NoError;
			roxPages = null;
			if (specialtyPagedProductRoxObj == null)
			{
				Log.LogErr("SpecialtyPagedProduct.ConvertToROXObject received null ROX.ISpecialtyPagedProductRoxObj");
				err = ConversionErrorType.UnexpectedError;
				return null;
			}
			if (sessionData == null)
			{
				Log.LogErr("SpecialtyPagedProduct.ConvertToROXObject received null ROX.SessionData");
				err = ConversionErrorType.UnexpectedError;
				return null;
			}
			if (check == null)
			{
				Log.LogErr("SpecialtyPagedProduct.ConvertToROXObject received null ICheckConversionCancellation checker");
				err = ConversionErrorType.UnexpectedError;
				return null;
			}

			if (check.ConversionCancelled)
			{
				err = ConversionErrorType.ConversionCancelled;
				return null;
			}

			try
			{
				ROX.ISpecialtyProductRoxObj _o = specialtyPagedProductRoxObj;
				object roxObj = base.ConvertToROXObject(_o, order, relatedObj, sessionData, check,
					out err, out roxPages);
				// Any error the base reported is passed through to the caller unchanged in err.
				if (err != ConversionErrorType.NoError) return null;
				if (roxObj == null)
				{
					Log.LogErr("SpecialtyPagedProduct.ConvertToROXObject - base.ConvertToROXObject had NoError but returned a null ROX object");
					err = ConversionErrorType.UnexpectedError;
					return null;
				}

				// Appearance flags are always marked specified. A page flag is marked specified
				// only if its field has been read or loaded, so a flag never read goes out
				// unspecified and is read from product properties again after loading.
				specialtyPagedProductRoxObj.EnableDropShadows = EnableDropShadows;
				specialtyPagedProductRoxObj.EnableDropShadowsSpecified = true;
				specialtyPagedProductRoxObj.EnableBorders = EnableBorders;
				specialtyPagedProductRoxObj.EnableBordersSpecified = true;
				specialtyPagedProductRoxObj.HasCoverPageSpecified = (mbHasCoverPage == null ? false : true);
				specialtyPagedProductRoxObj.HasCoverPage = (mbHasCoverPage == null ? false : (bool)mbHasCoverPage);
				specialtyPagedProductRoxObj.HasInsideCoverPageSpecified = (mbHasInsideCoverPage == null ? false : true);
				specialtyPagedProductRoxObj.HasInsideCoverPage = (mbHasInsideCoverPage == null ? false : (bool)mbHasInsideCoverPage);
				specialtyPagedProductRoxObj.HasTitlePageSpecified = (mbHasTitlePage == null ? false : true);
				specialtyPagedProductRoxObj.HasTitlePage = (mbHasTitlePage == null ? false : (bool)mbHasTitlePage);
				specialtyPagedProductRoxObj.HasInsideBackCoverPageSpecified = (mbHasInsideBackCoverPage == null ? false : true);
				specialtyPagedProductRoxObj.HasInsideBackCoverPage = (mbHasInsideBackCoverPage == null ? false : (bool)mbHasInsideBackCoverPage);
				specialtyPagedProductRoxObj.HasBackCoverPageSpecified = (mbHasBackCoverPage == null ? false : true);
				specialtyPagedProductRoxObj.HasBackCoverPage = (mbHasBackCoverPage == null ? false : (bool)mbHasBackCoverPage);
				// File names and overrides are copied from the raw fields, so values never read go
				// out as null.
				specialtyPagedProductRoxObj.CoverPageFileName = mCoverPageFileName;
				specialtyPagedProductRoxObj.InsideCoverPageFileName = mInsideCoverPageFileName;
				specialtyPagedProductRoxObj.TitlePageFileName = mTitlePageFileName;
				specialtyPagedProductRoxObj.InsideBackCoverPageFileName = mInsideBackCoverPageFileName;
				specialtyPagedProductRoxObj.BackCoverPageFileName = mBackCoverPageFileName;
				specialtyPagedProductRoxObj.FulfillmentOnlySecondToLastPageFileName = mFulfillmentOnlySecondToLastPageFileName;
				specialtyPagedProductRoxObj.FulfillmentOnlyLastPageFileName = mFulfillmentOnlyLastPageFileName;
				// Only the cover and back cover product identifiers and the cover, title and back
				// cover destinations are written. LoadFromROXObject reads back exactly this set.
				specialtyPagedProductRoxObj.CoverPageProdIDOverride = mCoverPageProdIDOverride;
				specialtyPagedProductRoxObj.BackCoverPageProdIDOverride = mBackCoverPageProdIDOverride;
				specialtyPagedProductRoxObj.CoverPageDestOverride = mCoverPageDestOverride;
				specialtyPagedProductRoxObj.TitlePageDestOverride = mTitlePageDestOverride;
				specialtyPagedProductRoxObj.BackCoverPageDestOverride = mBackCoverPageDestOverride;

				// Reading UnusedInputs creates the list when tracking is on, so the ROX object
				// then gets an empty array instead of none. Inputs that do not support ROX image
				// conversion are skipped.
				if (UnusedInputs != null)
				{
					List<object> unusedInputROXes = new List<object>();
					foreach (IProductCompoundInput input in UnusedInputs)
					{
						IConvertToROXProductInputImage inputImage = input as IConvertToROXProductInputImage;
						if (inputImage == null) continue;
						object roxInput = inputImage.ConvertToROXProductInputImage(order, relatedObj, sessionData,
							check, out err);
						if (err != ConversionErrorType.NoError) return null;
						if (roxInput == null)
						{
							Log.LogErr("SpecialtyPagedProduct.ConvertToROXObject had an" +
								" unused input for which ConvertToROXProductInputImage had NoError" +
								" but returned a null ROX object");
							err = ConversionErrorType.UnexpectedError;
							return null;
						}
						unusedInputROXes.Add(roxInput);
					}
					specialtyPagedProductRoxObj.UnassignedProductInputImage =
						new ROX.ProductInputImage[unusedInputROXes.Count()];
					// Each converted unused input must be a ROX.ProductInputImage. Otherwise the
					// whole conversion fails and nothing is returned.
					for (int i = 0; i < unusedInputROXes.Count(); i++)
					{
						ROX.ProductInputImage uie = unusedInputROXes[i] as ROX.ProductInputImage;
						if (uie == null)
						{
							Log.LogErr("SpecialtyPagedProduct.ConvertToROXObject had an" +
								" unused input which did not convert to a ROX.ProductInputImage");
							err = ConversionErrorType.UnexpectedError;
							return null;
						}
						specialtyPagedProductRoxObj.UnassignedProductInputImage[i] = uie;
					}
				}
				return specialtyPagedProductRoxObj;
			}
			catch (Exception ex)
			{
				Log.LogErr("Unexpected exception in SpecialtyPagedProduct.ConvertToROXObject: {0}", ex.ToString());
				err = ConversionErrorType.UnexpectedError;
			}
			return null;
		}
		#endregion

		#region protected void LoadFromROXObject(ROX.ISpecialtyPagedProductRoxObj specialtyPagedProductRoxObj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker, ROX.SpecialtyPage[] roxPages)
		protected void LoadFromROXObject(ROX.ISpecialtyPagedProductRoxObj specialtyPagedProductRoxObj, ROX.Order order,
			ROX.SessionData sessionData, ITrackLoadProgress tracker, ROX.SpecialtyPage[] roxPages)
		{
			// A null ROX object returns without changing anything. The order below matters: base
			// load, then flags and names, then LoadFromROXObjectLastButNotLeast, then unused
			// inputs, then pages by type, and last the used inputs, which are taken from the
			// loaded pages' holes.
			ROX.ISpecialtyProductRoxObj _o = specialtyPagedProductRoxObj;
			if (_o == null) return;

			LoadFromROXObject(_o, order, sessionData, tracker);

			// The fields are set directly, so the pages do not receive these values here as they
			// would through the EnableDropShadows and EnableBorders setters.
			if (specialtyPagedProductRoxObj.EnableDropShadowsSpecified)
				mbEnableDropShadows = specialtyPagedProductRoxObj.EnableDropShadows;
			else
				mbEnableDropShadows = true;
			if (specialtyPagedProductRoxObj.EnableBordersSpecified)
				mbEnableBorders = specialtyPagedProductRoxObj.EnableBorders;
			else
				mbEnableBorders = true;

			// An unspecified flag keeps its current value. A null value is resolved from product
			// properties when the getters below run.
			if (specialtyPagedProductRoxObj.HasCoverPageSpecified)
				mbHasCoverPage = specialtyPagedProductRoxObj.HasCoverPage;
			if (specialtyPagedProductRoxObj.HasInsideCoverPageSpecified)
				mbHasInsideCoverPage = specialtyPagedProductRoxObj.HasInsideCoverPage;
			if (specialtyPagedProductRoxObj.HasTitlePageSpecified)
				mbHasTitlePage = specialtyPagedProductRoxObj.HasTitlePage;
			if (specialtyPagedProductRoxObj.HasInsideBackCoverPageSpecified)
				mbHasInsideBackCoverPage = specialtyPagedProductRoxObj.HasInsideBackCoverPage;
			if (specialtyPagedProductRoxObj.HasBackCoverPageSpecified)
				mbHasBackCoverPage = specialtyPagedProductRoxObj.HasBackCoverPage;
			// Names and overrides are assigned even when null. A null clears any cached value, so
			// the getters read the product property again.
			mCoverPageFileName = specialtyPagedProductRoxObj.CoverPageFileName;
			mInsideCoverPageFileName = specialtyPagedProductRoxObj.InsideCoverPageFileName;
			mTitlePageFileName = specialtyPagedProductRoxObj.TitlePageFileName;
			mInsideBackCoverPageFileName = specialtyPagedProductRoxObj.InsideBackCoverPageFileName;
			mBackCoverPageFileName = specialtyPagedProductRoxObj.BackCoverPageFileName;
			mFulfillmentOnlySecondToLastPageFileName = specialtyPagedProductRoxObj.FulfillmentOnlySecondToLastPageFileName;
			mFulfillmentOnlyLastPageFileName = specialtyPagedProductRoxObj.FulfillmentOnlyLastPageFileName;
			mCoverPageProdIDOverride = specialtyPagedProductRoxObj.CoverPageProdIDOverride;
			mBackCoverPageProdIDOverride = specialtyPagedProductRoxObj.BackCoverPageProdIDOverride;
			mCoverPageDestOverride = specialtyPagedProductRoxObj.CoverPageDestOverride;
			mTitlePageDestOverride = specialtyPagedProductRoxObj.TitlePageDestOverride;
			mBackCoverPageDestOverride = specialtyPagedProductRoxObj.BackCoverPageDestOverride;
			LoadFromROXObjectLastButNotLeast(_o, order, sessionData, tracker);

			// Each unassigned ROX input becomes ProductEdits or a LayeredComposite, reusing the
			// RetailObject already attached when there is one. An entry with neither kind throws
			// ROXFormatException. Adding goes through UnusedInputs, which is null unless
			// TrackUnusedInputs is true.
			for (int i = 0; specialtyPagedProductRoxObj.UnassignedProductInputImage != null &&
				i < specialtyPagedProductRoxObj.UnassignedProductInputImage.Count(); i++)
			{
				ROX.ProductInputImage pii = specialtyPagedProductRoxObj.UnassignedProductInputImage[i];
				if (pii.ProductEdits != null)
				{
					ROX.ProductEdits _pe = pii.ProductEdits;
					ProductEdits pe = null;
					if (_pe.RetailObject != null)
					{
						pe = (ProductEdits)_pe.RetailObject;
					}
					else
					{
						pe = new ProductEdits();
						pe.LoadFromROXObject(_pe, order, sessionData,
							tracker);
					}

					UnusedInputs.Add(pe);
				}
				else if (pii.Artifact != null)
				{
					ROX.Artifact a = pii.Artifact;
					LayeredComposite lc = null;
					if (a.RetailObject != null)
					{
						lc = (LayeredComposite)a.RetailObject;
					}
					else
					{
						lc = new LayeredComposite();
						lc.LoadFromROXObject(a, order, sessionData, tracker);
					}
					UnusedInputs.Add(lc);
				}
				else
				{
					throw
						new ROXFormatException("ROX.SpecialtyPagedProduct",
							"ROX.ProductInputImage");
				}
				// The tracker is told about one loaded object for each unassigned input.
				if (tracker != null) tracker.ObjectLoaded();
			}
			// Pages are loaded one type at a time in page order: front special pages, all standard
			// pages, then back special pages. Each call appends to Parts, so this sequence fixes
			// the final order whatever order roxPages is in. Fulfillment-only pages are never
			// loaded here.
			if (HasCoverPage)
			{
				LoadSpecialtyPagesFromROXByPageType(PartType.Cover, order, sessionData, tracker, roxPages);
			}
			if (HasInsideCoverPage)
			{
				LoadSpecialtyPagesFromROXByPageType(PartType.InsideCover, order, sessionData, tracker, roxPages);
			}
			if (HasTitlePage)
			{
				LoadSpecialtyPagesFromROXByPageType(PartType.Title, order, sessionData, tracker, roxPages);
			}
			LoadSpecialtyPagesFromROXByPageType(PartType.Standard, order, sessionData, tracker, roxPages);
			if (HasInsideBackCoverPage)
			{
				LoadSpecialtyPagesFromROXByPageType(PartType.InsideBackCover, order, sessionData, tracker, roxPages);
			}
			if (HasBackCoverPage)
			{
				LoadSpecialtyPagesFromROXByPageType(PartType.BackCover, order, sessionData, tracker, roxPages);
			}
			// now that all the pages have loaded, we can figure out which user inputs are in use
			foreach (ISpecialtyProductPart page in Parts)
			{
				// AddRange adds one entry per hole, in page order, after all pages exist.
				UsedInputs.
					AddRange(
					from x in page.Holes select (IProductCompoundInput)x.Input);
				// Registers each page's user-supplied text labels so the map from label to parts
				// matches the loaded pages.
				foreach (string labelName in page.UserSuppliedTextLabels)
				{
					UpdateUserSuppliedTextToPartsMap(page, labelName);
				}
			}
		}
		#endregion

		#region protected virtual void LoadSpecialtyPagesFromROXByPageType(PartType pageType, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker, ROX.SpecialtyPage[] roxPages)
		/// <summary>
		/// Builds pages of one type from the matching ROX pages and appends them to Parts. A ROX
		/// page matches when its PageType equals the requested type, or, for Standard, when it has
		/// no PageType. A special type uses only the first match, while Standard uses every match.
		/// If a special type has no match, a page of that type is still created from the configured
		/// CTS file.
		/// </summary>
		protected virtual void LoadSpecialtyPagesFromROXByPageType(PartType pageType, ROX.Order order, ROX.SessionData sessionData,
			ITrackLoadProgress tracker, ROX.SpecialtyPage[] roxPages)
		{
			if (SpecialtyPartFactory == null)
				throw new InvalidOperationException("LoadSpecialtyPagesFromROXByPageType not supported on SpecialtyPagedProduct that does not have a page factory (e.g., annual calendars)");
			bool bFoundSpecialPageType = false;
			string ctsFileName = null;
			string imageFileName = null;
			string pageProdIDOverride = null;
			string pageDestOverride = null;
			// Standard matches no case, so all four settings stay null. Standard pages then use
			// each ROX page's own CTS file name with no overrides.
			switch (pageType)
			{
				case PartType.Cover:
					ctsFileName = CoverPageCTSFileName;
					imageFileName = CoverPageImageFileName;
					pageProdIDOverride = CoverPageProdIDOverride;
					pageDestOverride = CoverPageDestOverride;
					break;
				case PartType.InsideCover:
					ctsFileName = InsideCoverPageCTSFileName;
					imageFileName = InsideCoverPageImageFileName;
					pageProdIDOverride = InsideCoverPageProdIDOverride;
					pageDestOverride = InsideCoverPageDestOverride;
					break;
				case PartType.Title:
					ctsFileName = TitlePageCTSFileName;
					imageFileName = TitlePageImageFileName;
					pageProdIDOverride = TitlePageProdIDOverride;
					pageDestOverride = TitlePageDestOverride;
					break;
				case PartType.FulfillmentOnlySecondToLast:
				// Fulfillment-only pages cannot come from ROX, so asking for them throws before
				// any page is built.
				case PartType.FulfillmentOnlyLast:
					// we should never be loading these cover pages from ROX
					throw new Exception(string.Format("We should NOT be loading a page with type {0} from ROX", pageType.ToString()));
				case PartType.InsideBackCover:
					ctsFileName = InsideBackCoverPageCTSFileName;
					imageFileName = InsideBackCoverPageImageFileName;
					pageProdIDOverride = InsideBackCoverPageProdIDOverride;
					pageDestOverride = InsideBackCoverPageDestOverride;
					break;
				case PartType.BackCover:
					ctsFileName = BackCoverPageCTSFileName;
					imageFileName = BackCoverPageImageFileName;
					pageProdIDOverride = BackCoverPageProdIDOverride;
					pageDestOverride = BackCoverPageDestOverride;
					break;
			}

			// Counts the cover and inside cover (0, 1 or 2; the title page is not counted) and
			// passes the count to every CreatePage call. Example: with both present it is 2.
			int numReserved = (HasCoverPage ? 1 : 0) + (HasInsideCoverPage ? 1 : 0);
			for (int i = 0; roxPages != null && i < roxPages.Count(); i++)
			{
				if ((roxPages[i].PageTypeSpecified && roxPages[i].PageType == (int)pageType)
					||
					(!roxPages[i].PageTypeSpecified && pageType == PartType.Standard))
				{
					ISpecialtyPageInternal page = null;
					PartLayoutType? pageLayoutType = null;
					if (roxPages[i].PageLayoutTypeSpecified)
						pageLayoutType = (PartLayoutType)roxPages[i].PageLayoutType;
					// A configured image file makes the factory build the page from that image.
					// Otherwise a CTS file is used: the configured one first, or else the name
					// recorded in the ROX page.
					if (imageFileName != null && imageFileName.Length > 0)
					{
						page = ((ISpecialtyPageFactory)SpecialtyPartFactory).CreatePage(pageProdIDOverride,
							Parts.Count, imageFileName, pageType, numReserved);
					}
					else
					{
						string ctsFileName2 = ctsFileName;
						if (string.IsNullOrEmpty(ctsFileName2))
							ctsFileName2 = roxPages[i].CTSFileName;
						page = ((ISpecialtyPageFactory)SpecialtyPartFactory).CreatePage(pageProdIDOverride, Parts.Count,
							false, pageType, pageLayoutType, ctsFileName2,
							numReserved, null, 0);
					}
					((ILoadFromROXObject<ROX.SpecialtyPage>)page).LoadFromROXObject(roxPages[i], order, sessionData, tracker);
					// The product link and the PartType are set after the ROX load, so the
					// requested type holds whatever the load set.
					page.MySpecialtyProduct = this;
					Parts.Add(page);
					page.PartType = pageType;
					// The destination override applies only to a fulfilled page that has product
					// info, and is written as its FulfilledDestination attribute.
					if (!string.IsNullOrEmpty(pageDestOverride))
					{
						ISpecialtyProductPartInternal sp = page;
						if (sp.IsFulfilled && sp.ProductInfo != null)
							sp.ProductInfo.SetAttribute(
								"FulfilledDestination", pageDestOverride
							);
					}
					bFoundSpecialPageType = true;
					// A special type stops at its first match, so a second ROX cover, for example,
					// is ignored.
					if (pageType != PartType.Standard) break;
				}
			}
			// Fallback when ROX had no page of the requested special type: a page is created with
			// no product override and the configured CTS file name (which may be empty), then
			// typed and appended. Standard never gets a fallback.
			if (!bFoundSpecialPageType && pageType != PartType.Standard)
			{
				ISpecialtyPageInternal page = ((ISpecialtyPageFactory)SpecialtyPartFactory).CreatePage(null,
					Parts.Count, ctsFileName, pageType, numReserved, Parts.Count, (IProductCompoundInput[])null);
				page.MySpecialtyProduct = this;
				page.PartType = pageType;
				Parts.Add(page);
			}
		}
		#endregion

		//-----------------
		// quantity
		//-----------------

		#region public int SuggestedMaxNumPages
		public int SuggestedMaxNumPages
		{
			get
			{
                // A bundle takes the Quantity from its single ProductBundle row for this bundle
                // name and destination; zero or several rows, or a null Quantity, throw. Any other
                // product gets 1. The value stays cached until the setter or ProductDestinationTag
                // changes it.
                if (mSuggestedMaxNumPages == null)
                {
                    if (ProductInfo.IsABundle)
                    {
                        IRow[] rows = ProductBundleCollection.GetRows(true,
                            string.Format("[BundleName] = '{0}' AND [Destination] = '{1}'",
                            ((IProductInfo)ProductInfo).ProductTag,
                            ((IProductInfo)ProductInfo).ProductDestinationTag));
                        if (rows.Length != 1) throw new ArgumentException(
                            string.Format("BundleName ({0}) with Destination ({1}) to have exactly one record in the ProductBundle table",
                            ((IProductInfo)ProductInfo).ProductTag,
                            ((IProductInfo)ProductInfo).ProductDestinationTag), "bundleProductInfo");
                        if (rows[0]["Quantity"] == null) throw new ArgumentException(
                            string.Format("BundleName ({0}) with Destination ({1}) has a row in the ProductBundle table with a null Quantity",
                            ((IProductInfo)ProductInfo).ProductTag,
                            ((IProductInfo)ProductInfo).ProductDestinationTag), "bundleProductInfo");
                        mSuggestedMaxNumPages = (int)rows[0]["Quantity"];
                    }
                    else
                    {
                        mSuggestedMaxNumPages = 1;
                    }
                }
                return (int)mSuggestedMaxNumPages;
			}
            set
            {
                Dirty = true;
                mSuggestedMaxNumPages = value;
            }        
		}
		#endregion

		#region public int SuggestedMinNumPages
		public int SuggestedMinNumPages
		{
			get
			{
				// Parsed with int.Parse from the SuggestedMinNumPages property, so text that is
				// not a number throws FormatException. A missing property falls back to
				// SuggestedMaxNumPages, which is 1 for a product that is not a bundle.
				if (mSuggestedMinNumPages == null)
				{
					object smnpVal = GetProductProperty("SuggestedMinNumPages", false);
					mSuggestedMinNumPages = (smnpVal != null ? int.Parse(smnpVal as string) : SuggestedMaxNumPages);
				}
				return (int)mSuggestedMinNumPages;
			}
			set
			{
				Dirty = true;
				mSuggestedMinNumPages = value;
			}
		}
		#endregion
		#region public int AbsoluteMaxNumPages
		public int AbsoluteMaxNumPages
		{
			get
			{
				// Defaults to SuggestedMaxNumPages and is never allowed below it. Example: a
				// property of 10 with a suggested maximum of 12 logs a warning and caches 12.
				if (mAbsoluteMaxNumPages == null)
				{
                    object ampnVal = GetProductProperty("AbsoluteMaxNumPages", false);
                    mAbsoluteMaxNumPages = (ampnVal != null ? int.Parse(ampnVal as string) : SuggestedMaxNumPages);

					if(mAbsoluteMaxNumPages < SuggestedMaxNumPages)
					{
						Log.LogWarn("SpecialtyPagedProduct.AbsoluteMaxNumPages : ProductProperty of AbsoluteMaxNumPages({0}) is less than SuggestedMaxNumPages({1}).", mAbsoluteMaxNumPages, SuggestedMaxNumPages);
						mAbsoluteMaxNumPages = SuggestedMaxNumPages;
					}            
				}
				return (int)mAbsoluteMaxNumPages;
			}
			private set
			{
				Dirty = true;
				mAbsoluteMaxNumPages = value;
			}
		}
		#endregion

		#region public int IdealNumInputsPerPage
		public int IdealNumInputsPerPage
		{
			get
			{
				// The property value or 1, capped at MaxNumInputsPerPage. Example: a property of 6
				// with a maximum of 4 gives 4. Reading this can throw whenever MaxNumInputsPerPage
				// cannot be worked out yet.
				if (mIdealNumInputsPerPage == null)
				{
					object idealVal = GetProductProperty("IdealNumInputsPerPage", false);
					mIdealNumInputsPerPage = (idealVal != null ? int.Parse(idealVal as string) : 1);
					mIdealNumInputsPerPage = Math.Min((int)mIdealNumInputsPerPage, MaxNumInputsPerPage);
				}
				return (int)mIdealNumInputsPerPage;
			}
			private set
			{
				Dirty = true;
				mIdealNumInputsPerPage = value;
			}
		}
		#endregion

		#region public int NumberOfStandardPages
		public int NumberOfStandardPages
		{
            // Counts only parts typed Standard, so special and fulfillment-only parts are
            // excluded.
            get { return Parts.Where(x => x.PartType == PartType.Standard).Count(); }
		}
		#endregion

		#region public virtual int NumberOfPagesToBeFulfilled
		/// <summary>
		/// Gets the number of pages to be fulfilled (majority of the time the same
		/// as NumParts but there are cases where a page isn't fulfilled e.g., a
		/// cover page with a CTS file name). 
		/// </summary>
		/// 
		public virtual int NumberOfPagesToBeFulfilled
		{
			get
			{
				// Starts from every part in Parts and lets GetNumberOfPagesToBeFulfilled adjust
				// that count.
				return GetNumberOfPagesToBeFulfilled(Parts.Count);
			}
		}
		#endregion

		#region public int GetNumberOfPagesToBeFulfilled(int numberOfPages)
		/// <summary>
		/// Subtracts one for each special page that is enabled and backed by an image file, and
		/// adds one for each enabled fulfillment-only page. Example: 20 parts with an image cover,
		/// a CTS back cover and a fulfillment-only last page gives 20 - 1 + 1 = 20. A special page
		/// built from a CTS file stays in the count.
		/// </summary>
		public int GetNumberOfPagesToBeFulfilled(int numberOfPages)
		{
			if (HasCoverPage && !string.IsNullOrEmpty(CoverPageImageFileName))
				numberOfPages--;
			if (HasInsideCoverPage && !string.IsNullOrEmpty(InsideCoverPageImageFileName))
				numberOfPages--;
			if (HasTitlePage && !string.IsNullOrEmpty(TitlePageImageFileName))
				numberOfPages--;
			if (HasInsideBackCoverPage && !string.IsNullOrEmpty(InsideBackCoverPageImageFileName))
				numberOfPages--;
			if (HasBackCoverPage && !string.IsNullOrEmpty(BackCoverPageImageFileName))
				numberOfPages--;
			if (HasFulfillmentOnlyLastPage)
				numberOfPages++;
			if (HasFulfillmentOnlySecondToLastPage)
				numberOfPages++;
			return numberOfPages;
		}
		#endregion

        #region public override string ProductDestinationTag { get; set; }
	    public override string ProductDestinationTag
	    {
	        get { return base.ProductDestinationTag; }
	        // Passes the tag to the base and the factory, then clears both suggested counts
	        // because the bundle lookup in SuggestedMaxNumPages uses the destination. Values
	        // stored through the setters are cleared too. The other cached counts are kept.
	        set
	        {
	            base.ProductDestinationTag = value;
	            if (SpecialtyPartFactory != null)
	            {
	                ((ISpecialtyPageFactory)SpecialtyPartFactory).SetProductDestinationTag(value, this);
	            }
	            mSuggestedMaxNumPages = default(int?);
	            mSuggestedMinNumPages = default(int?);
	        }
	    }
		#endregion

		//------------------------------------------------------------
		// Product appearance
		//------------------------------------------------------------

		#region public bool EnableDropShadows { get; set; }
		public bool EnableDropShadows
		{
			get
			{
				return mbEnableDropShadows;
			}
			// Stores the value, marks the product dirty and copies the value to every page, so
			// existing pages follow the product's setting.
			set
			{
				mbEnableDropShadows = value;
				Dirty = true;
				if (Parts != null)
				{
					foreach (ISpecialtyPageInternal page in Parts)
					{
						page.EnableDropShadows = mbEnableDropShadows;
					}
				}
			}
		}
		#endregion

		#region public bool EnableBorders { get; set; }
		public bool EnableBorders
		{
			get
			{
				return mbEnableBorders;
			}
			// Same propagation as EnableDropShadows: every page gets the new border setting.
			set
			{
				mbEnableBorders = value;
				Dirty = true;
				if (Parts != null)
				{
					foreach (ISpecialtyPageInternal page in Parts)
					{
						page.EnableBorders = mbEnableBorders;
					}
				}
			}
		}
		#endregion
		#region public void SortUnusedInputs(IComparer<IProductCompoundInput> comparer)
		public void SortUnusedInputs(IComparer<IProductCompoundInput> comparer)
		{
			// Sorts the unused list in place. With no list, fewer than two inputs or no comparer
			// it returns after the start event, so the finish event is logged only when a sort ran
			// and marked the product dirty.
			PerformanceLog.LogEvent(PerfEvent.TU_Start, string.Format("SpecialtyPagedProduct.SortUnusedInputs(comparer={0}), mUnusedInputs.Count={1}", comparer == null ? "<null>" : comparer.ToString(), 
					(mUnusedInputs == null? "<null>" : mUnusedInputs.Count.ToString())));
			if(mUnusedInputs == null || mUnusedInputs.Count < 2 || comparer == null)
				return;
		
			mUnusedInputs.Sort(comparer);
			Dirty = true;

			PerformanceLog.LogEvent(PerfEvent.TU_Finish, string.Format("SpecialtyPagedProduct.SortUnusedInputs(comparer={0}), mUnusedInputs.Count={1}", comparer == null ? "<null>" : comparer.ToString(), 
				(mUnusedInputs == null? "<null>" : mUnusedInputs.Count.ToString())));
		}
		#endregion

		#region public bool? PageNumbersEnabledOverride { get; set; }
		public bool? PageNumbersEnabledOverride
		{
			get
			{
				return mPageNumbersEnabledOverride;
			}
			set
			{
				// Only a real change has any effect. Then the factory, when it is a page factory,
				// and every page receive the new value, including null.
				if (mPageNumbersEnabledOverride != value)
				{
					Dirty = true;
					mPageNumbersEnabledOverride = value;
					if (mSpecialtyPartFactory != null && (mSpecialtyPartFactory is ISpecialtyPageFactory))
					{
						((ISpecialtyPageFactory)mSpecialtyPartFactory).PageNumberEnabledOverride = value;
					}
					foreach (ISpecialtyPageInternal page in Parts)
					{
						((ISpecialtyPage)page).PageNumberEnabledOverride = mPageNumbersEnabledOverride;
					}
				}
			}
		}

		#endregion

		#region public string AdditionalPageProductIdentifier { get; }
		/// <summary>
		/// Comes from the page factory. It is null when the product has no factory.
		/// </summary>
		public string AdditionalPageProductIdentifier
		{
			get
			{
				if (SpecialtyPartFactory != null)
					return ((ISpecialtyPageFactory)SpecialtyPartFactory).AdditionalPageProductIdentifier;
				return null;
			}
		}
		#endregion

		#region public int NumberOfAdditionalPages { get; }
		public int NumberOfAdditionalPages
		{
			get
			{
                // Counts parts whose product info belongs to no bundle. Every part is cast to
                // ISpecialtyProductPartInternal and its product info to IProductInfo2.
                int n = Parts.Where(x => ((ISpecialtyProductPartInternal)x).ProductInfo != null && ((IProductInfo2)((ISpecialtyProductPartInternal)x).ProductInfo).BundleIBelongTo == null).Count();
                return n;
			}
		}
		#endregion

		#region public override void OnSaving(IObjectStore store, IObjectRecord record)
		/// <summary>
		/// Runs the base first, then the page factory and the unused and used lists. A list that
		/// was never created is skipped.
		/// </summary>
		public override void OnSaving(IObjectStore store, IObjectRecord record)
		{
			base.OnSaving(store, record);
			if (mSpecialtyPartFactory != null)
			{
				((ISpecialtyPageFactory)mSpecialtyPartFactory).OnSaving(store);
			}
			if (mUnusedInputs != null)
			{
				mUnusedInputs.OnSaving(store);
			}
			if (mUsedInputs != null)
			{
				mUsedInputs.OnSaving(store);
			}
		}
		#endregion

		#region public override void OnSaved(IObjectStore store, IObjectRecord record)
		/// <summary>
		/// Notifies the factory and both lists in the same order as OnSaving, then clears Dirty
		/// last, which also clears any flag set during these calls.
		/// </summary>
		public override void OnSaved(IObjectStore store, IObjectRecord record)
		{
			base.OnSaved(store, record);
			if (mSpecialtyPartFactory != null)
			{
				((ISpecialtyPageFactory)mSpecialtyPartFactory).OnSaved(store);
			}
			if (mUnusedInputs != null)
			{
				mUnusedInputs.OnSaved();
			}
			if (mUsedInputs != null)
			{
				mUsedInputs.OnSaved();
			}
			Dirty = false;

		}
		#endregion

		#region public override void OnLoaded(IObjectStore store, IObjectRecord record)
		/// <summary>
		/// Restores the factory and both lists after the base, then clears Dirty so the loaded
		/// product starts unchanged even if the calls above set the flag.
		/// </summary>
		public override void OnLoaded(IObjectStore store, IObjectRecord record)
		{
			base.OnLoaded(store, record);
			if (mSpecialtyPartFactory != null)
			{
				((ISpecialtyPageFactory)mSpecialtyPartFactory).OnLoaded(store);
			}
			if (mUnusedInputs != null)
			{
				mUnusedInputs.OnLoaded(store);
			}
			if (mUsedInputs != null)
			{
				mUsedInputs.OnLoaded(store);
			}
			Dirty = false;
		}
		#endregion
	}
    #endregion
}
