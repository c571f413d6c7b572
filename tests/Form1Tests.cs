/*
 * Exercises the scan settings form without user input: each test builds a Form1, drives its
 * controls directly, and asserts on control state or on the TIFF that SaveTiff writes. The save
 * test reads that file back with LibTiff to check page count, compression, sizes and pixel bytes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BitMiracle.LibTiff.Classic;
using Xunit;

namespace Project1.Tests
{
    public class Form1Tests
    {
        /// <summary>
        /// The call dispatches virtually, so a CheckBox's own OnClick override runs and toggles
        /// Checked before the Click event is raised, just as a mouse click would.
        /// </summary>
        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void WindowOpensWithItsControls()
        {
            using (Form1 form = new Form1())
            {
                form.Show();

                Assert.True(form.Visible);
                // Panning lies outside the Buffer group, so turning the group off does not disable
                // the panning box itself.
                Assert.Same(form, form.chkpanning.Parent);
                Assert.Same(form.GroupBox1, form.txtbufferresizemaxwidth.Parent);
                Assert.Equal("LZW", form.cbotifcompression.Text);
                Assert.False(form.chkenableduplex.Enabled);
            }
        }

        [Fact]
        public void DuplexFollowsTheFeeder()
        {
            using (Form1 form = new Form1())
            {
                form.Show();

                Click(form.chkenablefeeder);
                Assert.True(form.chkenableduplex.Enabled);

                // Duplex is checked first to show that turning the feeder off also clears duplex,
                // not only disables it.
                form.chkenableduplex.Checked = true;
                Click(form.chkenablefeeder);
                Assert.False(form.chkenableduplex.Checked);
                Assert.False(form.chkenableduplex.Enabled);
            }
        }

        [Fact]
        public void PanningDisablesBufferResize()
        {
            using (Form1 form = new Form1())
            {
                form.Show();

                // Setting Checked in code, without a click, is enough for the group to follow.
                form.chkpanning.Checked = true;
                Assert.False(form.GroupBox1.Enabled);

                form.chkpanning.Checked = false;
                Assert.True(form.GroupBox1.Enabled);
            }
        }

        [Fact]
        public void SavesAllPagesOrTheSelectedOne()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string tiffFile = Path.Combine(folder, "pages.tif");

            using (Form1 form = new Form1())
            {
                // Pages of 4x3 and 6x5 let each output page be matched to its source by size; the
                // width is also the file name.
                foreach (Size size in new[] { new Size(4, 3), new Size(6, 5) })
                {
                    string page = Path.Combine(folder, size.Width + ".png");
                    using (Bitmap bitmap = new Bitmap(size.Width, size.Height))
                    {
                        using (Graphics graphics = Graphics.FromImage(bitmap))
                        {
                            graphics.Clear(Color.Red);
                        }

                        bitmap.Save(page);
                    }

                    form.ListBox1.Items.Add(page);
                }

                // Setting Text on a DropDownList combo box selects the matching item.
                form.cbotifcompression.Text = "PackBits";
                form.chkautosaveallpage.Checked = true;
                form.SaveTiff(tiffFile);

                using (Tiff tiff = Tiff.Open(tiffFile, "r"))
                {
                    Assert.Equal(2, tiff.NumberOfDirectories());
                    Assert.Equal(Compression.PACKBITS, (Compression)tiff.GetField(TiffTag.COMPRESSION)[0].ToInt());
                    Assert.Equal(4, tiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt());

                    byte[] row = new byte[tiff.ScanlineSize()];
                    tiff.ReadScanline(row, 0);
                    Assert.Equal(new byte[] { 255, 0, 0 }, new[] { row[0], row[1], row[2] });

                    // Moves to the second page, whose height of 5 marks the 6x5 image.
                    tiff.ReadDirectory();
                    Assert.Equal(5, tiff.GetField(TiffTag.IMAGELENGTH)[0].ToInt());
                }

                // With auto save off, only the selected item should be written, replacing the
                // earlier file.
                form.chkautosaveallpage.Checked = false;
                form.ListBox1.SelectedIndex = 1;
                form.SaveTiff(tiffFile);

                using (Tiff tiff = Tiff.Open(tiffFile, "r"))
                {
                    Assert.Equal(1, tiff.NumberOfDirectories());
                    Assert.Equal(6, tiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt());
                }
            }

            Directory.Delete(folder, true);
        }
    }
}
