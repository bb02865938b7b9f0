using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// The text screens' colour panel: a grid of colour swatches under the panel's title. Touching a swatch makes its
	/// colour the text's colour (ITextEditPanel.CurrentColor) and re-renders the preview; OK closes the panel
	/// (editPanelClosedNamed). The panel made without a text panel is the bare base of ColorSelectionPanel2XL.
	/// </summary>
	public class ColorSelectionPanelXL : KioskPanelBaseXL
	{
		private static readonly Color[] Swatches =
		{
			Color.FromArgb(255, 255, 255), Color.FromArgb(0, 0, 0), Color.FromArgb(80, 87, 88), Color.FromArgb(255, 0, 0),
			Color.FromArgb(140, 26, 54), Color.FromArgb(0, 0, 250), Color.FromArgb(57, 156, 255), Color.FromArgb(0, 41, 103),
			Color.FromArgb(255, 255, 0), Color.FromArgb(96, 0, 191), Color.FromArgb(255, 128, 0), Color.FromArgb(0, 150, 0),
			Color.FromArgb(0, 80, 57), Color.FromArgb(133, 64, 43), Color.FromArgb(220, 163, 100), Color.FromArgb(255, 149, 200)
		};

		private readonly List<PictureBox> _swatchBoxes = new List<PictureBox>();
		private ITextEditPanel _textPanel;

		public ColorSelectionPanelXL()
		{
		}

		public ColorSelectionPanelXL(ITextEditPanel textPanelController, string caption, bool slidingPanels)
		{
			_textPanel = textPanelController;
			Name = "ColorSelectionPanel";
			setTitle = "Edit.ColorLabel";
			int side = SwatchSide;
			ClientSize = new Size(4 * (side + 10) + 10, TitleHeight + 4 * (side + 10) + 10);
			for (int i = 0; i < Swatches.Length; i++)
			{
				PictureBox box = new PictureBox();
				box.BackColor = Swatches[i];
				box.BorderStyle = BorderStyle.FixedSingle;
				box.Size = new Size(side, side);
				box.Location = new Point(10 + (i % 4) * (side + 10), TitleHeight + 10 + (i / 4) * (side + 10));
				box.Click += new EventHandler(swatch_Click);
				_swatchBoxes.Add(box);
				Controls.Add(box);
			}
			UpdateButtons();
		}

		/// <summary>The side of a swatch, in pixels.</summary>
		protected virtual int SwatchSide
		{
			get { return 80; }
		}

		private void swatch_Click(object sender, EventArgs e)
		{
			_textPanel.CurrentColor = ((PictureBox)sender).BackColor;
			UpdateButtons();
			_textPanel.RenderImage();
		}

		/// <summary>Marks the swatch of the text's current colour.</summary>
		public void UpdateButtons()
		{
			foreach (PictureBox box in _swatchBoxes)
				box.BorderStyle = box.BackColor.ToArgb() == _textPanel.CurrentColor.ToArgb() ? BorderStyle.Fixed3D : BorderStyle.FixedSingle;
		}

		public override void okButton_Click(object sender, EventArgs e)
		{
			Visible = false;
			if (_textPanel != null)
				_textPanel.editPanelClosedNamed(Name);
		}
	}

	/// <summary>The colour panel at the classic screen size.</summary>
	public class ColorSelectionPanel : ColorSelectionPanelXL
	{
		public ColorSelectionPanel(ITextEditPanel textPanelController, string caption, bool slidingPanels)
			: base(textPanelController, caption, slidingPanels)
		{
		}

		protected override int TitleHeight
		{
			get { return 50; }
		}

		protected override int SwatchSide
		{
			get { return 56; }
		}
	}

	/// <summary>The colour panel with the text's own colours and the custom colour button, at the classic screen size.</summary>
	public class ColorSelectionPanel2 : ColorSelectionPanel2XL
	{
		public ColorSelectionPanel2(ITextEditPanel textPanelController, List<Color> newColors, string caption, bool slidingPanels, bool customColorEnabled)
			: base(textPanelController, newColors, caption, slidingPanels, customColorEnabled)
		{
		}
	}
}
