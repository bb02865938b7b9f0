using System.Windows;
using System.Windows.Media.Media3D;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// The 3D preview of a flat (single panel) greeting card: face 0 on its front, face 1 on its back; it turns
    /// round to show the back. With ComputeBorder the card takes the product's shape (ProductWidth, ProductHeight)
    /// and the pictures are fitted into it with a border; else the card takes the front picture's shape.
    /// </summary>
    public class FlatCardPreviewer3D : CardPreviewer3D
    {
        private bool _computeBorder = true;
        private AxisAngleRotation3D _turn;

        public double ProductHeight { get; set; }
        public double ProductWidth { get; set; }

        public bool ComputeBorder
        {
            get { return _computeBorder; }
            set { _computeBorder = value; }
        }

        protected override int Panels
        {
            get { return 1; }
        }

        protected override Size PanelSize()
        {
            if (_computeBorder && ProductWidth > 0 && ProductHeight > 0)
                return new Size(ProductWidth, ProductHeight);
            Size front = FaceSize(0);
            return front.IsEmpty ? new Size(5, 7) : front;
        }

        protected override Model3D BuildCard(Size panel)
        {
            Rect rect = new Rect(-panel.Width / 2, -panel.Height / 2, panel.Width, panel.Height);
            Model3DGroup card = new Model3DGroup();
            card.Children.Add(Face(rect, 0.001, true, 0, _computeBorder));
            card.Children.Add(Face(rect, -0.001, false, 1, _computeBorder));
            _turn = new AxisAngleRotation3D(new Vector3D(0, 1, 0), 0);
            card.Transform = new RotateTransform3D(_turn);
            return card;
        }

        protected override void ShowView(CardView from, CardView to, bool animate)
        {
            // a flat card has no inside: its inside view (the XL greeting card review's second face) shows its back
            double fromAngle = AngleOf(from), toAngle = AngleOf(to);
            TurnTo(_turn, fromAngle, false);
            TurnTo(_turn, toAngle, animate && fromAngle != toAngle);
        }

        private static double AngleOf(CardView view)
        {
            return view == CardView.Front ? 0 : 180;
        }
    }
}
