/*
 * Checks opening, copying and pasting pictures, and supplies SavePicture, which the other test
 * classes also use to make their input files. OpenFile is called through reflection and returns
 * whether the file was loaded. Copy and paste go through the real clipboard, so these tests touch
 * state shared with the rest of the desktop.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ColorHelper.Tests
{
    /// <summary>
    /// 打开、复制、粘贴图片
    /// </summary>
    public class PictureTests
    {
        /// <summary>
        /// 在临时目录中保存一张 width×height 的图片，左上角为 corner，其余为 fill
        /// </summary>
        internal static string SavePicture(string name, int width, int height, Color corner, Color fill,
                                           ImageFormat format)
        {
            // The 32-hex-digit Guid gives each file a fresh name. name is appended as is, so it
            // sets the extension, upper case included.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + name);
            using (var bmp = new Bitmap(width, height))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(fill);
                }
                bmp.SetPixel(0, 0, corner);
                // The file is saved in format, whatever the extension says. A width or height of 0
                // already fails in the Bitmap constructor.
                bmp.Save(path, format);
            }
            return path;
        }

        [Fact]
        public void OpenFileDecodesPngConvertsGifAndRefusesWhatDoesNotDecode()
        {
            string png = SavePicture(".png", 4, 3, Color.FromArgb(10, 20, 30), Color.White, ImageFormat.Png);
            string gif = SavePicture(".GIF", 5, 2, Color.Black, Color.White, ImageFormat.Gif);
            string bad = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllText(bad, "not a picture");
            using (var form = Ui.Start())
            {
                Assert.True((bool)Ui.Call(form, "OpenFile", png));
                Assert.Equal(new Size(4, 3), Ui.Picture(form).Size);
                Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), Ui.Picture(form).GetPixel(0, 0).ToArgb());

                Assert.True((bool)Ui.Call(form, "OpenFile", gif));
                // The test requires conversion to 32-bit ARGB; GIF decodes to an indexed format,
                // on which Bitmap.SetPixel throws.
                Assert.Equal(PixelFormat.Format32bppArgb, Ui.Picture(form).PixelFormat);
                Assert.Equal(new Size(5, 2), Ui.Picture(form).Size);
                Assert.Equal(Color.Black.ToArgb(), Ui.Picture(form).GetPixel(0, 0).ToArgb());

                // A .png holding text and a directory path both make OpenFile return false rather
                // than throw.
                Assert.False((bool)Ui.Call(form, "OpenFile", bad));
                Assert.False((bool)Ui.Call(form, "OpenFile", Path.GetTempPath()));
            }
        }

        [Fact]
        public void CopyPicturePutsAnImageOnTheClipboard()
        {
            string png = SavePicture(".png", 4, 3, Color.Red, Color.White, ImageFormat.Png);
            using (var form = Ui.Start())
            {
                // Text goes on first, so ContainsText being false later shows that the copy
                // replaced the clipboard contents.
                Clipboard.SetText("text");
                Ui.Call(form, "OpenFile", png);
                Ui.Call(form, "btnCopy_Click", form, EventArgs.Empty);
                // 清除图像会释放原图，剪贴板上的图片仍然可用
                Ui.Call(form, "mnuClearImage_Click", form, EventArgs.Empty);
                Assert.True(Clipboard.ContainsImage());
                Assert.False(Clipboard.ContainsText());
            }
        }

        [Fact]
        public void PasteOpensTheFileWhosePathIsOnTheClipboardOrTheFirstCopiedFile()
        {
            string first = SavePicture(".png", 4, 3, Color.Red, Color.White, ImageFormat.Png);
            string second = SavePicture(".png", 6, 5, Color.Red, Color.White, ImageFormat.Png);
            using (var form = Ui.Start())
            {
                // Clipboard text that is a file path opens that file, 6×5 here.
                Clipboard.SetText(second);
                Ui.Call(form, "btnPaste_Click", form, EventArgs.Empty);
                Assert.Equal(new Size(6, 5), Ui.Picture(form).Size);

                var files = new StringCollection();
                files.Add(first);
                files.Add(second);
                // With a list of two files, Ctrl+V opens only the first one, 4×3.
                Clipboard.SetFileDropList(files);
                Ui.Call(form, "MainForm_KeyUp", form, new KeyEventArgs(Keys.Control | Keys.V));
                Assert.Equal(new Size(4, 3), Ui.Picture(form).Size);
            }
        }
    }
}
