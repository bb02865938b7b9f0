using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// A TextPictureBox class is a derived PictureBox class that supports the drawing of Text through TextPictureBoxLabel
	/// objects.
	/// </summary>
	public class TextPictureBox : PictureBox, ITransparencyImageProvider
	{
		private TextPictureBoxLabelCollection m_Items;
		private String m_dbKey = "";
		private Image m_image;
		
		private void HandleLabelChange(Object sender, EventArgs e)
		{
			// redraw the control anytime a stamp changes. 
			this.Invalidate();
		}
		
		public void AddLabel( TextPictureBoxLabel label )
		{
			// add the incoming stamp 
			// to my collection of stamps 
			Labels.Add(label);

			// redraw this control after adding the stamp 
			// note: I want to see the stamp as soon as its added so redrawing is imperative. 
			this.Invalidate();
		}

		public void RemoveLabel( TextPictureBoxLabel label )
		{
			if( !Labels.Contains(label))
				return;

			// remove the incoming stamp 
			// from my collection of stamps 
			Labels.Remove(label);

			// redraw this control 
			// after removing the stamp 
			// note: I want the stamp to go away immediately 
			// so redrawing is imperative. 
			this.Invalidate();
		}

		public String DatabaseKey
		{
			get { return m_dbKey; }
			set
			{
				// assign the db key
				m_dbKey = value;

				// if the key is null or absent, set the image to null
				if( m_dbKey == null || m_dbKey.Equals(""))
				{
					m_image = null;
				}
				else
				{
					// otherwise, obtain the image
					m_image = MediaSupport.Instance.GetBitmap(m_dbKey);
				}

				// raise the change
				RaiseImageChanged();

				// redraw the control
				this.Invalidate();
			}
		}

		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Content) ]
		public TextPictureBoxLabelCollection Labels
		{
			// get the collection of stamps
			get { if (m_Items == null) {m_Items = new TextPictureBoxLabelCollection(this, null);} return m_Items; }
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			
			// if the image is loaded, draw the image.
			if( m_image != null )
			{
				e.Graphics.DrawImage(m_image, 0, 0, m_image.Size.Width, m_image.Size.Height);
			}
			else if( DesignMode == true )
			{
				// otherwise if in design mode, draw filler to indicate the name of the control.
				Brush shadowBrush = new SolidBrush(Color.FromArgb(0,0,0));
				Brush bgBrush = new SolidBrush(Color.FromArgb(255,255,255));
				e.Graphics.DrawString(this.Name, new Font("Arial", 8), shadowBrush, 3, 3);
				e.Graphics.DrawString(this.Name, new Font("Arial", 8), bgBrush, 2, 2);
				shadowBrush.Dispose();
				bgBrush.Dispose();
			}
			
			// loop through the labels, and rendering them if visible.
			System.Collections.IEnumerator myEnumerator = Labels.GetEnumerator();

			while ( myEnumerator.MoveNext() != false )
			{
				ITextPictureBoxItem myStamp = myEnumerator.Current as ITextPictureBoxItem;
				if( myStamp != null && myStamp.Visible )
				{
					myStamp.Draw(e.Graphics);
				}
			}			
		}

        /// <summary>
        /// Gets the local Image member with indication that the Image support class
        /// is owner (parent) of an internal reference to this image.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        Image ITransparencyImageProvider.Image
        {
            get
            {
                return m_image;
            }
        }

        public event EventHandler ImageChanged;

        private void RaiseImageChanged()
        {
            if (ImageChanged != null)
            {
                ImageChanged(this, null);
            }
        }
	}
}
