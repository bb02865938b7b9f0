using System.Windows;
using System.Windows.Media.Media3D;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// The 3D preview of a folded greeting card (SurfaceType numbers its faces): closed it shows the cover
    /// (FOLD1_FRONT); the inside view opens the cover round the fold to show its back (FOLD1_BACK) beside the
    /// second panel (FOLD2); the back view turns the closed card round to its back (FOLD3).
    /// </summary>
    public class FoldedCardPreviewer3D : CardPreviewer3D
    {
        private AxisAngleRotation3D _cover;
        private AxisAngleRotation3D _turn;
        private TranslateTransform3D _shift;
        private double _panelWidth;

        protected override int Panels
        {
            get { return 2; }
        }

        protected override Size PanelSize()
        {
            Size front = FaceSize((int)SurfaceType.FOLD1_FRONT);
            return front.IsEmpty ? new Size(5, 7) : front;
        }

        protected override Model3D BuildCard(Size panel)
        {
            // the fold is the y axis; closed, both panels lie on x = 0..width, the cover in front
            const double gap = 0.002;
            _panelWidth = panel.Width;
            Rect rect = new Rect(0, -panel.Height / 2, panel.Width, panel.Height);

            Model3DGroup cover = new Model3DGroup();
            cover.Children.Add(Face(rect, gap * 2, true, (int)SurfaceType.FOLD1_FRONT, false));
            cover.Children.Add(Face(rect, gap, false, (int)SurfaceType.FOLD1_BACK, false));
            _cover = new AxisAngleRotation3D(new Vector3D(0, 1, 0), 0);
            cover.Transform = new RotateTransform3D(_cover);

            Model3DGroup second = new Model3DGroup();
            second.Children.Add(Face(rect, -gap, true, (int)SurfaceType.FOLD2, false));
            second.Children.Add(Face(rect, -gap * 2, false, (int)SurfaceType.FOLD3, false));

            Model3DGroup card = new Model3DGroup();
            card.Children.Add(cover);
            card.Children.Add(second);

            // centred on the view: the closed card by its middle, the opened card by its fold
            _shift = new TranslateTransform3D(-panel.Width / 2, 0, 0);
            _turn = new AxisAngleRotation3D(new Vector3D(0, 1, 0), 0);
            Transform3DGroup place = new Transform3DGroup();
            place.Children.Add(_shift);
            place.Children.Add(new RotateTransform3D(_turn));
            card.Transform = place;
            return card;
        }

        protected override void ShowView(CardView from, CardView to, bool animate)
        {
            SetView(from, false);
            SetView(to, animate && from != to);
        }

        private void SetView(CardView view, bool animate)
        {
            TurnTo(_cover, view == CardView.Inside ? -180 : 0, animate);
            TurnTo(_turn, view == CardView.Back ? 180 : 0, animate);
            _shift.OffsetX = view == CardView.Inside ? 0 : -_panelWidth / 2;
        }
    }
}
