using System.Drawing;
using System.Windows.Forms;

namespace Project1
{
    internal partial class Form1
    {
        public Form1()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Label3 = new Label();
            chkenablefeeder = new CheckBox();
            chkenableduplex = new CheckBox();
            Label39 = new Label();
            cbotifcompression = new ComboBox();
            ColorDialog1 = new ColorDialog();
            OpenFileDialog1 = new OpenFileDialog();
            Button1 = new Button();
            Label40 = new Label();
            txtconfid = new TextBox();
            Button3 = new Button();
            SaveFileDialog1 = new SaveFileDialog();
            chkautosaveallpage = new CheckBox();
            Label41 = new Label();
            ListBox1 = new ListBox();
            Label42 = new Label();
            GroupBox1 = new GroupBox();
            txtbufferresizescale = new TextBox();
            Label48 = new Label();
            Label47 = new Label();
            Label46 = new Label();
            txtbufferresizemaxwidth = new TextBox();
            Label45 = new Label();
            chkbufferresize = new CheckBox();
            chkpanning = new CheckBox();
            Button2 = new Button();
            GroupBox1.SuspendLayout();
            SuspendLayout();

            Label3.AutoSize = true;
            Label3.Location = new Point(12, 12);
            Label3.Text = "Scanner:";

            chkenablefeeder.AutoSize = true;
            chkenablefeeder.Location = new Point(24, 32);
            chkenablefeeder.Text = "Enable feeder";

            chkenableduplex.AutoSize = true;
            chkenableduplex.Enabled = false;
            chkenableduplex.Location = new Point(170, 32);
            chkenableduplex.Text = "Enable duplex";

            Label39.AutoSize = true;
            Label39.Location = new Point(12, 66);
            Label39.Text = "TIFF compression:";

            cbotifcompression.DropDownStyle = ComboBoxStyle.DropDownList;
            cbotifcompression.Items.AddRange(new object[] { "None", "LZW", "PackBits", "Deflate" });
            cbotifcompression.Location = new Point(140, 62);
            cbotifcompression.Size = new Size(120, 21);
            cbotifcompression.SelectedIndex = 1;

            Label40.AutoSize = true;
            Label40.Location = new Point(12, 98);
            Label40.Text = "Configuration ID:";

            txtconfid.Location = new Point(140, 94);
            txtconfid.Size = new Size(120, 20);

            Label41.AutoSize = true;
            Label41.Location = new Point(12, 130);
            Label41.Text = "Saving:";

            chkautosaveallpage.AutoSize = true;
            chkautosaveallpage.Location = new Point(24, 150);
            chkautosaveallpage.Text = "Auto save all pages";

            Label42.AutoSize = true;
            Label42.Location = new Point(12, 184);
            Label42.Text = "Pages:";

            ListBox1.Location = new Point(12, 204);
            ListBox1.Size = new Size(300, 121);

            OpenFileDialog1.Multiselect = true;
            OpenFileDialog1.Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.tif;*.tiff";
            Button1.Location = new Point(324, 204);
            Button1.Size = new Size(84, 24);
            Button1.Text = "Open...";

            SaveFileDialog1.Filter = "TIFF files|*.tif;*.tiff";
            Button3.Location = new Point(324, 236);
            Button3.Size = new Size(84, 24);
            Button3.Text = "Save...";

            Button2.Location = new Point(324, 268);
            Button2.Size = new Size(84, 24);
            Button2.Text = "Colour...";

            GroupBox1.Controls.Add(chkbufferresize);
            GroupBox1.Controls.Add(Label45);
            GroupBox1.Controls.Add(txtbufferresizescale);
            GroupBox1.Controls.Add(Label46);
            GroupBox1.Controls.Add(Label47);
            GroupBox1.Controls.Add(txtbufferresizemaxwidth);
            GroupBox1.Controls.Add(Label48);
            GroupBox1.Location = new Point(12, 336);
            GroupBox1.Size = new Size(300, 80);
            GroupBox1.Text = "Buffer";

            chkbufferresize.AutoSize = true;
            chkbufferresize.Location = new Point(12, 20);
            chkbufferresize.Text = "Buffer resize";

            Label45.AutoSize = true;
            Label45.Location = new Point(12, 50);
            Label45.Text = "Scale:";

            txtbufferresizescale.Location = new Point(58, 46);
            txtbufferresizescale.Size = new Size(40, 20);

            Label46.AutoSize = true;
            Label46.Location = new Point(100, 50);
            Label46.Text = "%";

            Label47.AutoSize = true;
            Label47.Location = new Point(136, 50);
            Label47.Text = "Max width:";

            txtbufferresizemaxwidth.Location = new Point(210, 46);
            txtbufferresizemaxwidth.Size = new Size(40, 20);

            Label48.AutoSize = true;
            Label48.Location = new Point(252, 50);
            Label48.Text = "px";

            chkpanning.AutoSize = true;
            chkpanning.Location = new Point(324, 356);
            chkpanning.Text = "Panning";

            ClientSize = new Size(420, 428);
            Controls.AddRange(new Control[] { Label3, chkenablefeeder, chkenableduplex, Label39, cbotifcompression, Label40, txtconfid, Label41, chkautosaveallpage, Label42, ListBox1, Button1, Button3, Button2, GroupBox1, chkpanning });
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Text = "Scan settings";
            GroupBox1.ResumeLayout(false);
            GroupBox1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
