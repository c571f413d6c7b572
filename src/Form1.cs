/*
 * Collects image file paths in a list box and writes either the selected image or every listed
 * image as pages of one RGB TIFF through LibTiff.Net, using the compression named in a combo box.
 * Each control lives in a private field behind a property, and where the form handles that
 * control's events, the setter moves the handlers from the old control to the new one. Checkbox
 * handlers keep dependent controls in step: the duplex box follows the feeder box, and the group
 * box is disabled while panning is on. Button1 adds paths, Button2 recolours the list, and Button3
 * checks there is something to save, asks for a target path and hands it to SaveTiff, which opens,
 * fills and closes the file in one pass.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BitMiracle.LibTiff.Classic;

namespace Project1
{
    internal partial class Form1 : Form
    {
        /// <summary>
        /// Backing fields for the control properties below; code reaches the controls through those
        /// properties, so event wiring done in the setters always applies to whatever control is
        /// currently assigned.
        /// </summary>
        [AccessedThroughProperty("Label3")]
        private Label _Label3;
        [AccessedThroughProperty("chkenablefeeder")]
        private CheckBox _chkenablefeeder;
        [AccessedThroughProperty("chkenableduplex")]
        private CheckBox _chkenableduplex;
        [AccessedThroughProperty("Label39")]
        private Label _Label39;
        [AccessedThroughProperty("cbotifcompression")]
        private ComboBox _cbotifcompression;
        [AccessedThroughProperty("ColorDialog1")]
        private ColorDialog _ColorDialog1;
        [AccessedThroughProperty("OpenFileDialog1")]
        private OpenFileDialog _OpenFileDialog1;
        [AccessedThroughProperty("Button1")]
        private Button _Button1;
        [AccessedThroughProperty("Label40")]
        private Label _Label40;
        [AccessedThroughProperty("txtconfid")]
        private TextBox _txtconfid;
        [AccessedThroughProperty("Button3")]
        private Button _Button3;
        [AccessedThroughProperty("SaveFileDialog1")]
        private SaveFileDialog _SaveFileDialog1;
        [AccessedThroughProperty("chkautosaveallpage")]
        private CheckBox _chkautosaveallpage;
        [AccessedThroughProperty("Label41")]
        private Label _Label41;
        [AccessedThroughProperty("ListBox1")]
        private ListBox _ListBox1;
        [AccessedThroughProperty("Label42")]
        private Label _Label42;
        [AccessedThroughProperty("GroupBox1")]
        private GroupBox _GroupBox1;
        [AccessedThroughProperty("txtbufferresizescale")]
        private TextBox _txtbufferresizescale;
        [AccessedThroughProperty("Label48")]
        private Label _Label48;
        [AccessedThroughProperty("Label47")]
        private Label _Label47;
        [AccessedThroughProperty("Label46")]
        private Label _Label46;
        [AccessedThroughProperty("txtbufferresizemaxwidth")]
        private TextBox _txtbufferresizemaxwidth;
        [AccessedThroughProperty("Label45")]
        private Label _Label45;
        [AccessedThroughProperty("chkbufferresize")]
        private CheckBox _chkbufferresize;
        [AccessedThroughProperty("chkpanning")]
        private CheckBox _chkpanning;
        [AccessedThroughProperty("Button2")]
        private Button _Button2;

        public virtual Label Label3
        {
            get
            {
                return _Label3;
            }

            // Synchronized makes the setter lock on the form instance, so two assignments cannot
            // interleave; the getter takes no lock.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }

        internal virtual CheckBox chkenablefeeder
        {
            get
            {
                return _chkenablefeeder;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // Handlers are removed from the outgoing control before the field changes, so a
                // replaced checkbox no longer calls into this form, and assigning the same control
                // twice still leaves exactly one subscription of each handler.
                if (_chkenablefeeder != null)
                {
                    _chkenablefeeder.CheckedChanged -= chkenablefeeder_CheckedChanged;
                    _chkenablefeeder.Click -= chkenablefeeder_Click;
                }

                _chkenablefeeder = value;

                if (_chkenablefeeder != null)
                {
                    // Both events are needed: CheckedChanged drives the duplex box's Enabled state
                    // for every change of Checked, while Click handles only user clicks and clears
                    // duplex.
                    _chkenablefeeder.CheckedChanged += chkenablefeeder_CheckedChanged;
                    _chkenablefeeder.Click += chkenablefeeder_Click;
                }
            }
        }

        /// <summary>
        /// No handlers here; its Enabled and Checked values are set by the two feeder handlers.
        /// </summary>
        internal virtual CheckBox chkenableduplex
        {
            get
            {
                return _chkenableduplex;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _chkenableduplex = value;
            }
        }

        internal virtual Label Label39
        {
            get
            {
                return _Label39;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label39 = value;
            }
        }

        /// <summary>
        /// Its Text must be the name of a LibTiff Compression value (case is ignored), because
        /// SaveTiff parses it with Enum.Parse.
        /// </summary>
        internal virtual ComboBox cbotifcompression
        {
            get
            {
                return _cbotifcompression;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _cbotifcompression = value;
            }
        }

        internal virtual ColorDialog ColorDialog1
        {
            get
            {
                return _ColorDialog1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ColorDialog1 = value;
            }
        }

        internal virtual OpenFileDialog OpenFileDialog1
        {
            get
            {
                return _OpenFileDialog1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _OpenFileDialog1 = value;
            }
        }

        internal virtual Button Button1
        {
            get
            {
                return _Button1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // Same detach-then-attach pattern as the feeder checkbox, wiring Click to
                // Button1_Click.
                if (_Button1 != null)
                {
                    _Button1.Click -= Button1_Click;
                }

                _Button1 = value;

                if (_Button1 != null)
                {
                    _Button1.Click += Button1_Click;
                }
            }
        }

        internal virtual Label Label40
        {
            get
            {
                return _Label40;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label40 = value;
            }
        }

        internal virtual TextBox txtconfid
        {
            get
            {
                return _txtconfid;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtconfid = value;
            }
        }

        public virtual Button Button3
        {
            get
            {
                return _Button3;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // Same detach-then-attach pattern, wiring Click to Button3_Click, the save entry
                // point.
                if (_Button3 != null)
                {
                    _Button3.Click -= Button3_Click;
                }

                _Button3 = value;

                if (_Button3 != null)
                {
                    _Button3.Click += Button3_Click;
                }
            }
        }

        internal virtual SaveFileDialog SaveFileDialog1
        {
            get
            {
                return _SaveFileDialog1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _SaveFileDialog1 = value;
            }
        }

        /// <summary>
        /// When checked, saving writes every list entry as a page; when unchecked, only the
        /// selected entry is written, and Button3 then demands a selection.
        /// </summary>
        internal virtual CheckBox chkautosaveallpage
        {
            get
            {
                return _chkautosaveallpage;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _chkautosaveallpage = value;
            }
        }

        internal virtual Label Label41
        {
            get
            {
                return _Label41;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label41 = value;
            }
        }

        /// <summary>
        /// Entries are file paths added from the open dialog; SaveTiff opens each page by calling
        /// ToString on the entry.
        /// </summary>
        internal virtual ListBox ListBox1
        {
            get
            {
                return _ListBox1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ListBox1 = value;
            }
        }

        internal virtual Label Label42
        {
            get
            {
                return _Label42;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label42 = value;
            }
        }

        /// <summary>
        /// Enabled only while panning is off, via chkpanning_CheckedChanged.
        /// </summary>
        internal virtual GroupBox GroupBox1
        {
            get
            {
                return _GroupBox1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox1 = value;
            }
        }

        internal virtual TextBox txtbufferresizescale
        {
            get
            {
                return _txtbufferresizescale;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtbufferresizescale = value;
            }
        }

        internal virtual Label Label48
        {
            get
            {
                return _Label48;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label48 = value;
            }
        }

        internal virtual Label Label47
        {
            get
            {
                return _Label47;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label47 = value;
            }
        }

        internal virtual Label Label46
        {
            get
            {
                return _Label46;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label46 = value;
            }
        }

        internal virtual TextBox txtbufferresizemaxwidth
        {
            get
            {
                return _txtbufferresizemaxwidth;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtbufferresizemaxwidth = value;
            }
        }

        internal virtual Label Label45
        {
            get
            {
                return _Label45;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label45 = value;
            }
        }

        internal virtual CheckBox chkbufferresize
        {
            get
            {
                return _chkbufferresize;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _chkbufferresize = value;
            }
        }

        internal virtual CheckBox chkpanning
        {
            get
            {
                return _chkpanning;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // Detach-then-attach wiring so chkpanning_CheckedChanged runs for the assigned
                // checkbox only.
                if (_chkpanning != null)
                {
                    _chkpanning.CheckedChanged -= chkpanning_CheckedChanged;
                }

                _chkpanning = value;

                if (_chkpanning != null)
                {
                    _chkpanning.CheckedChanged += chkpanning_CheckedChanged;
                }
            }
        }

        internal virtual Button Button2
        {
            get
            {
                return _Button2;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // Detach-then-attach wiring for Button2_Click, which recolours the list.
                if (_Button2 != null)
                {
                    _Button2.Click -= Button2_Click;
                }

                _Button2 = value;

                if (_Button2 != null)
                {
                    _Button2.Click += Button2_Click;
                }
            }
        }

        /// <summary>
        /// Duplex can only be changed while the feeder is checked; CheckedChanged also fires on
        /// changes made in code, so the two boxes stay consistent either way.
        /// </summary>
        private void chkenablefeeder_CheckedChanged(object sender, EventArgs e)
        {
            chkenableduplex.Enabled = chkenablefeeder.Checked;
        }

        /// <summary>
        /// Changes to Checked made in code do not raise Click, so only a user click that leaves the
        /// feeder unchecked also clears the duplex tick; a change in code just disables the duplex
        /// box and keeps its value.
        /// </summary>
        private void chkenablefeeder_Click(object sender, EventArgs e)
        {
            if (!chkenablefeeder.Checked)
            {
                chkenableduplex.Checked = false;
            }
        }

        private void chkpanning_CheckedChanged(object sender, EventArgs e)
        {
            GroupBox1.Enabled = !chkpanning.Checked;
        }

        /// <summary>
        /// Cancelling adds nothing; on OK every returned name is appended after the existing
        /// entries, and a path already in the list is added again and would be written as a second
        /// page.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                ListBox1.Items.AddRange(OpenFileDialog1.FileNames);
            }
        }

        /// <summary>
        /// Only the list's background changes; cancelling leaves the current colour.
        /// </summary>
        private void Button2_Click(object sender, EventArgs e)
        {
            if (ColorDialog1.ShowDialog() == DialogResult.OK)
            {
                ListBox1.BackColor = ColorDialog1.Color;
            }
        }

        private void Button3_Click(object sender, EventArgs e)
        {
            // An empty list always stops here. With "all pages" on, any non-empty list passes even
            // with nothing selected (three entries, no selection: all three are saved); with it
            // off, a selection is required.
            if (ListBox1.Items.Count == 0 || (!chkautosaveallpage.Checked && ListBox1.SelectedIndex < 0))
            {
                MessageBox.Show("There is no page to save.", Text);
                return;
            }

            // Cancelling the save dialog writes nothing.
            if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                SaveTiff(SaveFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Writes each page as 8-bit-per-channel RGB, one scanline at a time, with one TIFF
        /// directory per page, in list order.
        /// </summary>
        internal void SaveTiff(string fileName)
        {
            // Parsing happens before the file is opened, so a combo box text that names no
            // Compression value throws ArgumentException and no file is created or truncated.
            Compression compression = (Compression)Enum.Parse(typeof(Compression), cbotifcompression.Text, true);
            // The list box's item collection can be enumerated as an IList directly; the single
            // selected entry is wrapped in a one-element array so both cases share the loop below.
            IList pages = chkautosaveallpage.Checked ? (IList)ListBox1.Items : new object[] { ListBox1.SelectedItem };

            // Mode "w" creates the file or replaces an existing one; disposing the Tiff at the end
            // of the block closes the file.
            using (Tiff tiff = Tiff.Open(fileName, "w"))
            {
                foreach (object page in pages)
                {
                    // The bitmap is disposed after each page, so only one source image is held in
                    // memory at a time.
                    using (Bitmap bitmap = new Bitmap(page.ToString()))
                    {
                        // Requesting Format24bppRgb has GDI+ convert any source format (paletted,
                        // 32-bit, grayscale) into 3 bytes per pixel, matching the SAMPLESPERPIXEL
                        // and BITSPERSAMPLE tags written below.
                        BitmapData data = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                        // Holds only the pixel bytes of one row, excluding the padding that Stride
                        // may add, and is reused for every row of the page.
                        byte[] row = new byte[bitmap.Width * 3];

                        // Tags are set again for every page because each WriteDirectory call
                        // starts a fresh directory that has none of the previous page's tags.
                        tiff.SetField(TiffTag.IMAGEWIDTH, bitmap.Width);
                        tiff.SetField(TiffTag.IMAGELENGTH, bitmap.Height);
                        tiff.SetField(TiffTag.SAMPLESPERPIXEL, 3);
                        tiff.SetField(TiffTag.BITSPERSAMPLE, 8);
                        tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.RGB);
                        // CONTIG means the R, G and B samples of a pixel sit together in a
                        // scanline, which is the layout the row buffer has.
                        tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                        tiff.SetField(TiffTag.COMPRESSION, compression);

                        for (int y = 0; y < bitmap.Height; y++)
                        {
                            // Rows are located by Stride, not width times 3, because GDI+ pads
                            // each row to a multiple of 4 bytes: a 10-pixel row has 30 pixel bytes
                            // but a stride of 32.
                            Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);

                            // GDI+ stores 24-bit pixels as blue, green, red; swapping the first
                            // and third byte of each triple gives the RGB order the PHOTOMETRIC
                            // tag declares. Bytes 10, 20, 30 (B=10, G=20, R=30) become 30, 20, 10.
                            for (int x = 0; x < row.Length; x += 3)
                            {
                                byte blue = row[x];
                                row[x] = row[x + 2];
                                row[x + 2] = blue;
                            }

                            // Rows are written in order from 0, so each scanline is placed at the
                            // index of the bitmap row it came from.
                            tiff.WriteScanline(row, y);
                        }

                        // The lock is released only after all rows are copied, since Scan0 is
                        // valid only while the bits are locked.
                        bitmap.UnlockBits(data);
                        // Ends the current page and begins a new directory, so the next image in
                        // the loop becomes the next page of the same file.
                        tiff.WriteDirectory();
                    }
                }
            }
        }
    }
}
