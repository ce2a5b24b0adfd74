/*
 * Shows a fixed-size tool window with a picture box, picEnlarge, and a zoom control that appears
 * when the pointer enters the picture. picEnlarge is public, so callers outside the form reach it
 * directly. The zoom level is shared with the MainForm passed to the constructor: the constructor
 * copies scaleDisplay into nudScale, and every change writes it back. Closing by the user only
 * hides the window, so one instance can be shown again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ColorHelper
{
    /// <summary>
    /// 放大镜界面
    /// </summary>
    public class EnlargeForm : Form
    {
        /// <summary>
        /// 主界面，放大倍数保存在它的 scaleDisplay 中
        /// </summary>
        private MainForm mainForm;

        #region 控件定义

        private System.ComponentModel.IContainer components = null;
        public PictureBox picEnlarge;         // 放大图像显示控件
        private NumericUpDown nudScale;       // 放大倍数

        #endregion

        #region 方法

        /// <summary>
        /// 在放大的图像上画出经过中心的坐标线，标出鼠标所指的点
        /// </summary>
        public void DrawCoordinateLines()
        {
            int x = picEnlarge.Width / 2;
            int y = picEnlarge.Height / 2;
            // CreateGraphics paints straight onto the screen, not into the Image, so any repaint
            // of picEnlarge wipes the lines; at the 200×200 designer size they cross at (100,
            // 100).
            using (Graphics g = picEnlarge.CreateGraphics())
            {
                g.DrawLine(Pens.Red, 0, y, picEnlarge.Width, y);
                g.DrawLine(Pens.Red, x, 0, x, picEnlarge.Height);
            }
        }

        /// <summary>
        /// 隐藏放大倍数控件
        /// </summary>
        public void HideControls()
        {
            nudScale.Visible = false;
        }

        #endregion

        #region 控件事件

        public EnlargeForm(MainForm mainForm)
        {
            InitializeComponent();
            this.mainForm = mainForm;
            // This must follow InitializeComponent, which creates nudScale. A scaleDisplay below
            // the minimum of 1 or above the default maximum of 100 makes this assignment throw.
            nudScale.Value = mainForm.scaleDisplay;
        }

        private void picEnlarge_MouseEnter(object sender, EventArgs e)
        {
            nudScale.Visible = true;
        }

        private void nudScale_ValueChanged(object sender, EventArgs e)
        {
            mainForm.scaleDisplay = (int)nudScale.Value;
        }

        private void EnlargeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 关闭时只隐藏，主界面会再次显示同一个放大镜
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.picEnlarge = new System.Windows.Forms.PictureBox();
            this.nudScale = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.picEnlarge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScale)).BeginInit();
            this.SuspendLayout();
            // 
            // picEnlarge
            // 
            this.picEnlarge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picEnlarge.Location = new System.Drawing.Point(0, 0);
            this.picEnlarge.Name = "picEnlarge";
            this.picEnlarge.Size = new System.Drawing.Size(200, 200);
            this.picEnlarge.TabIndex = 0;
            this.picEnlarge.TabStop = false;
            this.picEnlarge.MouseEnter += new System.EventHandler(this.picEnlarge_MouseEnter);
            // 
            // nudScale
            // 
            this.nudScale.Location = new System.Drawing.Point(4, 4);
            this.nudScale.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudScale.Name = "nudScale";
            this.nudScale.Size = new System.Drawing.Size(50, 21);
            this.nudScale.TabIndex = 1;
            this.nudScale.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nudScale.Visible = false;
            this.nudScale.ValueChanged += new System.EventHandler(this.nudScale_ValueChanged);
            // 
            // EnlargeForm
            // 
            this.ClientSize = new System.Drawing.Size(200, 200);
            this.Controls.Add(this.nudScale);
            this.Controls.Add(this.picEnlarge);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnlargeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "放大镜";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EnlargeForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.picEnlarge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScale)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
