/*
 * Provides an image toggle button that draws its graphic into a ButtonSize area placed by
 * TextImageRelation and lays the button text out in the rest of the control. LoadGraphicsForKey
 * discards the cached images and rebuilds Up and Down through GetButtonImage, which picks a
 * stretch routine by ButtonGfxMode. Each routine draws into a bitmap the size of the control,
 * inside the rectangle from GetButtonGraphicRect. Changes to size, mode, text-image relation,
 * button size or text properties trigger that rebuild, and RenderButtonText uses the same
 * _buttonSize to keep the text clear of the graphic.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// Summary description for ImageButtonWithLabel.
	/// </summary>
	[CLSCompliant(false)]
	public class ImageButtonWithLabel : ImageToggleButton
	{
		/// <summary>
		/// None and NoneSizeToGfx crop the graphic's centre at 1:1; NoneSizeToGfx first adopts the
		/// Up graphic's size as the button size. AnimorphicScale stretches the graphic to fill the
		/// area, and ScaleToFit keeps its aspect ratio.
		/// </summary>
		public enum GraphicsStretchMethod
		{
			None,
			NoneSizeToGfx,
			AnimorphicScale,
			ScaleToFit
		}

		#region Fields

		private System.ComponentModel.Container	components;
		bool _autoToggleHighlight = false;
		private const byte DEFAULT_CHARSET = 1;

		GraphicsStretchMethod _stretchGraphics = GraphicsStretchMethod.NoneSizeToGfx;
		/// <summary>
		/// Size of the graphic area that GetButtonGraphicRect places and that RenderButtonText
		/// keeps clear; NoneSizeToGfx replaces it with the Up graphic's size.
		/// </summary>
		System.Drawing.Size _buttonSize = new Size( 50, 50 );

		#endregion	//	Fields

		public ImageButtonWithLabel()
		{
			InitializeComponent();
			TextImageRelation = TextImageRelation.ImageAboveText;
			TextMargin = 0;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
				DisposeImage( ref m_UpImage );
				DisposeImage( ref m_DownImage );
				DisposeImage( ref m_DisabledImage );
				DisposeImage( ref m_HilightedImage );
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code

		private void InitializeComponent()
		{
			Name = "ImageButtonWithLabel";
			Size = new System.Drawing.Size( 150, 150 );
		}

		#endregion

		/// <summary>
		/// Discards all four cached images, then rebuilds Up and Down at once unless the key is
		/// empty. GetButtonImage checks m_dbKey, not this argument.
		/// </summary>
		public override void LoadGraphicsForKey( string key )
		{
			DisposeImage( ref m_UpImage );
			DisposeImage( ref m_DownImage );
			DisposeImage( ref m_DisabledImage );
			DisposeImage( ref m_HilightedImage );

			_langLoaded = "";
			if( key == null || key.Length == 0 )
				return;

			IMediaSupport media = MediaSupport.Instance;
            _langLoaded = Languages.Current;
			GetButtonImage( ref m_UpImage, Velneto.RetailPlatform.Media.ButtonGraphicType.Up );
			GetButtonImage( ref m_DownImage, Velneto.RetailPlatform.Media.ButtonGraphicType.Down );
		}

		/// <summary>
		/// Returns a filled slot as is. Otherwise it builds a bitmap for the current mode and
		/// stores it through the ref parameter, leaving the slot null when m_dbKey is empty.
		/// </summary>
		protected override Image GetButtonImage( ref Image image, ButtonGraphicType type )
		{
			if (image != null) return image;

			if( m_dbKey == null || m_dbKey.Length == 0 )
				return null;

			switch( _stretchGraphics )
			{
				case GraphicsStretchMethod.None:
					image = ApplyNoStretch(type); break;
				case GraphicsStretchMethod.NoneSizeToGfx:
					image = ApplySizeToGfxStretch(type); break;
				case GraphicsStretchMethod.AnimorphicScale:
					image = ApplyAnimorphicScaleStretch(type); break;
				case GraphicsStretchMethod.ScaleToFit:
					image = ApplyScaleToFitStretch(type); break;
			}
			return image;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if( _autoToggleHighlight )
				base.OnMouseUp( e );
			else
				BaseClassOnMouseUp( e );
		}


		
		/// <summary>
		/// Crops the graphic's centre at 1:1 into the graphic area: with _buttonSize 50x50, an
		/// 80x60 graphic gives the source window (15, 5, 50, 50). A smaller graphic gives negative
		/// offsets.
		/// </summary>
		private Image ApplyNoStretch( ButtonGraphicType type )
		{
			Image orig = MediaSupport.Instance.GetButtonGraphic( m_dbKey, type );
			Image newImage = new Bitmap( Math.Max( Width, 1 ), Math.Max(Height, 1 ) );
			Rectangle rect = GetButtonGraphicRect(); 

			using( Graphics g = Graphics.FromImage( newImage ) )
			{
				Rectangle srcRect = new Rectangle((orig.Width - rect.Width)/2, (orig.Height - rect.Height)/2, rect.Width, rect.Height );
				g.DrawImage( orig, rect, srcRect, GraphicsUnit.Pixel );
			}
			return newImage;
		}
		
		private Image ApplyScaleToFitStretch( ButtonGraphicType type )
		{
			Image orig = MediaSupport.Instance.GetButtonGraphic( m_dbKey, type );
			Image newImage = new Bitmap( Math.Max(Width, 1), Math.Max( Height, 1 ) );
			Rectangle rect = GetButtonGraphicRect(); 

			using ( Graphics g = Graphics.FromImage( newImage ) )
			{
				Rectangle srcRect = new Rectangle(0,0,orig.Width,orig.Height);
				// With _buttonSize 50x50 and a 100x50 graphic, w starts at 100, is capped at 50,
				// and h becomes 25. In ImageAboveText that 50x25 image sits on the bottom edge of
				// the graphic area, next to the text below it.
				int h = rect.Height, w = orig.Width * rect.Height / orig.Height;
				if( w > rect.Width )
				{
					w = rect.Width;
					h = orig.Height * rect.Width / orig.Width;
				}
				Rectangle destRect;
				switch( TextImageRelation )
				{
					case TextImageRelation.ImageAboveText:
					case TextImageRelation.Overlay:
					default:
						destRect = new Rectangle(rect.X + (rect.Width - w) / 2, rect.Y + rect.Height - h, w, h);
						break;
					case TextImageRelation.ImageBeforeText:
						destRect = new Rectangle(rect.X + (rect.Width - w), rect.Y + (rect.Height - h) / 2, w, h);
						break;
					case TextImageRelation.TextBeforeImage:
						destRect = new Rectangle(rect.X, rect.Y + (rect.Height - h)/2, w, h);
						break;
					case TextImageRelation.TextAboveImage:
						destRect = new Rectangle(rect.X + (rect.Width - w)/2, rect.Y, w, h);
						break;
				}
				g.DrawImage( orig, destRect, srcRect, GraphicsUnit.Pixel );
			}
			return newImage;
		}
		
		/// <summary>
		/// Places a _buttonSize rectangle on the edge facing away from the text. On a 150x150
		/// control with a 50x50 button size: ImageAboveText gives (50, 0, 50, 50), ImageBeforeText
		/// (0, 50, 50, 50), TextBeforeImage (100, 50, 50, 50) and TextAboveImage (50, 100, 50, 50).
		/// </summary>
		private Rectangle GetButtonGraphicRect()
		{
			Rectangle rect;
			switch( TextImageRelation ){
				case TextImageRelation.ImageAboveText:
				case TextImageRelation.Overlay:
				default:
					rect = new Rectangle((this.Width - _buttonSize.Width) / 2, 0, _buttonSize.Width, _buttonSize.Height);
					break;
				case TextImageRelation.ImageBeforeText:
					rect = new Rectangle(0, (this.Height - _buttonSize.Height) / 2, _buttonSize.Width, _buttonSize.Height);
					break;
				case TextImageRelation.TextBeforeImage:
					rect = new Rectangle(this.Width - _buttonSize.Width, (this.Height - _buttonSize.Height) / 2, _buttonSize.Width, _buttonSize.Height);
					break;
				case TextImageRelation.TextAboveImage:
					rect = new Rectangle((this.Width - _buttonSize.Width) / 2, this.Height - _buttonSize.Height, _buttonSize.Width, _buttonSize.Height);
					break;
			}
			return rect;
		}

		/// <summary>
		/// Adopts the Up graphic's size before asking for the rectangle, so for Up the source
		/// window is the whole graphic: a 64x48 graphic gives srcRect (0, 0, 64, 48), drawn
		/// unscaled. LoadGraphicsForKey builds Up first, so Down is then cropped around its centre
		/// to that size.
		/// </summary>
		private Image ApplySizeToGfxStretch( ButtonGraphicType type )
		{
			Image orig = MediaSupport.Instance.GetButtonGraphic( m_dbKey, type );
			if( type == ButtonGraphicType.Up )
				_buttonSize = orig.Size;
			Image newImage = new Bitmap( Math.Max(Width, 1), Math.Max(Height, 1) );
			Rectangle rect = GetButtonGraphicRect(); 

			using( Graphics g = Graphics.FromImage( newImage ) )
			{
				Rectangle srcRect = new Rectangle( ( orig.Width - rect.Width ) / 2, ( orig.Height - rect.Height ) / 2, rect.Width, rect.Height );
				g.DrawImage( orig, rect, srcRect, GraphicsUnit.Pixel );
			}
			return newImage;
		}

		/// <summary>
		/// Stretches the whole graphic into the button-size area without keeping its aspect ratio.
		/// </summary>
		private Image ApplyAnimorphicScaleStretch( ButtonGraphicType type )
		{
			Image orig = MediaSupport.Instance.GetButtonGraphic( m_dbKey, type );
			Image newImage = new Bitmap( Math.Max(Width, 1), Math.Max(Height, 1) );

			using( Graphics g = Graphics.FromImage( newImage ) )
			{
				Rectangle destRect = GetButtonGraphicRect();
				Rectangle srcRect = new Rectangle(0, 0, orig.Width, orig.Height);
				g.DrawImage( orig, destRect, srcRect, GraphicsUnit.Pixel );
			}
			return newImage;
		}


		/// <summary>
		/// The cached bitmaps have the old Width and Height, so they are rebuilt, then the
		/// background is refreshed and the control repainted.
		/// </summary>
		protected override void	OnSizeChanged( System.EventArgs e )
		{
			LoadGraphicsForKey( DatabaseKey );
			base.OnSizeChanged( e );
			RefreshBackground();
			Invalidate();
		}

		/// <summary>
		/// Text changes rebuild the graphics and the background, then repaint.
		/// </summary>
		protected override void	TextPropertyChanged()
		{
			LoadGraphicsForKey( DatabaseKey );
			RefreshBackground();
			Invalidate();
		}

		/// <summary>
		/// Gives the text whatever the graphic area plus TextMargin leaves. On a 150x150 control
		/// with a 50x50 button size and TextMargin 0: ImageAboveText gives (0, 50, 150, 100) top
		/// centre, ImageBeforeText (50, 0, 100, 150) middle left, TextBeforeImage (0, 0, 100, 150)
		/// middle right, and TextAboveImage (0, 0, 150, 100) bottom centre.
		/// </summary>
		protected override void RenderButtonText( Graphics g )
		{
			Rectangle	rc;
			ContentAlignment align = ContentAlignment.TopCenter;
			int width = _buttonSize.Width + TextMargin;
			int height = _buttonSize.Height + TextMargin;

			switch( TextImageRelation )
			{
				case TextImageRelation.ImageAboveText:
				case TextImageRelation.Overlay:
				default:
					rc = new Rectangle(0, height, Width, Height - height);
					align = ContentAlignment.TopCenter;
					break;
				case TextImageRelation.ImageBeforeText:
					rc = new Rectangle(width, 0, Width - width, Height);
					align = ContentAlignment.MiddleLeft;
					break;
				case TextImageRelation.TextBeforeImage:
					rc = new Rectangle(0, 0, Width - width, Height);
					align = ContentAlignment.MiddleRight;
					break;
				case TextImageRelation.TextAboveImage:
					rc = new Rectangle(0, 0, Width, Height - height);
					align = ContentAlignment.BottomCenter;
					break;
			}

			ITextProperties p = this;
			// A null result becomes an empty string; otherwise surrounding whitespace is trimmed.
			string text = GuiUtils.GetDrawText(this, p);
			if( text == null )
				text = "";
			else
				text = text.Trim();
			int opacity = p.TextOpacity;
			// Disabled text uses half opacity, rounded down by integer division.
			if( !Enabled )
				opacity /= 2;

			GuiUtils.DrawText( g, text, 0, rc, p.TextTrimming, p.TextAlignLocked, align, 
				p.TextColorKey, ForeColor, opacity, 
				p.TextFont, Font);
			
			// In the designer, outlines the graphic area and the text area in white, each one
			// pixel smaller because DrawRectangle covers Width+1 by Height+1 pixels.
			if( DesignMode )
			{

				Rectangle r = GetButtonGraphicRect();
				r.Height -= 1; r.Width -= 1;
				g.DrawRectangle( Pens.White, r );
				rc.Height -= 1; rc.Width -= 1;
				g.DrawRectangle( Pens.White, rc );
			}

		}



		#region Properties
		[ DefaultValue( typeof(GraphicsStretchMethod), "NoneSizeToGfx")]
		[ Description("How to shrink/expand button graphics to fit button") ]
		public GraphicsStretchMethod ButtonGfxMode
		{
			get{ return _stretchGraphics; }
			set
			{
				// Changing the mode discards and rebuilds the cached graphics.
				_stretchGraphics = value;
				LoadGraphicsForKey( DatabaseKey );
				Invalidate();
			}
		}

		/// <summary>
		/// Hides the base property so a change rebuilds the graphics, whose rectangle depends on
		/// it. Assignments made through a base-class reference bypass this setter.
		/// </summary>
		public new TextImageRelation TextImageRelation
		{
			get{ return base.TextImageRelation; }
			set
			{
				base.TextImageRelation = value;
				LoadGraphicsForKey( DatabaseKey );
				Invalidate();
			}
		}

		[ Description("The size of the area into which the button graphics are drawn.") ]
		public System.Drawing.Size ButtonSize
		{
			get { return _buttonSize; }
			set 
			{ 
				// Rebuilds the graphics and the background; under NoneSizeToGfx the Up graphic's
				// size can then replace the value just set.
				_buttonSize = value;
				LoadGraphicsForKey( DatabaseKey );
				RefreshBackground();
				Invalidate();
			}
		}

		[ Description("Whether or not to toggle the Hilighted property when the button is clicked."), DefaultValue(false) ]
        public bool ButtonClickTogglesHighlight
		{
			get { return _autoToggleHighlight; }
			set { _autoToggleHighlight = value; }
		}
		#endregion
	}
}
