using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Xunit;

namespace Velneto.Tests
{
    // The edit screens' controls (issue 19): the ID photo screens' drag markers.
    public class ImageEditTests
    {
        class DraggedButton : DragButton
        {
            public void Press(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
            public void Drag(int x, int y) { OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x, y, 0)); }
            public void Release(int x, int y) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
        }

        // The chin marker of the ID photo screen moves only up and down (XLocked), stops at its lowest place (MaxY), and
        // tells the screen it was moved when it is let go; a touch without a move tells nothing.
        [Fact]
        public void LockedMarkerFollowsTheDragDownToItsLimitAndReportsTheMoveOnRelease()
        {
            using (var marker = new DraggedButton { Location = new Point(100, 50), Size = new Size(20, 20), XLocked = true, MinY = 0, MaxY = 120 })
            {
                int repositioned = 0;
                marker.Repositioned += (sender, e) => repositioned++;

                marker.Press(5, 5);
                marker.Release(5, 5);
                Assert.Equal(0, repositioned);

                marker.Press(5, 5);
                marker.Drag(45, 35);
                Assert.Equal(new Point(100, 80), marker.Location);
                marker.Drag(45, 200);
                Assert.Equal(new Point(100, 120), marker.Location);
                marker.Release(45, 200);

                Assert.Equal(1, repositioned);
            }
        }
    }
}
