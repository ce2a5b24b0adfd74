/*
 * Enables visual styles before any control exists, then runs MainForm's message loop on an STA
 * thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace ColorHelper
{
    /// <summary>
    /// 程序入口
    /// </summary>
    static class Program
    {
        #region 方法

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }

        #endregion
    }
}
