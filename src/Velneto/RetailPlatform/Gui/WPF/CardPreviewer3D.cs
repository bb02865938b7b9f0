using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using Drawing = System.Drawing;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// The faces of a folded greeting card, as the card face previews number them: the cover's front and back
    /// (the inside left), the second panel's front (the inside right) and back (the card's back).
    /// </summary>
    public enum SurfaceType
    {
        FOLD1_FRONT = 0,
        FOLD1_BACK = 1,
        FOLD2 = 2,
        FOLD3 = 3
    }

    /// <summary>
    /// The 3D preview of a greeting card (the greeting card review screens and their card face selectors): the
    /// card's face pictures by index (this[], SetCardFaceBitmap) on a card model in a Viewport3D, turned to show
    /// the face the screen looks at (LookingAt). FlatCardPreviewer3D shows a flat card, FoldedCardPreviewer3D a
    /// folded one that opens for its inside.
    /// </summary>
    public abstract class CardPreviewer3D : UserControl
    {
        private const double FieldOfView = 30;
        private static readonly Duration TurnDuration = new Duration(TimeSpan.FromMilliseconds(600));

        private readonly Dictionary<int, ImageSource> _faces = new Dictionary<int, ImageSource>();
        private readonly PerspectiveCamera _camera = new PerspectiveCamera();
        private readonly ModelVisual3D _cardVisual = new ModelVisual3D();
        private CardView _lookingAt = CardView.Front;

        protected CardPreviewer3D()
        {
            Viewport3D viewport = new Viewport3D();
            _camera.FieldOfView = FieldOfView;
            _camera.LookDirection = new Vector3D(0, 0, -1);
            _camera.UpDirection = new Vector3D(0, 1, 0);
            viewport.Camera = _camera;

            Model3DGroup lights = new Model3DGroup();
            lights.Children.Add(new AmbientLight(Color.FromRgb(0x80, 0x80, 0x80)));
            lights.Children.Add(new DirectionalLight(Color.FromRgb(0x80, 0x80, 0x80), new Vector3D(0, -0.3, -1)));
            lights.Children.Add(new DirectionalLight(Color.FromRgb(0x80, 0x80, 0x80), new Vector3D(0, -0.3, 1)));
            viewport.Children.Add(new ModelVisual3D { Content = lights });
            viewport.Children.Add(_cardVisual);
            Content = viewport;

            SetupCard();
        }

        /// <summary>
        /// The picture of a card face (index: 0 = front, 1 = back or inside left, 2... = inside); null shows a blank face.
        /// </summary>
        public ImageSource this[int index]
        {
            get
            {
                ImageSource face;
                return _faces.TryGetValue(index, out face) ? face : null;
            }
            set
            {
                if (value == null)
                    _faces.Remove(index);
                else
                    _faces[index] = value;
            }
        }

        public void SetCardFaceBitmap(int index, Drawing.Bitmap bitmap)
        {
            this[index] = bitmap == null ? null : WpfGuiUtils.ConvertBitmapToBitmapSource(bitmap);
        }

        /// <summary>
        /// The face the card shows; setting it (even to the same face) builds the card anew from its faces and turns it there.
        /// </summary>
        public CardView LookingAt
        {
            get { return _lookingAt; }
            set
            {
                CardView old = _lookingAt;
                _lookingAt = value;
                SetupCard();
                ShowView(old, value, true);
            }
        }

        /// <summary>Puts the card back to its front, at once.</summary>
        public void Reset()
        {
            _lookingAt = CardView.Front;
            SetupCard();
            ShowView(CardView.Front, CardView.Front, false);
        }

        /// <summary>Builds the card model from the faces and the sizes.</summary>
        public void SetupCard()
        {
            Size panel = PanelSize();
            // the larger side of the card is 1 unit
            double scale = 1.0 / Math.Max(panel.Width * (Panels > 1 ? 2 : 1), panel.Height);
            panel = new Size(panel.Width * scale, panel.Height * scale);
            _cardVisual.Content = BuildCard(panel);

            double extent = Math.Max(panel.Width * Panels, panel.Height);
            double distance = extent / 2 / Math.Tan(FieldOfView / 2 * Math.PI / 180) * 1.15;
            _camera.Position = new Point3D(0, 0, distance);
        }

        /// <summary>How many panels the opened card shows side by side.</summary>
        protected abstract int Panels { get; }

        /// <summary>The size of one panel of the card, in any unit (only its shape counts).</summary>
        protected abstract Size PanelSize();

        /// <summary>The card's model, one panel of the given size.</summary>
        protected abstract Model3D BuildCard(Size panel);

        /// <summary>Turns (and opens) the card from one view to the other.</summary>
        protected abstract void ShowView(CardView from, CardView to, bool animate);

        /// <summary>The size of a face picture, or Size.Empty when there is none.</summary>
        protected Size FaceSize(int index)
        {
            ImageSource source = this[index];
            return source == null || source.Width <= 0 || source.Height <= 0 ? Size.Empty : new Size(source.Width, source.Height);
        }

        /// <summary>
        /// A face of the card: a rectangle in the plane z, seen from the front (+z) or from behind, showing the
        /// face's picture fitted into it over white (the border) or filling it.
        /// </summary>
        protected GeometryModel3D Face(Rect rect, double z, bool seenFromFront, int faceIndex, bool fitWithBorder)
        {
            Point3D bl = new Point3D(rect.Left, rect.Top, z), br = new Point3D(rect.Right, rect.Top, z);
            Point3D tr = new Point3D(rect.Right, rect.Bottom, z), tl = new Point3D(rect.Left, rect.Bottom, z);
            MeshGeometry3D mesh = new MeshGeometry3D();
            if (seenFromFront)
            {
                mesh.Positions = new Point3DCollection { bl, br, tr, tl };
            }
            else
            {
                // seen from behind the left and right sides swap
                mesh.Positions = new Point3DCollection { br, bl, tl, tr };
            }
            mesh.TextureCoordinates = new PointCollection { new Point(0, 1), new Point(1, 1), new Point(1, 0), new Point(0, 0) };
            mesh.TriangleIndices = new Int32Collection { 0, 1, 2, 0, 2, 3 };

            MaterialGroup material = new MaterialGroup();
            material.Children.Add(new DiffuseMaterial(Brushes.White));
            ImageSource picture = this[faceIndex];
            if (picture != null)
                material.Children.Add(new DiffuseMaterial(new ImageBrush(picture) { Stretch = fitWithBorder ? Stretch.Uniform : Stretch.Fill }));
            return new GeometryModel3D(mesh, material);
        }

        /// <summary>Turns a rotation to an angle, animated or at once.</summary>
        protected static void TurnTo(AxisAngleRotation3D rotation, double angle, bool animate)
        {
            if (animate)
                rotation.BeginAnimation(AxisAngleRotation3D.AngleProperty, new DoubleAnimation(angle, TurnDuration) { AccelerationRatio = 0.3, DecelerationRatio = 0.3 });
            else
            {
                rotation.BeginAnimation(AxisAngleRotation3D.AngleProperty, null);
                rotation.Angle = angle;
            }
        }
    }
}
