/*
 * Drives MainForm's private handlers through reflection to check colour picking, the replace
 * tolerance, replacing with undo, the channel readouts and copying a colour as hex. StartWith
 * opens a generated picture whose pixel (0,0) differs from the rest. Click and Move build
 * synthetic MouseEventArgs, so no real pointer is needed. Each test creates its own form in a
 * using block, so each form is disposed at the end.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Xunit;

namespace ColorHelper.Tests
{
    /// <summary>
    /// 选择、显示、复制和替换颜色，撤销与清除
    /// </summary>
    public class ColorTests
    {
        /// <summary>
        /// Opaque and unlike the white fill, so a pick of the corner pixel can't be confused with a
        /// pick anywhere else.
        /// </summary>
        private static readonly Color Dark = Color.FromArgb(10, 11, 12);

        private static MainForm StartWith(int width, int height, Color corner, Color fill)
        {
            var form = Ui.Start();
            Ui.Call(form, "OpenFile", PictureTests.SavePicture(".png", width, height, corner, fill, ImageFormat.Png));
            return form;
        }

        /// <summary>
        /// Passes the form as sender and a click count of 1, as a single click would.
        /// </summary>
        private static void Click(MainForm form, MouseButtons button, int x, int y)
        {
            Ui.Call(form, "picImage_MouseClick", form, new MouseEventArgs(button, 1, x, y, 0));
        }

        /// <summary>
        /// No button and zero clicks, as plain hovering produces.
        /// </summary>
        private static void Move(MainForm form, int x, int y)
        {
            Ui.Call(form, "picImage_MouseMove", form, new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
        }

        [Fact]
        public void LeftAndRightClicksPickTheTwoColoursAndResetWithoutPicture()
        {
            using (var form = StartWith(3, 2, Dark, Color.White))
            {
                // (0,0) holds Dark, and (2,1) is the last pixel of the 3×2 picture, so it holds
                // the white fill.
                Click(form, MouseButtons.Left, 0, 0);
                Click(form, MouseButtons.Right, 2, 1);
                // Colours are compared through ToArgb because Color equality also compares names,
                // so Color.White and an equal FromArgb value are not Equal.
                Assert.Equal(Dark.ToArgb(), Ui.Get<Color>(form, "colorA").ToArgb());
                Assert.Equal(Dark.ToArgb(), Ui.Get<ToolStripButton>(form, "lblColorA").BackColor.ToArgb());
                Assert.Equal(Color.White.ToArgb(), Ui.Get<Color>(form, "colorB").ToArgb());
                Assert.Equal(Color.White.ToArgb(), Ui.Get<ToolStripButton>(form, "lblColorB").BackColor.ToArgb());
            }
            using (var form = Ui.Start())
            {
                // With no picture open, a click leaves colorA empty and its label at the default
                // control colour.
                Click(form, MouseButtons.Left, 0, 0);
                Assert.Equal(Color.Empty, Ui.Get<Color>(form, "colorA"));
                Assert.Equal(SystemColors.Control, Ui.Get<ToolStripButton>(form, "lblColorA").BackColor);
            }
        }

        [Fact]
        public void ToleranceIsKeptWithinRangeAndStepsByKeysAndWheel()
        {
            using (var form = Ui.Start())
            {
                var txtDim = Ui.Get<ToolStripTextBox>(form, "txtDim");
                // Setting the text is clamped: non-numbers and negatives become 0, and 800 becomes
                // 765, which is 3 × 255, the largest sum of three channel differences.
                txtDim.Text = "abc";
                Assert.Equal("0", txtDim.Text);
                txtDim.Text = "-5";
                Assert.Equal("0", txtDim.Text);
                txtDim.Text = "800";
                Assert.Equal("765", txtDim.Text);

                txtDim.Text = "20";
                // Up and Down step the value by 1.
                Ui.Call(form, "txtDim_KeyDown", txtDim, new KeyEventArgs(Keys.Up));
                Assert.Equal("21", txtDim.Text);
                Ui.Call(form, "txtDim_KeyDown", txtDim, new KeyEventArgs(Keys.Down));
                Assert.Equal("20", txtDim.Text);

                // The wheel leaves the tolerance alone until Ctrl+D focuses the box. After that,
                // each 120-unit notch steps it by 10, up or down by the sign of the delta.
                Ui.Call(form, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                Assert.Equal("20", txtDim.Text);
                Ui.Call(form, "MainForm_KeyUp", form, new KeyEventArgs(Keys.Control | Keys.D));
                Assert.True(txtDim.Focused);
                Ui.Call(form, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                Assert.Equal("30", txtDim.Text);
                Ui.Call(form, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
                Assert.Equal("20", txtDim.Text);

                // MainForm_KeyDown lets digit keys through and suppresses letters.
                var digit = new KeyEventArgs(Keys.D5);
                var letter = new KeyEventArgs(Keys.A);
                Ui.Call(form, "MainForm_KeyDown", form, digit);
                Ui.Call(form, "MainForm_KeyDown", form, letter);
                Assert.False(digit.SuppressKeyPress);
                Assert.True(letter.SuppressKeyPress);
            }
        }

        [Fact]
        public void ReplaceChangesPixelsWithinTheInclusiveToleranceAndKeepsTheOldPicture()
        {
            // 像素 0 与颜色 A 相同，像素 1 相差 3，像素 2 相差 4
            using (var form = StartWith(3, 2, Dark, Color.White))
            {
                // Differences are summed over channels. (12,12,12) against (10,11,12) gives 2+1+0
                // = 3, inside tolerance 3; (12,13,12) gives 2+2+0 = 4, which is outside.
                Ui.Picture(form).SetPixel(1, 0, Color.FromArgb(12, 12, 12));
                Ui.Picture(form).SetPixel(2, 0, Color.FromArgb(12, 13, 12));
                Click(form, MouseButtons.Left, 0, 0);
                Ui.Set(form, "colorB", Color.Blue);
                Ui.Get<ToolStripTextBox>(form, "txtDim").Text = "3";

                // Ctrl+Enter runs the replace.
                Ui.Call(form, "MainForm_KeyUp", form, new KeyEventArgs(Keys.Control | Keys.Return));

                Bitmap result = Ui.Picture(form);
                Assert.Equal(Color.Blue.ToArgb(), result.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), result.GetPixel(1, 0).ToArgb());
                Assert.Equal(Color.FromArgb(12, 13, 12).ToArgb(), result.GetPixel(2, 0).ToArgb());
                // backup still holds the picture from before the replace.
                Assert.Equal(Dark.ToArgb(), Ui.Get<Bitmap>(form, "backup").GetPixel(0, 0).ToArgb());
                var progress = Ui.Get<ToolStripProgressBar>(form, "prbReplace");
                // After the run, the progress bar rests at 2 for this 3×2 picture and is hidden,
                // and the toolbar is enabled again.
                Assert.Equal(2, progress.Value);
                Assert.False(progress.Visible);
                Assert.True(Ui.Get<ToolStrip>(form, "toolStrip").Enabled);
            }
        }

        [Fact]
        public void UndoSwapsWithTheKeptPictureAndBringsBackACleared()
        {
            using (var form = StartWith(2, 2, Dark, Color.White))
            {
                Image opened = Ui.Picture(form);
                Ui.Call(form, "btnReback_Click", form, EventArgs.Empty);
                // Undo with nothing replaced yet keeps the very same Image instance.
                Assert.Same(opened, Ui.Picture(form));

                Click(form, MouseButtons.Left, 0, 0);
                Ui.Set(form, "colorB", Color.Blue);
                Ui.Call(form, "btnReplace_Click", form, EventArgs.Empty);
                Ui.Call(form, "MainForm_KeyUp", form, new KeyEventArgs(Keys.Control | Keys.Z));
                Assert.Equal(Dark.ToArgb(), Ui.Picture(form).GetPixel(0, 0).ToArgb());
                // A second undo brings the blue result back, so undo swaps the current and kept
                // pictures rather than dropping one.
                Ui.Call(form, "btnReback_Click", form, EventArgs.Empty);
                Assert.Equal(Color.Blue.ToArgb(), Ui.Picture(form).GetPixel(0, 0).ToArgb());

                Ui.Call(form, "mnuClearImage_Click", form, EventArgs.Empty);
                Assert.Null(Ui.Picture(form));
                // Undo after clearing restores the last picture.
                Ui.Call(form, "btnReback_Click", form, EventArgs.Empty);
                Assert.Equal(Color.Blue.ToArgb(), Ui.Picture(form).GetPixel(0, 0).ToArgb());
            }
        }

        [Fact]
        public void PointerShowsThePixelValuesFromRowAndColumnZeroButNotOutside()
        {
            using (var form = StartWith(3, 2, Color.FromArgb(1, 2, 3), Color.White))
            {
                Move(form, 0, 0);
                Assert.Equal("红：1", Ui.Get<ToolStripStatusLabel>(form, "lblRed").Text);
                Assert.Equal("绿：2", Ui.Get<ToolStripStatusLabel>(form, "lblGreen").Text);
                Assert.Equal("蓝：3", Ui.Get<ToolStripStatusLabel>(form, "lblBlue").Text);
                Assert.Equal("α：255", Ui.Get<ToolStripStatusLabel>(form, "lblAlpha").Text);
                // x = 3 lies just outside columns 0 to 2, so the readouts keep the previous
                // pixel's values.
                Move(form, 3, 1);
                Assert.Equal("红：1", Ui.Get<ToolStripStatusLabel>(form, "lblRed").Text);

                Ui.Set(form, "colorB", Color.FromArgb(40, 50, 60));
                // Hovering the colour B label shows that colour's channels.
                Ui.Call(form, "lblColorB_MouseEnter", form, EventArgs.Empty);
                Assert.Equal("红：40", Ui.Get<ToolStripStatusLabel>(form, "lblRed").Text);
            }
        }

        [Fact]
        public void DoubleClickCopiesTheColourUnderThePointerAsHex()
        {
            using (var form = StartWith(2, 2, Color.FromArgb(255, 10, 171), Color.White))
            {
                Move(form, 0, 0);
                Ui.Call(form, "picImage_DoubleClick", form, EventArgs.Empty);
                // 255, 10 and 171 become FF, 0A and AB: two upper-case hex digits per channel,
                // zero-padded.
                Assert.Equal("#FF0AAB", Clipboard.GetText());
            }
        }
    }
}
