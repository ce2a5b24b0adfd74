/*
 * Loads a picture from a file, from clipboard image data, or from a file path or dropped file on
 * the clipboard, and shows it at actual size. The user picks a source and a target color, either
 * by clicking pixels or through a color dialog. Every pixel whose RGB distance to the source is
 * within a tolerance is then recolored. The picture box's image is the shared working state, and
 * `backup` holds one undo image that `Reback` swaps with it. Mouse movement over the image updates
 * the status-bar channel values and, once the magnifier form exists, redraws it. With `KeyPreview`
 * on, the form's `KeyDown` filters keystrokes and `KeyUp` dispatches the Ctrl shortcuts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using ColorHelper.Properties;

namespace ColorHelper
{
    /// <summary>
    /// 主界面
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Attached to the picture box in the constructor, so it appears as the hover hint over the
        /// image.
        /// </summary>
        private const string conToolTip =
            "单击：选择被替换的颜色\r\n" +
            "右击：选择要替换成的颜色\r\n" +
            "双击：复制颜色\r\n" +
            "Ctrl + Z：撤销";

        /// <summary>
        /// Single-level undo image owned by this form: `ReplaceColor` disposes and refills it,
        /// `mnuClearImage_Click` overwrites it, and `Reback` swaps it with the displayed image, so
        /// a second undo redoes.
        /// </summary>
        private Bitmap backup;
        /// <summary>
        /// `Color.Empty` means no source color has been chosen yet, and `ReplaceColor` refuses to
        /// run while either color is still in that state.
        /// </summary>
        private Color colorA = Color.Empty;
        private Color colorB = Color.Empty;
        /// <summary>
        /// Magnification factor used as a divisor in `ShowEnlarge`, so it must stay positive; with
        /// 2, a 200-pixel-wide magnifier shows 100 source pixels.
        /// </summary>
        public int scaleDisplay = 2;
        /// <summary>
        /// 显示放大镜界面
        /// </summary>
        public EnlargeForm enlargeForm;
        /// <summary>
        /// Taken from the magnifier form when that form is created, so it is non-null whenever
        /// `enlargeForm` is.
        /// </summary>
        private PictureBox picEnlarge;
        #region 控件定义

        // 界面控件
        private System.ComponentModel.IContainer components;
        private ToolStrip toolStrip;          // 工具栏
        private ToolStripButton btnOpen;      // 图片工具栏 打开按钮
        private StatusStrip statusStrip;      // 状态栏
        private Panel pnlMain;                // 图像显示面板
        private ToolStripButton btnPaste;     // 图片工具栏 粘贴按钮
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnSaveAs;    // 图片工具栏 另存为按钮
        private ToolStripButton btnReplaceColor; // 替换颜色 工具栏
        private ToolStripStatusLabel lblRed;     // 显示当前色素 状态栏
        private ToolStripStatusLabel lblGreen;
        private ToolStripStatusLabel lblBlue;
        private ToolStripProgressBar prbReplace; // 显示替换颜色进度
        private OpenFileDialog dlgOpen;       // 打开 对话框
        private SaveFileDialog dlgSave;       // 另存为 对话框
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btnReplace;   // 开始替换颜色 工具栏
        private ColorDialog dlgColor;         // 颜色选择对话框
        private PictureBox picImage;          // 图像显示控件
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton btnCopy;      // 复制图片
        private ToolStripButton btnSelectColor; // 选择颜色 工具栏
        private ToolTip toolTip;
        private ToolStripStatusLabel lblCurrentColor; // 显示当前颜色
        private ToolStripTextBox txtDim;      // 指定颜色匹配维数
        private ToolStripButton btnReback;    // 撤销上一次替换操作
        private ContextMenuStrip ctxMenu;     // 显示当前颜色元素菜单
        private ToolStripMenuItem mnuCopyColor; // 复制颜色
        private ToolStripMenuItem mnuClearImage; // 清除图片
        private ToolStripMenuItem mnuEnlarge;    // 放大
        private ToolStripButton lblColorA;    // 显示被替换颜色
        private ToolStripButton lblColorB;    // 显示替换后的颜色
        private ToolStripStatusLabel lblAlpha;    // 显示颜色Alpha值

        #endregion

        #region 方法

        /// <summary>
        /// 显示打开图片对话框
        /// </summary>
        private void ShowOpenDialog()
        {
            // Clearing the name keeps the previous selection, or the designer's default name, out
            // of the dialog's file-name box.
            dlgOpen.FileName = string.Empty;
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                if (!OpenFile(dlgOpen.FileName))
                {
                    MessageBox.Show("图片打开失败！", "错误",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// 通过文件绝对路径打开图片
        /// </summary>
        /// <param name="fileName">图片绝对路径</param>
        /// <returns>成功返回true, 失败返回false</returns>
        private bool OpenFile(string fileName)
        {
            // Declared outside the `try` so the `finally` can close it whether loading succeeds,
            // fails or returns early from the `catch`.
            System.IO.FileStream fstream = null;

            try
            {
                // 通过FileStream载入，防止文件被处理后不能保存
                fstream = new System.IO.FileStream(
                    fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // The extension decides the path, so a GIF saved under another extension goes
                // through the direct-decode branch.
                if (fileName.EndsWith(".gif", StringComparison.CurrentCultureIgnoreCase))
                {
                    // 转换格式为png
                    using (var bp = Image.FromStream(fstream))
                    {
                        // Drawing the decoded frame onto a fresh `Bitmap` leaves an image that no
                        // longer depends on `fstream`, which is closed below, and keeps only the
                        // frame that is active after decoding.
                        var gif = new Bitmap(bp.Width, bp.Height);
                        Graphics graphic = Graphics.FromImage(gif);
                        graphic.DrawImage(bp, 0, 0);
                        graphic.Dispose();
                        picImage.Image = gif;
                    }
                }
                else
                {
                    // Formats other than GIF are used exactly as decoded. The image reads from its
                    // stream for as long as it lives, so it gets an in-memory copy of the file that
                    // is never closed.
                    var mstream = new System.IO.MemoryStream();
                    fstream.CopyTo(mstream);
                    picImage.Image = Image.FromStream(mstream);
                }
            }
            catch
            {
                // Any open or decode failure is reported to the caller as false; the caller shows
                // the message.
                return false;
            }
            finally
            {
                // Runs on both the success and failure paths; the GIF branch has already copied
                // the pixels and the other branch reads from the memory copy, so closing the file
                // does not break the displayed image.
                fstream?.Close();
            }

            return true;
        }

        /// <summary>
        /// Writes the current picture as PNG, whatever extension the user types, and reports an
        /// empty picture or a failed write with a message box.
        /// </summary>
        private void SaveImage()
        {
            if (picImage.Image == null)
            {
                MessageBox.Show("没有图片！", "错误",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Reset so each save starts with an empty name; the dialog's default extension then
            // supplies ".png" when none is typed.
            dlgSave.FileName = string.Empty;
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    picImage.Image.Save(dlgSave.FileName, ImageFormat.Png);
                }
                catch
                {
                    MessageBox.Show("图片保存失败！", "错误",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// 粘贴剪贴板中的图片
        /// </summary>
        private void PasteImage()
        {
            // The checks run in a fixed order: image data, then text naming an existing file, then
            // the first entry of a file-drop list. Each failure shows the same "no picture"
            // message.
            if (Clipboard.ContainsImage())
            {
                picImage.Image = Clipboard.GetImage();
            }
            else if (Clipboard.ContainsText())
            {
                // Only text that names an existing file is tried as a path; any other text gives
                // the message without a load attempt.
                if (System.IO.File.Exists(Clipboard.GetText()))
                {
                    if (!OpenFile(Clipboard.GetText()))
                    {
                        MessageBox.Show("剪贴板上没有图片！", "错误",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show("剪贴板上没有图片！", "错误",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else if (Clipboard.ContainsFileDropList())
            {
                if (!OpenFile(GetFileName()))
                {
                    MessageBox.Show("剪贴板上没有图片！", "错误",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                MessageBox.Show("剪贴板上没有图片！", "错误",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// 获取剪贴板中的图片路径
        /// </summary>
        /// <returns>图片绝对路径</returns>
        private string GetFileName()
        {
            // Only the first dropped file is used; any further entries are ignored.
            return Clipboard.GetFileDropList()[0];
        }

        /// <summary>
        /// Puts a copy of the displayed picture on the clipboard, or warns when no picture is
        /// loaded.
        /// </summary>
        private void CopyImage()
        {
            if (picImage.Image == null)
            {
                MessageBox.Show("没有图片！", "错误",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Clipboard.Clear();
            // A copy goes on the clipboard, so clearing or replacing the picture later does not
            // dispose the image that the clipboard still holds.
            Clipboard.SetImage(picImage.Image.Clone() as Image);
        }

        /// <summary>
        /// 选择颜色
        /// </summary>
        /// <returns></returns>
        private Color SelectColor()
        {
            // A cancelled dialog returns `Color.Empty`, which the toolbar handlers treat as "keep
            // the previous color".
            if (dlgColor.ShowDialog() == DialogResult.OK)
                return dlgColor.Color;
            return Color.Empty;
        }

        /// <summary>
        /// 选择图像某点的颜色
        /// </summary>
        /// <param name="x">点的横坐标</param>
        /// <param name="y">点的纵坐标</param>
        /// <returns></returns>
        private Color SelectColor(int x, int y)
        {
            // `Color.Empty` here tells the click handler to reset the swatch to the control color.
            if (picImage.Image == null)
                return Color.Empty;

            // Because the picture box auto-sizes to the image, mouse coordinates on it map
            // one-to-one onto pixel coordinates.
            return (picImage.Image as Bitmap).GetPixel(x, y);
        }

        /// <summary>
        /// 在界面上显示颜色的RGB值
        /// </summary>
        /// <param name="color"></param>
        private void ShowRGB(Color color)
        {
            // The status swatch's back color is the value that `CopyColor` later reads, so
            // whatever is shown last is what gets copied.
            lblCurrentColor.BackColor = color;
            lblRed.Text = "红：" + color.R.ToString();
            lblGreen.Text = "绿：" + color.G.ToString();
            lblBlue.Text = "蓝：" + color.B.ToString();
            // Alpha is shown here but plays no part in the match test in `ReplaceColor`.
            lblAlpha.Text = "α：" + color.A.ToString();
        }

        /// <summary>
        /// 在界面上显示某点颜色的RGB值
        /// </summary>
        /// <param name="x">点的横坐标</param>
        /// <param name="y">点的纵坐标</param>
        private void ShowRGB(int x, int y)
        {
            // Only coordinates inside the image update the status bar. Anything past the edge
            // leaves the last values shown.
            if (x >= 0 && x < picImage.Image.Width
                && y >= 0 && y < picImage.Image.Height)
            {
                var color = (picImage.Image as Bitmap).GetPixel(x, y);
                ShowRGB(color);
            }
        }

        /// <summary>
        /// 替换颜色
        /// </summary>
        private void ReplaceColor()
        {
            // Each guard moves focus back to the panel before returning, the same way as after the
            // color picks.
            if (picImage.Image == null)
            {
                MessageBox.Show("请先选择或粘贴图片！", "错误",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                pnlMain.Focus(); // 为控制回车键快捷键有效
                return;
            }

            if (colorA == Color.Empty)
            {
                MessageBox.Show("请先选择被替换的颜色！", "错误",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                pnlMain.Focus(); // 为控制回车键快捷键有效
                return;
            }
            if (colorB == Color.Empty)
            {
                MessageBox.Show("请先选择替换成的颜色！", "错误",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                pnlMain.Focus(); // 为控制回车键快捷键有效
                return;
            }

            // The old undo image is released before a copy of the current picture is taken, so
            // undo always goes back to the state just before this replacement.
            backup?.Dispose();
            backup = picImage.Image.Clone() as Bitmap;
            // The toolbar stays disabled while the per-pixel loop runs, so no other toolbar action
            // can start until it finishes.
            toolStrip.Enabled = false;
            prbReplace.Visible = true;

            var img = picImage.Image as Bitmap;
            // Results go into a new bitmap instead of the source, so every pixel is compared
            // against the unchanged original.
            var bmp = new Bitmap(img.Width, img.Height);
            int width = img.Width;
            int height = img.Height;

            // One progress step per row: for an image 400 pixels high, `Maximum` is 400 and the
            // bar fills after the last row.
            prbReplace.Maximum = height;
            prbReplace.Value = prbReplace.Minimum;

            // The tolerance box holds 0 to 765, and adding one turns the strict `<` test into
            // "distance at most the box value". With 0, only exact RGB matches are replaced; with
            // 765 (3 × 255), every pixel is.
            int dim = int.Parse(txtDim.Text) + 1;
            int r = colorA.R, g = colorA.G, b = colorA.B;
            Color c;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    c = img.GetPixel(j, i);
                    // 两种颜色插值在指定维度内替换
                    if (Math.Abs(c.R - r) + Math.Abs(c.G - g) + Math.Abs(c.B - b) < dim)
                    {
                        // The target color is written as is, including its alpha, while the match
                        // test looks only at R, G and B.
                        bmp.SetPixel(j, i, colorB);
                    }
                    else
                    {
                        bmp.SetPixel(j, i, c);
                    }
                }

                prbReplace.Value += 1;  // 替换进度
            }
            picImage.Image = bmp;
            // The old bitmap is disposed only after the new one is displayed; `backup` is a
            // separate clone, so undo remains possible.
            img.Dispose();
            picImage.Refresh();

            toolStrip.Enabled = true;
            prbReplace.Visible = false;
        }

        /// <summary>
        /// 撤销变换
        /// </summary>
        private void Reback()
        {
            // With nothing to swap, for example before any replacement, undo does nothing.
            if (backup == null)
            {
                return;
            }

            // A swap rather than a restore: after a clear, the displayed image is `null`, so undo
            // brings the picture back and the next undo finds `backup` `null` and stops.
            var temp = picImage.Image as Bitmap;
            picImage.Image = backup;
            backup = temp;
            picImage.Refresh();
        }

        /// <summary>
        /// 复制颜色到剪贴板
        /// </summary>
        private void CopyColor()
        {
            Clipboard.Clear();
            Color c = lblCurrentColor.BackColor;
            // Formats as uppercase `#RRGGBB` and drops alpha; for example, (255,128,0) becomes
            // "#FF8000".
            Clipboard.SetText(string.Format("#{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B));
        }

        /// <summary>
        /// 显示放大镜界面
        /// </summary>
        private void ShowEnlargeForm()
        {
            // The magnifier is built once and reused, and `picEnlarge` is taken from it at the
            // same time.
            if (enlargeForm == null)
            {
                enlargeForm = new EnlargeForm(this);
                picEnlarge = enlargeForm.picEnlarge;
            }
            // An already visible magnifier is left where the user placed it.
            if (enlargeForm.Visible)
                return;

            // Places the magnifier over the top-right corner of the image panel, just below the
            // toolbar.
            enlargeForm.Top = Top + pnlMain.Top + toolStrip.Height;
            enlargeForm.Left = Left + pnlMain.Width - enlargeForm.Width;
            enlargeForm.Show(this);
            // Showing an owned form activates it, so the main form is reactivated so the
            // form-level key handlers get keystrokes.
            Activate();
        }

        /// <summary>
        /// 在放大镜中显示放大的图像
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void ShowEnlarge(int x, int y)
        {
            // The source window shrinks by the scale factor, so the same pixels fill the whole
            // magnifier; with a 200×160 box and scale 2, a 100×80 area around the cursor is drawn.
            int width = picEnlarge.Width / scaleDisplay;
            int height = picEnlarge.Height / scaleDisplay;

            Graphics g = picEnlarge.CreateGraphics();
            Rectangle rcScaled = new Rectangle(0, 0, picEnlarge.Width, picEnlarge.Height);
            // The window is centred on the cursor, so near the edges its origin can be negative or
            // extend past the image.
            Rectangle rcSource = new Rectangle(x - width / 2, y - height / 2, width, height);

            // 处理边界外部的区域
            if (x < width / 2
                || picImage.Image.Width - x < width / 2
                || y < height / 2 ||
                picImage.Image.Height - y < height / 2)
            {
                // Near an edge, part of the source rectangle lies outside the image, so the box is
                // cleared first to keep stale pixels out of those areas.
                g.Clear(enlargeForm.BackColor);
            }

            g.DrawImage(picImage.Image, rcScaled, rcSource, GraphicsUnit.Pixel);
            g.Dispose();
            // The crosshair is redrawn after every frame, since drawing the image covers it.
            enlargeForm.DrawCoordinateLines();
        }
        #endregion

        #region 控件事件

        public MainForm()
        {
            // Must run first, because the tooltip and picture box used on the next line are
            // created there.
            InitializeComponent();
            toolTip.SetToolTip(picImage, conToolTip);
            // Wheel handling is attached here because the designer code does not subscribe to it.
            MouseWheel += MainForm_MouseWheel;
        }

        /// <summary>
        /// 实现鼠标滚轮改变模糊匹配度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_MouseWheel(object sender, MouseEventArgs e)
        {
            // 当修改模糊匹配度时，
            // 滚轮改变模糊匹配度
            if (txtDim.Focused)
            {
                // Each wheel event moves the tolerance by 10 whatever the size of `Delta`;
                // `txtDim_TextChanged` then clamps the result to 0–765.
                if (e.Delta > 0) // 增大
                {
                    txtDim.Text = (int.Parse(txtDim.Text) + 10).ToString();
                }
                else // 减小
                {
                    txtDim.Text = (int.Parse(txtDim.Text) - 10).ToString();
                }
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            ShowOpenDialog();
        }

        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            SaveImage();
        }

        private void btnPaste_Click(object sender, EventArgs e)
        {
            PasteImage();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            CopyImage();
        }

        /// <summary>
        /// Also wired to the source swatch's `Click`, and called with `null` arguments by Ctrl+1;
        /// it never reads them.
        /// </summary>
        private void btnSelectColor_Click(object sender, EventArgs e)
        {
            Color temp = SelectColor();
            if (temp != Color.Empty)
            {
                colorA = temp;
                lblColorA.BackColor = colorA;
            }
        }

        /// <summary>
        /// Also wired to the target swatch's `Click`, and called by Ctrl+2 the same way.
        /// </summary>
        private void btnReplaceColor_Click(object sender, EventArgs e)
        {
            Color temp = SelectColor();
            if (temp != Color.Empty)
            {
                colorB = temp;
                lblColorB.BackColor = colorB;
            }
        }

        private void picImage_MouseClick(object sender, MouseEventArgs e)
        {
            // Left button sets the source color; any other button, middle included, sets the
            // target color.
            if (e.Button == MouseButtons.Left)
            {
                colorA = SelectColor(e.X, e.Y);
                if (colorA == Color.Empty)
                {
                    lblColorA.BackColor = SystemColors.Control;
                }
                else
                {
                    lblColorA.BackColor = colorA;
                }
            }
            else
            {
                colorB = SelectColor(e.X, e.Y);
                if (colorB == Color.Empty)
                {
                    lblColorB.BackColor = SystemColors.Control;
                }
                else
                {
                    lblColorB.BackColor = colorB;
                }
            }

            // The tooltip text lists Ctrl+Z, so focus goes back to the panel after each pick.
            pnlMain.Focus(); // 为控制回车键快捷键有效
        }

        /// <summary>
        /// 复制颜色RGB值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picImage_DoubleClick(object sender, EventArgs e)
        {
            // Copies the status swatch's color, which the last mouse move over the image set to
            // the pixel under the cursor.
            CopyColor();
        }

        /// <summary>
        /// Hovering a swatch shows that chosen color's channel values in the status bar.
        /// </summary>
        private void lblColorA_MouseEnter(object sender, EventArgs e)
        {
            ShowRGB(colorA);
        }

        private void lblColorB_MouseEnter(object sender, EventArgs e)
        {
            ShowRGB(colorB);
        }

        private void picImage_MouseEnter(object sender, EventArgs e)
        {
            if (enlargeForm != null)
                enlargeForm.HideControls();
        }

        private void picImage_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the image blanks the magnifier to its background, so it does not keep the
            // last view.
            if (enlargeForm != null)
                using (Graphics g = picEnlarge.CreateGraphics())
                    g.Clear(enlargeForm.BackColor);
        }

        private void picImage_MouseMove(object sender, MouseEventArgs e)
        {
            // Mouse movement with no picture loaded updates nothing.
            if (picImage.Image == null)
            {
                return;
            }
            ShowRGB(e.X, e.Y);
            if (enlargeForm != null)
            {
                ShowEnlarge(e.X, e.Y);
            }
        }

        private void pnlMain_Scroll(object sender, ScrollEventArgs e)
        {
            pnlMain.Focus(); // 为控制回车键快捷键有效
        }

        private void txtDim_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                // Up and Down step the tolerance by 1; the text change is clamped by
                // `txtDim_TextChanged`.
                txtDim.Text = (int.Parse(txtDim.Text) + 1).ToString();
            }
            else if (e.KeyCode == Keys.Down)
            {
                txtDim.Text = (int.Parse(txtDim.Text) - 1).ToString();
            }
        }

        private void txtDim_TextChanged(object sender, EventArgs e)
        {
            int i;
            // Setting `Text` inside this handler raises it again; that second pass finds the value
            // in range and changes nothing. Text that does not parse, such as an empty box,
            // becomes "0".
            if (int.TryParse(txtDim.Text, out i))
            {
                if (i < 0)
                    txtDim.Text = "0";
                if (i > 765)
                    txtDim.Text = "765";
            }
            else
            {
                txtDim.Text = "0";
            }
        }

        private void txtDim_MouseEnter(object sender, EventArgs e)
        {
            // Focusing on hover lets the wheel handler see `txtDim.Focused` without a click.
            txtDim.Focus();
        }

        private void txtDim_MouseLeave(object sender, EventArgs e)
        {
            pnlMain.Focus(); // 为控制回车键快捷键有效
        }

        /// <summary>
        /// 替换颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReplace_Click(object sender, EventArgs e)
        {
            ReplaceColor();
        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // With `KeyPreview` on, this runs before the focused control. Keys outside this list
            // are suppressed, so the tolerance box only accepts digits, erasing keys and
            // navigation keys. Ctrl combinations arrive through `KeyUp`, which suppression here
            // does not block.
            switch (e.KeyCode)
            {
                case Keys.D0:
                case Keys.D1:
                case Keys.D2:
                case Keys.D3:
                case Keys.D4:
                case Keys.D5:
                case Keys.D6:
                case Keys.D7:
                case Keys.D8:
                case Keys.D9:
                case Keys.NumPad0:
                case Keys.NumPad1:
                case Keys.NumPad2:
                case Keys.NumPad3:
                case Keys.NumPad4:
                case Keys.NumPad5:
                case Keys.NumPad6:
                case Keys.NumPad7:
                case Keys.NumPad8:
                case Keys.NumPad9:
                case Keys.Back:
                case Keys.Delete:
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.Home:
                case Keys.End:
                    e.SuppressKeyPress = false; break;
                default:
                    e.SuppressKeyPress = true; break;
            }
        }

        /// <summary>
        /// 定义快捷键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            // Shortcuts act on key release, and only when Ctrl is held.
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.O:
                        ShowOpenDialog();
                        break;
                    case Keys.S:
                        SaveImage();
                        break;
                    case Keys.V:
                        PasteImage();
                        break;
                    case Keys.C:
                        CopyImage();
                        break;
                    case Keys.D1:
                        btnSelectColor_Click(this.btnSelectColor, null);
                        break;
                    case Keys.D2:
                        btnReplaceColor_Click(btnReplaceColor, null);
                        break;
                    case Keys.D:
                        txtDim.Focus();
                        break;
                    case Keys.Z:
                        Reback();
                        break;
                    case Keys.Return:
                        ReplaceColor();
                        break;
                    default:
                        break;
                }
            }
            else if (e.KeyCode == Keys.Return)
            {
                // Enter without Ctrl starts a replacement only while the tolerance box has focus.
                if (txtDim.Focused)
                    ReplaceColor();
            }

            e.SuppressKeyPress = true; // 屏蔽alt
        }

        private void btnReback_Click(object sender, EventArgs e)
        {
            Reback();
        }

        private void lblCurrentColor_MouseUp(object sender, MouseEventArgs e)
        {
            // Right-clicking the status swatch opens the context menu at the cursor.
            if (e.Button == MouseButtons.Right)
            {
                ctxMenu.Show(Cursor.Position);
            }
        }

        private void mnuCopyColor_Click(object sender, EventArgs e)
        {
            CopyColor();
        }

        private void mnuClearImage_Click(object sender, EventArgs e)
        {
            if (picImage.Image != null)
            {
                // The clone taken before disposing the picture lets Ctrl+Z bring it back through
                // the swap in `Reback`.
                backup = picImage.Image.Clone() as Bitmap;
                picImage.Image.Dispose();
                picImage.Image = null;
                // Once the picture is gone, the status swatch is reset so no stale color remains
                // for copying.
                lblCurrentColor.BackColor = Color.Transparent;
                if (enlargeForm != null)
                {
                    picEnlarge.CreateGraphics().Clear(enlargeForm.BackColor);
                }
            }
        }

        private void mnuEnlarge_Click(object sender, EventArgs e)
        {
            ShowEnlargeForm();
        }

        private void lblCurrentColor_Click(object sender, EventArgs e)
        {
            ShowEnlargeForm();
        }

        #endregion

        #region 代码自动生成

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // `components` owns the tooltip and the context menu, so both are released here
            // together with the form's controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorHelper.MainForm));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnOpen = new System.Windows.Forms.ToolStripButton();
            this.btnSaveAs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCopy = new System.Windows.Forms.ToolStripButton();
            this.btnPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSelectColor = new System.Windows.Forms.ToolStripButton();
            this.lblColorA = new System.Windows.Forms.ToolStripButton();
            this.btnReplaceColor = new System.Windows.Forms.ToolStripButton();
            this.lblColorB = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnReback = new System.Windows.Forms.ToolStripButton();
            this.txtDim = new System.Windows.Forms.ToolStripTextBox();
            this.btnReplace = new System.Windows.Forms.ToolStripButton();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.lblCurrentColor = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblRed = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblGreen = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblBlue = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblAlpha = new System.Windows.Forms.ToolStripStatusLabel();
            this.prbReplace = new System.Windows.Forms.ToolStripProgressBar();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.picImage = new System.Windows.Forms.PictureBox();
            this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
            this.dlgSave = new System.Windows.Forms.SaveFileDialog();
            this.dlgColor = new System.Windows.Forms.ColorDialog();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCopyColor = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuClearImage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEnlarge = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.ctxMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnOpen,
            this.btnSaveAs,
            this.toolStripSeparator3,
            this.btnCopy,
            this.btnPaste,
            this.toolStripSeparator1,
            this.btnSelectColor,
            this.lblColorA,
            this.btnReplaceColor,
            this.lblColorB,
            this.toolStripSeparator2,
            this.btnReback,
            this.txtDim,
            this.btnReplace});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(634, 27);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnOpen
            // 
            this.btnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOpen.Image = global::ColorHelper.Properties.Resources.打开;
            this.btnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(23, 24);
            this.btnOpen.Text = "打开图片";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSaveAs.Image = global::ColorHelper.Properties.Resources.保存;
            this.btnSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(23, 24);
            this.btnSaveAs.Text = "另存为";
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
            // 
            // btnCopy
            // 
            this.btnCopy.Image = global::ColorHelper.Properties.Resources.复制;
            this.btnCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(85, 24);
            this.btnCopy.Text = "复制图片";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnPaste
            // 
            this.btnPaste.Image = ((System.Drawing.Image)(resources.GetObject("btnPaste.Image")));
            this.btnPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.Size = new System.Drawing.Size(85, 24);
            this.btnPaste.Text = "粘贴图片";
            this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // btnSelectColor
            // 
            this.btnSelectColor.Image = global::ColorHelper.Properties.Resources.调色盘;
            this.btnSelectColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSelectColor.Name = "btnSelectColor";
            this.btnSelectColor.Size = new System.Drawing.Size(85, 24);
            this.btnSelectColor.Text = "选择颜色";
            this.btnSelectColor.ToolTipText = "可用鼠标左键单击图片选择";
            this.btnSelectColor.Click += new System.EventHandler(this.btnSelectColor_Click);
            // 
            // lblColorA
            // 
            this.lblColorA.AutoSize = false;
            this.lblColorA.BackColor = System.Drawing.Color.Transparent;
            this.lblColorA.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.lblColorA.ForeColor = System.Drawing.Color.Transparent;
            this.lblColorA.Image = ((System.Drawing.Image)(resources.GetObject("lblColorA.Image")));
            this.lblColorA.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.lblColorA.Name = "lblColorA";
            this.lblColorA.Size = new System.Drawing.Size(30, 23);
            this.lblColorA.MouseEnter += new System.EventHandler(this.lblColorA_MouseEnter);
            this.lblColorA.Click += new System.EventHandler(this.btnSelectColor_Click);
            // 
            // btnReplaceColor
            // 
            this.btnReplaceColor.Image = global::ColorHelper.Properties.Resources.调色盘;
            this.btnReplaceColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnReplaceColor.Name = "btnReplaceColor";
            this.btnReplaceColor.Size = new System.Drawing.Size(71, 24);
            this.btnReplaceColor.Text = "替换为";
            this.btnReplaceColor.ToolTipText = "可用鼠标右键单击图片选择";
            this.btnReplaceColor.Click += new System.EventHandler(this.btnReplaceColor_Click);
            // 
            // lblColorB
            // 
            this.lblColorB.AutoSize = false;
            this.lblColorB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.lblColorB.ForeColor = System.Drawing.Color.Transparent;
            this.lblColorB.Image = ((System.Drawing.Image)(resources.GetObject("lblColorB.Image")));
            this.lblColorB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.lblColorB.Name = "lblColorB";
            this.lblColorB.Size = new System.Drawing.Size(30, 23);
            this.lblColorB.MouseEnter += new System.EventHandler(this.lblColorB_MouseEnter);
            this.lblColorB.Click += new System.EventHandler(this.btnReplaceColor_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // btnReback
            // 
            this.btnReback.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnReback.Image = global::ColorHelper.Properties.Resources.撤销;
            this.btnReback.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnReback.Name = "btnReback";
            this.btnReback.Size = new System.Drawing.Size(23, 24);
            this.btnReback.Text = "撤销";
            this.btnReback.Click += new System.EventHandler(this.btnReback_Click);
            // 
            // txtDim
            // 
            this.txtDim.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDim.Name = "txtDim";
            this.txtDim.Size = new System.Drawing.Size(35, 27);
            this.txtDim.Text = "0";
            this.txtDim.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDim.ToolTipText = "模糊匹配";
            this.txtDim.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDim_KeyDown);
            this.txtDim.MouseEnter += new System.EventHandler(this.txtDim_MouseEnter);
            this.txtDim.MouseLeave += new System.EventHandler(this.txtDim_MouseLeave);
            this.txtDim.TextChanged += new System.EventHandler(this.txtDim_TextChanged);
            // 
            // btnReplace
            // 
            this.btnReplace.Image = global::ColorHelper.Properties.Resources.替换;
            this.btnReplace.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new System.Drawing.Size(85, 24);
            this.btnReplace.Text = "开始替换";
            this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblCurrentColor,
            this.lblRed,
            this.lblGreen,
            this.lblBlue,
            this.lblAlpha,
            this.prbReplace});
            this.statusStrip.Location = new System.Drawing.Point(0, 433);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(634, 29);
            this.statusStrip.TabIndex = 1;
            this.statusStrip.Text = "statusStrip1";
            // 
            // lblCurrentColor
            // 
            this.lblCurrentColor.AutoSize = false;
            this.lblCurrentColor.AutoToolTip = true;
            this.lblCurrentColor.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.lblCurrentColor.ForeColor = System.Drawing.Color.Transparent;
            this.lblCurrentColor.Name = "lblCurrentColor";
            this.lblCurrentColor.Size = new System.Drawing.Size(40, 24);
            this.lblCurrentColor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblCurrentColor_MouseUp);
            this.lblCurrentColor.Click += new System.EventHandler(this.lblCurrentColor_Click);
            // 
            // lblRed
            // 
            this.lblRed.AutoSize = false;
            this.lblRed.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
            this.lblRed.ForeColor = System.Drawing.Color.Red;
            this.lblRed.Name = "lblRed";
            this.lblRed.Size = new System.Drawing.Size(60, 24);
            this.lblRed.Text = "红：";
            this.lblRed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblRed.ToolTipText = "当前位置颜色的红色分量";
            // 
            // lblGreen
            // 
            this.lblGreen.AutoSize = false;
            this.lblGreen.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
            this.lblGreen.ForeColor = System.Drawing.Color.Green;
            this.lblGreen.Name = "lblGreen";
            this.lblGreen.Size = new System.Drawing.Size(60, 24);
            this.lblGreen.Text = "绿：";
            this.lblGreen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblGreen.ToolTipText = "当前位置颜色的绿色分量";
            // 
            // lblBlue
            // 
            this.lblBlue.AutoSize = false;
            this.lblBlue.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
            this.lblBlue.ForeColor = System.Drawing.Color.Blue;
            this.lblBlue.Name = "lblBlue";
            this.lblBlue.Size = new System.Drawing.Size(60, 24);
            this.lblBlue.Text = "蓝：";
            this.lblBlue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBlue.ToolTipText = "当前位置颜色的蓝色分量";
            // 
            // lblAlpha
            // 
            this.lblAlpha.AutoSize = false;
            this.lblAlpha.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
            this.lblAlpha.Name = "lblAlpha";
            this.lblAlpha.Size = new System.Drawing.Size(60, 24);
            this.lblAlpha.Text = "α：";
            this.lblAlpha.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // prbReplace
            // 
            this.prbReplace.Name = "prbReplace";
            this.prbReplace.Size = new System.Drawing.Size(300, 23);
            this.prbReplace.ToolTipText = "替换颜色的当前进度";
            this.prbReplace.Visible = false;
            // 
            // pnlMain
            // 
            this.pnlMain.AutoScroll = true;
            this.pnlMain.AutoSize = true;
            this.pnlMain.BackColor = System.Drawing.Color.White;
            this.pnlMain.Controls.Add(this.picImage);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 27);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(634, 406);
            this.pnlMain.TabIndex = 2;
            this.pnlMain.Scroll += new System.Windows.Forms.ScrollEventHandler(this.pnlMain_Scroll);
            // 
            // picImage
            // 
            this.picImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picImage.Location = new System.Drawing.Point(0, 0);
            this.picImage.Name = "picImage";
            this.picImage.Size = new System.Drawing.Size(300, 200);
            this.picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picImage.TabIndex = 0;
            this.picImage.TabStop = false;
            this.picImage.DoubleClick += new System.EventHandler(this.picImage_DoubleClick);
            this.picImage.MouseLeave += new System.EventHandler(this.picImage_MouseLeave);
            this.picImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picImage_MouseMove);
            this.picImage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picImage_MouseClick);
            this.picImage.MouseEnter += new System.EventHandler(this.picImage_MouseEnter);
            // 
            // dlgOpen
            // 
            this.dlgOpen.FileName = "openFileDialog1";
            this.dlgOpen.Filter = "图片文件|*.bmp;*.jpg;*.jpeg;*.png;*.gif;*.ico|所有文件|*.*";
            // 
            // dlgSave
            // 
            this.dlgSave.DefaultExt = "png";
            this.dlgSave.Filter = "PNG图片|*.png";
            // 
            // ctxMenu
            // 
            this.ctxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCopyColor,
            this.mnuClearImage,
            this.mnuEnlarge});
            this.ctxMenu.Name = "ctxMenu";
            this.ctxMenu.Size = new System.Drawing.Size(125, 70);
            // 
            // mnuCopyColor
            // 
            this.mnuCopyColor.Name = "mnuCopyColor";
            this.mnuCopyColor.Size = new System.Drawing.Size(124, 22);
            this.mnuCopyColor.Text = "复制颜色";
            this.mnuCopyColor.Click += new System.EventHandler(this.mnuCopyColor_Click);
            // 
            // mnuClearImage
            // 
            this.mnuClearImage.Name = "mnuClearImage";
            this.mnuClearImage.Size = new System.Drawing.Size(124, 22);
            this.mnuClearImage.Text = "清除图像";
            this.mnuClearImage.Click += new System.EventHandler(this.mnuClearImage_Click);
            // 
            // mnuEnlarge
            // 
            this.mnuEnlarge.Name = "mnuEnlarge";
            this.mnuEnlarge.Size = new System.Drawing.Size(124, 22);
            this.mnuEnlarge.Text = "放大镜";
            this.mnuEnlarge.Click += new System.EventHandler(this.mnuEnlarge_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 462);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(650, 500);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "图片颜色处理工具";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.ctxMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
