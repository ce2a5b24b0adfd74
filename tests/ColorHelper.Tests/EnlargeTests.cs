/*
 * Checks the magnifier by reading real screen pixels, because its crosshair is painted on the
 * screen rather than into an image. The first test hovers at the centre of a 300×200 picture and
 * samples the 200×200 box. The second checks the zoom control, and that a closed magnifier is
 * hidden and then reused.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Xunit;

namespace ColorHelper.Tests
{
    /// <summary>
    /// 放大镜
    /// </summary>
    public class EnlargeTests
    {
        /// <summary>
        /// 读取屏幕上放大镜中某点的颜色
        /// </summary>
        private static Color ScreenPixel(PictureBox picEnlarge, int x, int y)
        {
            // Converts a point in the box to screen coordinates and copies that one pixel from the
            // screen, so the window must be visible and uncovered.
            Point p = picEnlarge.PointToScreen(new Point(x, y));
            using (var shot = new Bitmap(1, 1))
            {
                using (var g = Graphics.FromImage(shot))
                {
                    g.CopyFromScreen(p, Point.Empty, new Size(1, 1));
                }
                return shot.GetPixel(0, 0);
            }
        }

        [Fact]
        public void MagnifierShowsTheAreaRoundThePointerWithLinesAndBlanksOnLeave()
        {
            using (var form = Ui.Start())
            {
                Ui.Call(form, "OpenFile", PictureTests.SavePicture(".png", 300, 200, Color.Blue, Color.Lime, ImageFormat.Png));
                Ui.Call(form, "lblCurrentColor_Click", form, EventArgs.Empty);
                PictureBox picEnlarge = form.enlargeForm.picEnlarge;
                // Lets the newly shown magnifier process its pending messages before the move
                // draws into it and the test samples it.
                Application.DoEvents();
                // (150,100) is the picture's centre, far from the blue corner at (0,0). So (20,20)
                // in the box shows lime, while (100,20) and (20,100) lie on the red centre lines.
                Ui.Call(form, "picImage_MouseMove", form, new MouseEventArgs(MouseButtons.None, 0, 150, 100, 0));
                Assert.Equal(Color.Lime.ToArgb(), ScreenPixel(picEnlarge, 20, 20).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), ScreenPixel(picEnlarge, 100, 20).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), ScreenPixel(picEnlarge, 20, 100).ToArgb());

                Ui.Call(form, "picImage_MouseLeave", form, EventArgs.Empty);
                Assert.Equal(form.enlargeForm.BackColor.ToArgb(), ScreenPixel(picEnlarge, 20, 20).ToArgb());
            }
        }

        [Fact]
        public void ZoomControlSetsScaleAndTheClosedMagnifierOpensAgain()
        {
            using (var form = Ui.Start())
            {
                Ui.Call(form, "mnuEnlarge_Click", form, EventArgs.Empty);
                EnlargeForm magnifier = form.enlargeForm;
                var zoom = Ui.Get<NumericUpDown>(magnifier, "nudScale");
                Ui.Call(magnifier, "picEnlarge_MouseEnter", magnifier, EventArgs.Empty);
                Assert.True(zoom.Visible);
                zoom.Value = 5;
                Assert.Equal(5, form.scaleDisplay);
                Ui.Call(form, "picImage_MouseEnter", form, EventArgs.Empty);
                Assert.False(zoom.Visible);

                // A user close is cancelled and the form is only hidden, which is why the same
                // instance comes back visible.
                magnifier.Close();
                Assert.False(magnifier.Visible);
                Ui.Call(form, "lblCurrentColor_Click", form, EventArgs.Empty);
                Assert.Same(magnifier, form.enlargeForm);
                Assert.True(magnifier.Visible);
            }
        }
    }
}
