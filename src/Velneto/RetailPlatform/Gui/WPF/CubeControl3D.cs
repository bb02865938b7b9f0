using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Drawing = System.Drawing;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// The 3D preview of a photo cube (the cube review screen, FormCubeReviewXL): the cube's creative picture
    /// (SetCreativeBitmap) on a cube in a Viewport3D, turned to show its front, a side and its top. A photo cube shows
    /// the creative on each face; an ornament cube is a clear block that shows it on its front only.
    /// </summary>
    public class CubeControl3D : UserControl
    {
        private const double FieldOfView = 30;

        private readonly bool _isOrnamentCube;
        private readonly ModelVisual3D _cubeVisual = new ModelVisual3D();
        private ImageSource _creative;

        public CubeControl3D(bool isOrnamentCube)
        {
            _isOrnamentCube = isOrnamentCube;

            Viewport3D viewport = new Viewport3D();
            PerspectiveCamera camera = new PerspectiveCamera();
            camera.FieldOfView = FieldOfView;
            camera.Position = new Point3D(0, 0, 4.2);
            camera.LookDirection = new Vector3D(0, 0, -1);
            camera.UpDirection = new Vector3D(0, 1, 0);
            viewport.Camera = camera;

            Model3DGroup lights = new Model3DGroup();
            lights.Children.Add(new AmbientLight(Color.FromRgb(0x90, 0x90, 0x90)));
            lights.Children.Add(new DirectionalLight(Color.FromRgb(0x70, 0x70, 0x70), new Vector3D(-0.3, -0.5, -1)));
            viewport.Children.Add(new ModelVisual3D { Content = lights });
            viewport.Children.Add(_cubeVisual);
            Content = viewport;

            BuildCube();
        }

        /// <summary>The cube's creative picture; null shows a blank cube.</summary>
        public void SetCreativeBitmap(Drawing.Bitmap bitmap)
        {
            _creative = bitmap == null ? null : WpfGuiUtils.ConvertBitmapToBitmapSource(bitmap);
            BuildCube();
        }

        private void BuildCube()
        {
            Model3DGroup cube = new Model3DGroup();
            // a unit cube round the origin: front, back, left, right, top, bottom (each seen from outside)
            cube.Children.Add(Face(new Point3D(-0.5, -0.5, 0.5), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0), true));
            cube.Children.Add(Face(new Point3D(0.5, -0.5, -0.5), new Vector3D(-1, 0, 0), new Vector3D(0, 1, 0), false));
            cube.Children.Add(Face(new Point3D(-0.5, -0.5, -0.5), new Vector3D(0, 0, 1), new Vector3D(0, 1, 0), false));
            cube.Children.Add(Face(new Point3D(0.5, -0.5, 0.5), new Vector3D(0, 0, -1), new Vector3D(0, 1, 0), false));
            cube.Children.Add(Face(new Point3D(-0.5, 0.5, 0.5), new Vector3D(1, 0, 0), new Vector3D(0, 0, -1), false));
            cube.Children.Add(Face(new Point3D(-0.5, -0.5, -0.5), new Vector3D(1, 0, 0), new Vector3D(0, 0, 1), false));

            Transform3DGroup turn = new Transform3DGroup();
            turn.Children.Add(new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 1, 0), -30)));
            turn.Children.Add(new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(1, 0, 0), 20)));
            cube.Transform = turn;
            _cubeVisual.Content = cube;
        }

        /// <summary>A face from its lower left corner along its right and up edges.</summary>
        private GeometryModel3D Face(Point3D origin, Vector3D right, Vector3D up, bool isFront)
        {
            MeshGeometry3D mesh = new MeshGeometry3D();
            mesh.Positions = new Point3DCollection { origin, origin + right, origin + right + up, origin + up };
            mesh.TextureCoordinates = new PointCollection { new System.Windows.Point(0, 1), new System.Windows.Point(1, 1), new System.Windows.Point(1, 0), new System.Windows.Point(0, 0) };
            mesh.TriangleIndices = new Int32Collection { 0, 1, 2, 0, 2, 3 };

            MaterialGroup material = new MaterialGroup();
            if (_isOrnamentCube)
            {
                // a clear block: the picture shows on its front, its other faces let the light through
                material.Children.Add(new DiffuseMaterial(new SolidColorBrush(Color.FromArgb(0x40, 0xE0, 0xF0, 0xFF))));
                if (isFront && _creative != null)
                    material.Children.Add(new DiffuseMaterial(new ImageBrush(_creative) { Stretch = Stretch.Uniform }));
            }
            else
            {
                material.Children.Add(new DiffuseMaterial(Brushes.White));
                if (_creative != null)
                    material.Children.Add(new DiffuseMaterial(new ImageBrush(_creative) { Stretch = Stretch.Uniform }));
            }
            GeometryModel3D model = new GeometryModel3D(mesh, material);
            model.BackMaterial = material;
            return model;
        }
    }
}
