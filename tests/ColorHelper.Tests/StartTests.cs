/*
 * Starts MainForm as Program does, but with Show and DoEvents instead of a blocking message loop,
 * and reads, writes and calls its private members by name through reflection. StartTests checks
 * the window's title, icon, button images and picture tooltip. The assembly attribute turns off
 * parallel runs because tests share the clipboard, keyboard focus and screen.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ColorHelper.Tests
{
    /// <summary>
    /// 像 Program 一样启动主界面，并通过反射读写它的私有成员
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static
                                         | BindingFlags.Public | BindingFlags.NonPublic;

        public static MainForm Start()
        {
            Application.EnableVisualStyles();
            var form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// 主界面当前显示的图片
        /// </summary>
        public static Bitmap Picture(MainForm form)
        {
            return (Bitmap)Get<PictureBox>(form, "picImage").Image;
        }

        public static T Get<T>(object target, string name)
        {
            // Searches only the runtime type, so a private field declared in a base class is not
            // found. An unknown name gives a null FieldInfo and then a NullReferenceException.
            return (T)target.GetType().GetField(name, All).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, All).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            // The first method with the right name and parameter count is invoked, so overloads
            // with the same count aren't told apart. Exceptions thrown by it arrive wrapped in
            // TargetInvocationException.
            foreach (var method in target.GetType().GetMethods(All))
            {
                if (method.Name == name && method.GetParameters().Length == args.Length)
                {
                    return method.Invoke(target, args);
                }
            }
            throw new MissingMethodException(name);
        }
    }

    public class StartTests
    {
        [Fact]
        public void MainWindowComesUpWithResourcesAndPictureToolTip()
        {
            using (var form = Ui.Start())
            {
                Assert.True(form.Visible);
                Assert.Equal("图片颜色处理工具", form.Text);
                Assert.NotNull(form.Icon);
                Assert.NotNull(Ui.Get<ToolStripButton>(form, "btnOpen").Image);
                Assert.NotNull(Ui.Get<ToolStripButton>(form, "btnPaste").Image);
                var tip = Ui.Get<ToolTip>(form, "toolTip");
                var picImage = Ui.Get<PictureBox>(form, "picImage");
                // The picture's tooltip text is the form's conToolTip field.
                Assert.Equal(Ui.Get<string>(form, "conToolTip"), tip.GetToolTip(picImage));
            }
        }
    }
}
