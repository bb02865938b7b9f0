/*
 * Serves the onsite variant of the custom-info receipt form by mapping its five custom text slots
 * onto the onsite settings in ReceiptSettingHelper. Each property reads and writes those settings
 * directly and keeps no copy, so a value that is set shows up on the next get.
 */
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Receipt
{
	public class FormReceiptCustomInfoOnsiteConroller : FormReceiptCustomInfoController
	{
	    #region Constructor

		public FormReceiptCustomInfoOnsiteConroller(Navigator navigator)
			: base(navigator)
		{
		}
		#endregion Constructor

		#region Protected Properties

		/// <summary>
		/// Slot n maps to CustomInfoOnsiteItem n, so Custom1 to Custom5 line up one to one with the
		/// five onsite settings.
		/// </summary>
		protected override string Custom1
		{
			get
			{
				return ReceiptSettingHelper.CustomInfoOnsiteItem1;
				
			}
			set
			{
				ReceiptSettingHelper.CustomInfoOnsiteItem1 = value;
			}
		}

		protected override string Custom2
		{
			get
			{
				return ReceiptSettingHelper.CustomInfoOnsiteItem2;
			}
			set
			{
				ReceiptSettingHelper.CustomInfoOnsiteItem2 = value;

			}
		}

		protected override string Custom3
		{
			get
			{
				return ReceiptSettingHelper.CustomInfoOnsiteItem3;
			}
			set
			{
				ReceiptSettingHelper.CustomInfoOnsiteItem3 = value;
			}
		}

		protected override string Custom4
		{
			get
			{
				return ReceiptSettingHelper.CustomInfoOnsiteItem4;
			}
			set
			{
				ReceiptSettingHelper.CustomInfoOnsiteItem4 = value;
			}
		}

		protected override string Custom5
		{
			get
			{
				return ReceiptSettingHelper.CustomInfoOnsiteItem5;
			}
			set
			{
				ReceiptSettingHelper.CustomInfoOnsiteItem5 = value;
			}
		}
		#endregion Private Properties
	}
}
