/*
 * Borderless finish window for the updater. The constructor sets the UI culture before
 * InitializeComponent builds the localized controls, then loads an embedded font, scales the
 * background bitmap to the screen DPI, shapes the window from it and puts the product name in
 * front of the header text. Both buttons close the whole application, and pressing and moving on
 * the form or its labels drags the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CustomShapedFormRegion;
using System.Threading;
using System.Runtime.InteropServices;

namespace DeviceUpdater
{

    public class frmDeviceUpdaterFinish : Form
    {
        
        /// <summary>
        /// Press position in the coordinates of the control that was pressed; the drag offset is
        /// measured from it.
        /// </summary>
        Point lastPoint;
        private System.ComponentModel.IContainer components;
        private Button ButtonClose;
        private Label labelHeader;
        private Label labelInstruction1;
        private Label labelBansheeFirmwareUpdater;
        private Button Button1;

        [DllImport("gdi32.dll")]
        private static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv, [System.Runtime.InteropServices.In] ref uint pcFonts);

        private System.Drawing.Text.PrivateFontCollection pfc = new System.Drawing.Text.PrivateFontCollection();

        public frmDeviceUpdaterFinish(string productName)
        {
            // The culture must be set before InitializeComponent, since ApplyResources there picks
            // localized text and layout for the current UI culture.
            CLocalization.getInstance().retrieveRegistry("Banshee");
            Thread.CurrentThread.CurrentUICulture = CLocalization.getInstance().getCulture();

            InitializeComponent();

            try
            {
                // GDI+ reads the font bytes for as long as pfc lives, so they are copied to
                // memory that the garbage collector neither moves nor frees, and kept.
                byte[] fontBytes = Properties.Resources.EUROSTI;
                IntPtr fontData = Marshal.AllocCoTaskMem(fontBytes.Length);
                Marshal.Copy(fontBytes, 0, fontData, fontBytes.Length);
                uint dummy = 0;

                pfc.AddMemoryFont(fontData, fontBytes.Length);
                // The font is also registered with GDI for this process; the number of fonts added
                // is written to dummy.
                AddFontMemResourceEx(fontData, (uint)fontBytes.Length, IntPtr.Zero, ref dummy);
            }
            catch { }

            {
                // The DPI of this window's screen decides the scaled size of the background.
                Graphics g = Graphics.FromHwnd(Handle);

                Size newsize = BitmapToRegion.GetNewSize((int)(g.DpiX));
                // BackgroundImage is set in InitializeComponent, so this step must come after it.
                Bitmap bmpNewSize = new Bitmap(BackgroundImage, newsize);

                this.FormBorderStyle = FormBorderStyle.None;

                this.Width = bmpNewSize.Width;
                this.Height = bmpNewSize.Height;

                // Parts of the form outside the returned region are neither drawn nor hit-tested.
                this.Region = BitmapToRegion.getRegionFast(bmpNewSize, Color.FromArgb(255, 0, 0), 100);

                // The localized header text follows the product name, e.g. "Mouse" and " Firmware"
                // give "Mouse Firmware", which also becomes the window title.
                labelHeader.Text = productName + labelHeader.Text;
                this.Text = labelHeader.Text;

                g.Dispose();
                bmpNewSize.Dispose();
            }
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            // Ends the whole application, not only this form.
            Application.Exit();
        }
        
        private void frmFinish_Paint(object sender, PaintEventArgs e)
        {            
            Brush brush = Brushes.Lime;
            Pen pen = new Pen(brush);
            pen.Width = 3.0F;

            Graphics g = System.Drawing.Graphics.FromHwnd(this.Handle);  

            pen.Dispose();
            g.Dispose();
        }
        
        private void ButtonClose_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void frmFinish_MouseDown(object sender, MouseEventArgs e)
        {
            lastPoint = new Point(e.X, e.Y);
        }

        private void frmFinish_MouseMove(object sender, MouseEventArgs e)
        {
            // While the left button is held, the form moves by the cursor's distance from the
            // press point: a press at (10,10) and a move to (15,12) shift it 5 right and 2 down.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.Left += e.X - lastPoint.X;
                this.Top += e.Y - lastPoint.Y;
            }
        }

        private void labelHeader_MouseDown(object sender, MouseEventArgs e)
        {
            // Labels pass their own events through so a drag also works over them; press and move
            // come from the same label, so their offsets agree.
            frmFinish_MouseDown(sender, e);
        }

        private void labelHeader_MouseMove(object sender, MouseEventArgs e)
        {
            frmFinish_MouseMove(sender, e);
        }

        private void labelInstruction1_MouseDown(object sender, MouseEventArgs e)
        {
            frmFinish_MouseDown(sender, e);
        }

        private void labelInstruction1_MouseMove(object sender, MouseEventArgs e)
        {
            frmFinish_MouseMove(sender, e);
        }

        private void labelInstruction2_MouseDown(object sender, MouseEventArgs e)
        {
            frmFinish_MouseDown(sender, e);
        }

        private void labelInstruction2_MouseMove(object sender, MouseEventArgs e)
        {
            frmFinish_MouseMove(sender, e);
        }

        private void frmDeviceUpdaterFinish_Load(object sender, EventArgs e)
        {
            // The first family of pfc, filled in the constructor, is used at 16 points.
            labelBansheeFirmwareUpdater.Font = new Font(pfc.Families[0], 16.0f);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDeviceUpdaterFinish));
            this.Button1 = new System.Windows.Forms.Button();
            this.ButtonClose = new System.Windows.Forms.Button();
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelInstruction1 = new System.Windows.Forms.Label();
            this.labelBansheeFirmwareUpdater = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Button1
            // 
            this.Button1.BackColor = System.Drawing.Color.Black;
            this.Button1.BackgroundImage = global::DeviceUpdater.Properties.Resources.button;
            resources.ApplyResources(this.Button1, "Button1");
            this.Button1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Button1.FlatAppearance.BorderSize = 0;
            this.Button1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button1.ForeColor = System.Drawing.Color.White;
            this.Button1.Name = "Button1";
            this.Button1.UseVisualStyleBackColor = false;
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            // 
            // ButtonClose
            // 
            this.ButtonClose.BackgroundImage = global::DeviceUpdater.Properties.Resources.Close;
            resources.ApplyResources(this.ButtonClose, "ButtonClose");
            this.ButtonClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonClose.FlatAppearance.BorderSize = 0;
            this.ButtonClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ButtonClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // labelHeader
            // 
            this.labelHeader.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelHeader, "labelHeader");
            this.labelHeader.ForeColor = System.Drawing.Color.Lime;
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelHeader_MouseDown);
            this.labelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelHeader_MouseMove);
            // 
            // labelInstruction1
            // 
            this.labelInstruction1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelInstruction1, "labelInstruction1");
            this.labelInstruction1.ForeColor = System.Drawing.Color.Gainsboro;
            this.labelInstruction1.Name = "labelInstruction1";
            this.labelInstruction1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelInstruction1_MouseDown);
            this.labelInstruction1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelInstruction1_MouseMove);
            // 
            // labelBansheeFirmwareUpdater
            // 
            resources.ApplyResources(this.labelBansheeFirmwareUpdater, "labelBansheeFirmwareUpdater");
            this.labelBansheeFirmwareUpdater.BackColor = System.Drawing.Color.Transparent;
            this.labelBansheeFirmwareUpdater.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(162)))), ((int)(((byte)(237)))));
            this.labelBansheeFirmwareUpdater.Name = "labelBansheeFirmwareUpdater";
            // 
            // frmDeviceUpdaterFinish
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackgroundImage = global::DeviceUpdater.Properties.Resources.background;
            this.Controls.Add(this.labelBansheeFirmwareUpdater);
            this.Controls.Add(this.labelInstruction1);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.ButtonClose);
            this.Controls.Add(this.Button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDeviceUpdaterFinish";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TransparencyKey = System.Drawing.Color.DeepPink;
            this.Load += new System.EventHandler(this.frmDeviceUpdaterFinish_Load);
            this.Paint += frmFinish_Paint;
            this.MouseDown += frmFinish_MouseDown;
            this.MouseMove += frmFinish_MouseMove;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
