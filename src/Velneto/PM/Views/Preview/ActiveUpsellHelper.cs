using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Active upsell: while the customer picks pictures (the selection screens call startMonitoring and
	/// quantityChanged) it counts the pictures chosen; at the order summary it names the upsell to offer
	/// (GetActiveUpsell), makes its auto-populated product from the chosen pictures and keeps what the
	/// customer did with each upsell (accepted, edited, made again, passed by).
	/// The upsells are set under ActiveUpsell (Enabled; Upsells: the upsell ids in the order they are
	/// offered) and ActiveUpsell\Upsells\&lt;id&gt; (AutoPopProduct, AppName, StateAppName, Navigate,
	/// OutputImmediacy, MediaType, MinImages, SuboptimalImages, Promo); the auto-populated products under
	/// ActiveUpsell\Products\&lt;product id&gt; (Destination, MediaType, Duplex, Premium).
	/// </summary>
	public class ActiveUpsellHelper
	{
		public enum Phase
		{
			SELECTION,
			UPSELL,
			CapturedExpression
		}

		/// <summary>
		/// A picture of an auto-populated product to write as a JPEG into ImagePath (SubFolder, FileName),
		/// turned by Rotation degrees.
		/// </summary>
		public class ImageWrapper
		{
			public Image Image;
			public string FileName;
			public string SubFolder;
			public int Rotation;

			public ImageWrapper(Image image, string fileName, string subFolder, int rotation)
			{
				Image = image;
				FileName = fileName;
				SubFolder = subFolder;
				Rotation = rotation;
			}
		}

		public const string EDIT = "edit";
		public const string REMAKE = "remake";

		private const string SettingsKey = "ActiveUpsell";
		private const string UpsellsKey = @"ActiveUpsell\Upsells\";
		private const string ProductsKey = @"ActiveUpsell\Products\";

		private static readonly object _lock = new object();
		private static ActiveUpsellHelper _instance;

		/// <summary>What GetActiveUpsell's callers record when no upsell was offered.</summary>
		public readonly string NOUPSELLS = "NOUPSELLS";
		/// <summary>Added to a destination to name the task that creates the upsell product.</summary>
		public string _creatorIdSuffix;
		/// <summary>Added to an upsell's application name to navigate to its edit screens.</summary>
		public string _editAppSuffix;

		private LoggingHelper _log = new LoggingHelper("ActiveUpsellHelper");
		private State _state;
		private Guid _taskId = Guid.Empty;
		private Dictionary<string, int> _quantities = new Dictionary<string, int>();
		private List<string> _offered = new List<string>();
		private Dictionary<string, string> _outcomes = new Dictionary<string, string>();
		private Phase _currentPhase = Phase.SELECTION;

		protected ActiveUpsellHelper()
		{
			_creatorIdSuffix = Cfg.GetString(SettingsKey, "CreatorIdSuffix", "Creator");
			_editAppSuffix = Cfg.GetString(SettingsKey, "EditAppSuffix", "Edit");
		}

		public static ActiveUpsellHelper Instance
		{
			get
			{
				lock (_lock)
				{
					if (_instance == null)
					{
						_instance = new ActiveUpsellHelper();
					}
					return _instance;
				}
			}
		}

		public Phase CurrentPhase
		{
			get { return _currentPhase; }
			set { _currentPhase = value; }
		}

		/// <summary>
		/// The folder the pictures of auto-populated products are written to.
		/// </summary>
		public string ImagePath
		{
			get { return Cfg.GetString(SettingsKey, "ImagePath", Path.Combine(Path.GetTempPath(), "ActiveUpsell")); }
		}

		#region Watching the selection

		/// <summary>
		/// A selection screen of the task of this state is shown: the pictures chosen in the task are
		/// counted from now on (a new task starts from none).
		/// </summary>
		public void startMonitoring(State state)
		{
			lock (_quantities)
			{
				if (state.TaskId != _taskId)
				{
					_quantities.Clear();
					_taskId = state.TaskId;
				}
				_state = state;
				_currentPhase = Phase.SELECTION;
			}
		}

		/// <summary>
		/// The quantity of the picture at this index changed (0: it is no longer chosen).
		/// </summary>
		public void quantityChanged(int index, int quantity)
		{
			SetQuantity(index.ToString(), quantity);
		}

		/// <summary>
		/// The quantity of the picture at this index of a folder of a group changed.
		/// </summary>
		public void quantityChanged(int group, int folder, int index, int quantity)
		{
			SetQuantity(group + "/" + folder + "/" + index, quantity);
		}

		private void SetQuantity(string picture, int quantity)
		{
			lock (_quantities)
			{
				if (quantity > 0)
				{
					_quantities[picture] = quantity;
				}
				else
				{
					_quantities.Remove(picture);
				}
			}
		}

		/// <summary>
		/// The number of pictures chosen in the task watched.
		/// </summary>
		public int getTotalImagesSelected()
		{
			lock (_quantities)
			{
				return _quantities.Count;
			}
		}

		/// <summary>
		/// The pictures changed (other media): the task's state is no longer watched.
		/// </summary>
		public void StopCaching()
		{
			lock (_quantities)
			{
				_state = null;
			}
		}

		/// <summary>
		/// The order is over: forgets the pictures, the upsells offered and their pictures.
		/// </summary>
		public void CleanUp()
		{
			lock (_quantities)
			{
				_quantities.Clear();
				_offered.Clear();
				_outcomes.Clear();
				_state = null;
				_taskId = Guid.Empty;
				_currentPhase = Phase.SELECTION;
			}
			try
			{
				if (Directory.Exists(ImagePath))
				{
					Directory.Delete(ImagePath, true);
				}
			}
			catch (IOException e)
			{
				_log.LogWarn("CleanUp: {0}", e.Message);
			}
		}

		#endregion

		#region The upsells

		private string[] UpsellIDs
		{
			get
			{
				List<string> ids = new List<string>();
				foreach (string id in Cfg.GetString(SettingsKey, "Upsells", "").Split(','))
				{
					if (id.Trim().Length > 0)
					{
						ids.Add(id.Trim());
					}
				}
				return ids.ToArray();
			}
		}

		/// <summary>
		/// The upsell to offer for the pictures chosen: the first one configured that was not offered yet
		/// and whose least number of pictures (or suboptimal number) is reached; null for none.
		/// With record, it counts as offered.
		/// </summary>
		public string GetActiveUpsell(bool record)
		{
			if (!Cfg.GetBool(SettingsKey, "Enabled", false))
			{
				return null;
			}
			int images = getTotalImagesSelected();
			foreach (string upsell in UpsellIDs)
			{
				if (_offered.Contains(upsell))
				{
					continue;
				}
				int suboptimal = upsellSuboptimalImages(upsell);
				if (images >= upsellMinImages(upsell) || (suboptimal > 0 && images >= suboptimal))
				{
					if (record)
					{
						_offered.Add(upsell);
					}
					return upsell;
				}
			}
			return null;
		}

		/// <summary>
		/// Whether a promotion upsell (Promo) is configured.
		/// </summary>
		public bool PromoAutopopExists()
		{
			foreach (string upsell in UpsellIDs)
			{
				if (Cfg.GetBool(UpsellsKey + upsell, "Promo", false))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Whether the upsell cannot be offered: none, or it names no product to make.
		/// </summary>
		public bool CheckIfProductCannotBeUsed(State state, string upsell)
		{
			return upsell == null || upsell.Length == 0 || upsellAutoPopProduct(upsell) == null;
		}

		public string upsellAutoPopProduct(string upsell)
		{
			return Cfg.GetString(UpsellsKey + upsell, "AutoPopProduct", null);
		}

		public string upsellAppName(string upsell)
		{
			return Cfg.GetString(UpsellsKey + upsell, "AppName", null);
		}

		public string upsellStateAppName(string upsell)
		{
			return Cfg.GetString(UpsellsKey + upsell, "StateAppName", upsellAppName(upsell));
		}

		public string upsellNavigate(string upsell)
		{
			return Cfg.GetString(UpsellsKey + upsell, "Navigate", null);
		}

		public string upsellStateOutputImmediacy(string upsell)
		{
			return Cfg.GetString(UpsellsKey + upsell, "OutputImmediacy", null);
		}

		public string upsellStateMediaType(string upsell)
		{
			return Cfg.GetString(UpsellsKey + upsell, "MediaType", null);
		}

		public int upsellMinImages(string upsell)
		{
			return Cfg.GetInt(UpsellsKey + upsell, "MinImages", 1);
		}

		public int upsellSuboptimalImages(string upsell)
		{
			return Cfg.GetInt(UpsellsKey + upsell, "SuboptimalImages", 0);
		}

		public void upsellAccepted(string upsell)
		{
			Record(upsell, "accepted");
		}

		public void upsellEdited(string upsell)
		{
			Record(upsell, "edited");
		}

		public void upsellConsumerMade(string upsell)
		{
			Record(upsell, "consumer-made");
		}

		public void upsellByPassed(string upsell)
		{
			Record(upsell, "bypassed");
		}

		/// <summary>
		/// The customer left the upsell's screens without finishing it: it may be offered again.
		/// </summary>
		public void upsellNotFinished(string upsell, string appName)
		{
			if (upsell == null) return;
			_log.LogInfo("upsell {0} not finished ({1})", upsell, appName);
			_outcomes.Remove(upsell);
			_offered.Remove(upsell);
		}

		private void Record(string upsell, string outcome)
		{
			if (upsell == null) return;
			_log.LogInfo("upsell {0}: {1}", upsell, outcome);
			_outcomes[upsell] = outcome;
		}

		public bool isPhotobookDuplex(State state, string productID, string appName)
		{
			return Cfg.GetBool(ProductsKey + productID, "Duplex", false);
		}

		public bool isPhotobookPremium(State state, string productID, string appName)
		{
			return Cfg.GetBool(ProductsKey + productID, "Premium", false);
		}

		#endregion

		#region The auto-populated product

		private MIKE MikeOf(State state)
		{
			if (state == null) return null;
			ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);
			return session == null ? null : session.GetBusinessObject("mike") as MIKE;
		}

		/// <summary>
		/// Makes the product of an upsell (to be filled with the pictures chosen) in the task's MIKE, for its
		/// destination and media type.
		/// </summary>
		public IProductInstance CreateAutoPopProduct(State state, string productID, string appName, out string mediaType, out string destination)
		{
			mediaType = Cfg.GetString(ProductsKey + productID, "MediaType", "");
			destination = Cfg.GetString(ProductsKey + productID, "Destination", "");
			MIKE mike = MikeOf(state);
			if (mike == null)
			{
				throw new InvalidOperationException("ActiveUpsellHelper.CreateAutoPopProduct: the task has no MIKE");
			}
			_currentPhase = Phase.UPSELL;
			return mike.CreateProduct(productID, destination, mediaType, appName);
		}

		/// <summary>
		/// The pictures chosen in the task watched: the items of its selected products, each once.
		/// </summary>
		public IProductItem[] GetAutopopProductItems()
		{
			List<IProductItem> items = new List<IProductItem>();
			MIKE mike = MikeOf(_state);
			if (mike != null)
			{
				foreach (IProductInstance product in mike.GetSelectedProducts())
				{
					foreach (IProductItem item in product.GetProductItems())
					{
						if (item != null && !items.Contains(item))
						{
							items.Add(item);
						}
					}
				}
			}
			return items.ToArray();
		}

		/// <summary>
		/// Writes a picture of an auto-populated product as a JPEG into ImagePath.
		/// </summary>
		public void writeAsJpeg(ImageWrapper picture)
		{
			if (picture == null || picture.Image == null) return;
			string folder = picture.SubFolder == null || picture.SubFolder.Length == 0 ? ImagePath : Path.Combine(ImagePath, picture.SubFolder);
			Directory.CreateDirectory(folder);
			using (Bitmap copy = new Bitmap(picture.Image))
			{
				switch (((picture.Rotation % 360) + 360) % 360)
				{
					case 90: copy.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
					case 180: copy.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
					case 270: copy.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
				}
				copy.Save(Path.Combine(folder, picture.FileName), ImageFormat.Jpeg);
			}
		}

		/// <summary>
		/// The service level (the state's service-type) of an output immediacy and media type:
		/// ActiveUpsell\ServiceLevels "&lt;immediacy&gt;:&lt;media type&gt;", else "&lt;immediacy&gt;", else 1.
		/// </summary>
		public static string SetServiceLevel(string outputImmediacy, string mediaType)
		{
			string key = @"ActiveUpsell\ServiceLevels";
			string immediacy = outputImmediacy == null ? "" : outputImmediacy;
			string level = Cfg.GetString(key, immediacy + ":" + (mediaType == null ? "" : mediaType), null);
			if (level == null)
			{
				level = Cfg.GetString(key, immediacy, "1");
			}
			return level;
		}

		/// <summary>
		/// The width and height of a picture with its edits (the original size).
		/// </summary>
		public static void GetWidthAndHeightFromImageChain(ProductEdits prodEdits, out double width, out double height)
		{
			ITransform chain = null;
			width = 0;
			height = 0;
			try
			{
				chain = prodEdits.GetChain(Velneto.RetailPlatform.Imaging.Common.ColorSpaceNames.Srgb8, Velneto.RetailPlatform.Imaging.Common.ImageSize.Original, null);
				IMXNOPOPERATIONCTRLLib.IImxTransform chainControl = chain.Xform as IMXNOPOPERATIONCTRLLib.IImxTransform;
				width = chainControl.GetWidth(0);
				height = chainControl.GetHeight(0);
			}
			finally
			{
				if (chain != null)
				{
					chain.Release();
				}
			}
		}

		#endregion
	}
}
