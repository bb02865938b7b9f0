/*
 * Shows a graphic over a copy of whatever lies behind the box, so the box looks transparent. The
 * graphic comes from a file path when one is set, otherwise from MediaSupport by key, and it is
 * cached per language. The Image getter then composes the background and the graphic into one
 * bitmap, built on first use, which OnPaint draws. Changes that alter the background or the
 * graphic go through NewImage, which drops that bitmap and raises ImageChanged. HookImageProvider
 * subscribes to the parent's ImageChanged, so a change behind the box rebuilds it too.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// A box that shows the graphic MediaSupport gives for its DatabaseKey (or the image file of
	/// ImageFilePath) at its natural size over what lies behind it. It hosts transparent children,
	/// which take their background from its painted Image.
	/// </summary>
	[CLSCompliant(false)]
	public class ImageBox : UserControl, ITransparencyImageProvider, ITransparentControl3, ITransparentControl2, ITransparentControl, IAutomatedTestingSupport
	{
		/// <summary>
		/// Raised when the composed Image is dropped, so hooked transparent children can rebuild
		/// their own backgrounds from it.
		/// </summary>
		public event EventHandler ImageChanged;

		private string _dbKey = "";
		private string _imageFilePath;
		private string _langLoaded;
		/// <summary>
		/// Graphic cached for the language in _langLoaded; null means it is loaded on next use.
		/// </summary>
		private Image _loadedImage;
		/// <summary>
		/// Background plus graphic composed into one bitmap; owned by this box and disposed
		/// whenever it is dropped.
		/// </summary>
		private Image _image;
		/// <summary>
		/// The parent whose ImageChanged is currently subscribed, kept so the handler can be
		/// removed from it later.
		/// </summary>
		private Control _imageProvider;
		private bool _staticContentControl = true;
		private string _identifierForControl;
		private Control[] _overlappedPeers;

		public ImageBox()
			: base()
		{
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			// Without this style, setting BackColor to Transparent on the next line throws.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			BackColor = Color.Transparent;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unsubscribes from the parent so it stops calling into the disposed box.
				HookImageProvider(null);
				DisposeImage(ref _image);
				_loadedImage = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Swallows any exception from Dispose and always leaves the reference null.
		/// </summary>
		private static void DisposeImage(ref Image img)
		{
			if (img != null)
			{
				try
				{
					img.Dispose();
				}
				catch { }
				finally
				{
					img = null;
				}
			}
		}

		/// <summary>
		/// The key of the graphic shown.
		/// </summary>
		public string DatabaseKey
		{
			get { return _dbKey; }
			set
			{
				_dbKey = value;
				// Clearing the cached graphic and its language makes LoadedImage load again for
				// the new key.
				_loadedImage = null;
				_langLoaded = null;
				NewImage();
			}
		}

		/// <summary>
		/// A file whose image is shown instead of the keyed graphic.
		/// </summary>
		public string ImageFilePath
		{
			get { return _imageFilePath; }
			set
			{
				_imageFilePath = value;
				_loadedImage = null;
				_langLoaded = null;
				NewImage();
			}
		}

		/// <summary>
		/// The graphic (or file image) the box shows, loaded on first use.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image LoadedImage
		{
			get
			{
				// Reloads when nothing is cached or the current language differs from the one
				// loaded; when no graphic is found, each access tries again.
				if (_loadedImage == null || _langLoaded != Languages.Current)
				{
					LoadImage();
				}
				return _loadedImage;
			}
		}

		private void LoadImage()
		{
			_langLoaded = Languages.Current;
			_loadedImage = null;
			// A non-empty file path wins over the key: if that file does not exist, nothing is
			// shown even when a key is set.
			if (_imageFilePath != null && _imageFilePath.Length > 0)
			{
				if (File.Exists(_imageFilePath))
				{
					// Copying into a new Bitmap lets the file image be disposed, which releases
					// the lock Image.FromFile keeps on the file.
					using (Image fromFile = Image.FromFile(_imageFilePath))
					{
						_loadedImage = new Bitmap(fromFile);
					}
				}
			}
			else if (_dbKey != null && _dbKey.Length > 0)
			{
				_loadedImage = MediaSupport.Instance.GetBitmap(_dbKey);
			}
		}

		/// <summary>
		/// The box as painted: what lies behind it with its graphic over it.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image Image
		{
			get
			{
				if (_image == null)
				{
					_image = ComposeImage();
				}
				return _image;
			}
		}

		private Image ComposeImage()
		{
			// The graphic is drawn at its own size from the top-left corner, not scaled to the
			// box.
			Image image = GuiUtils.GetBackground(this, true);
			Image graphic = LoadedImage;
			if (graphic != null)
			{
				using (Graphics g = Graphics.FromImage(image))
				{
					g.DrawImage(graphic, 0, 0, graphic.Width, graphic.Height);
				}
			}
			return image;
		}

		private void NewImage()
		{
			DisposeImage(ref _image);
			Invalidate();
			if (ImageChanged != null)
			{
				ImageChanged(this, EventArgs.Empty);
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// the whole box is drawn in OnPaint
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// A language change since the graphic was loaded drops both cached images, so the
			// Image getter below reloads and recomposes; ImageChanged is raised here without
			// Invalidate because painting is already under way.
			if (!Languages.Current.Equals(_langLoaded) && _loadedImage != null)
			{
				_loadedImage = null;
				DisposeImage(ref _image);
				if (ImageChanged != null)
				{
					ImageChanged(this, EventArgs.Empty);
				}
			}
			Image image = Image;
			if (image != null)
			{
				e.Graphics.DrawImage(image, 0, 0, image.Width, image.Height);
			}
			base.OnPaint(e);
		}

		#region Transparency

		public void RefreshBackground()
		{
			NewImage();
		}

		public void RenderIfNecessary()
		{
			if (_image == null)
			{
				_image = ComposeImage();
			}
		}

		/// <summary>
		/// Each call gives a new delegate, but delegates for the same instance and method compare
		/// equal, so one obtained later still removes one added earlier.
		/// </summary>
		public EventHandler UnderlyingImageChangedHandler
		{
			get { return new EventHandler(imageProvider_ImageChanged); }
		}

		private void imageProvider_ImageChanged(object sender, EventArgs e)
		{
			RefreshBackground();
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control[] OverlappedPeers
		{
			get { return _overlappedPeers; }
			set { _overlappedPeers = value; }
		}

		/// <summary>
		/// Passing null only detaches from the previous provider.
		/// </summary>
		private void HookImageProvider(Control parent)
		{
			ITransparencyImageProvider old = _imageProvider as ITransparencyImageProvider;
			if (old != null) old.ImageChanged -= new EventHandler(imageProvider_ImageChanged);
			_imageProvider = parent;
			ITransparencyImageProvider provider = parent as ITransparencyImageProvider;
			if (provider != null) provider.ImageChanged += new EventHandler(imageProvider_ImageChanged);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			HookImageProvider(Parent);
			// The composed bitmap depends on the parent, so it is dropped; unlike NewImage, this
			// raises no ImageChanged.
			DisposeImage(ref _image);
			base.OnParentChanged(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Size, location, BackColor and BackgroundImage all change what lies behind the box,
			// so each of these handlers rebuilds the composed image.
			NewImage();
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
			NewImage();
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			NewImage();
		}

		protected override void OnBackgroundImageChanged(EventArgs e)
		{
			base.OnBackgroundImageChanged(e);
			NewImage();
		}

		#endregion

		#region IAutomatedTestingSupport

		/// <summary>
		/// Defaults to true here.
		/// </summary>
		public bool StaticContentControl
		{
			get { return _staticContentControl; }
			set { _staticContentControl = value; }
		}

		public string IdentifierForControl
		{
			get { return _identifierForControl; }
			set { _identifierForControl = value; }
		}

		#endregion
	}
}
