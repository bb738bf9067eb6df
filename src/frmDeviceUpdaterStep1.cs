using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;

using System.Runtime.InteropServices;

using System.Drawing.Text;

namespace DeviceUpdater
{
    public partial class frmDeviceUpdaterStep1 : Form
    {
        /// <summary>
        /// Holds the embedded font for labels on this form. Families[0] is read in Load, so loading
        /// the font must succeed first.
        /// </summary>
        PrivateFontCollection pfc = new PrivateFontCollection();
        Image PRODUCT_IMAGE = global::DeviceUpdater.Properties.Resources.banshee;

        [DllImport("gdi32.dll")]
        private static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv, [In] ref uint pcFonts);

        public frmDeviceUpdaterStep1(string productName)
        {
            // Culture is set before InitializeComponent, so localized resources load in the chosen
            // language.
            CLocalization.getInstance().retrieveRegistry("Banshee");
            Thread.CurrentThread.CurrentUICulture = CLocalization.getInstance().getCulture();

            this.InitializeComponent();

            // Init embedded resource font
            try
            {
                // GDI+ reads the font bytes for as long as pfc lives, so they are copied to
                // memory that the garbage collector neither moves nor frees, and kept. Any
                // failure is swallowed, which leaves pfc empty.
                byte[] fontData = global::DeviceUpdater.Properties.Resources.EUROSTI;
                IntPtr fontPtr = Marshal.AllocCoTaskMem(fontData.Length);
                Marshal.Copy(fontData, 0, fontPtr, fontData.Length);
                uint dummy = 0;
                pfc.AddMemoryFont(fontPtr, fontData.Length);
                // Also registers the font with GDI for this process, so text drawn through
                // GDI can use it.
                AddFontMemResourceEx(fontPtr, (uint)fontData.Length, IntPtr.Zero, ref dummy);
            }
            catch
            {
            }

            {
                Graphics grfx = Graphics.FromHwnd(this.Handle);
                // Only the DPI picks the window size, not the screen's.
                Size effectiveResolution = CustomShapedFormRegion.BitmapToRegion.GetNewSize((int)grfx.DpiX);

                // Dpi scaling effects embedded resource image too
                Bitmap startupImage = new Bitmap(BackgroundImage, effectiveResolution);
                this.FormBorderStyle = FormBorderStyle.None;

                this.Width = startupImage.Width;
                this.Height = startupImage.Height;

                // Pixels close to pure red, within 100, are cut from the window region; that makes
                // the custom window outline.
                this.Region = CustomShapedFormRegion.BitmapToRegion.getRegionFast(startupImage, Color.FromArgb(255, 0, 0), 100);

                panel1.BackgroundImage = PRODUCT_IMAGE;

                // The product name goes in front of the localized header text, which also becomes
                // the window title.
                labelHeader.Text = productName + labelHeader.Text;
                this.Text = labelHeader.Text;

                grfx.Dispose();
                startupImage.Dispose();
            }
        }

        System.Drawing.Point lastPoint;
        /// <summary>
        /// Builds a pen and Graphics but draws nothing with them, and frees them.
        /// </summary>
        private void frmStep1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Drawing.Brush mybrush = System.Drawing.Brushes.Lime;
            System.Drawing.Pen mypen = new System.Drawing.Pen(mybrush);
            mypen.Width = 3;

            System.Drawing.Graphics formGraphics;
            formGraphics = Graphics.FromHwnd(this.Handle);

            mypen.Dispose();
            formGraphics.Dispose();
        }
        private void frmStep1_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores the grab point in the sender's own coordinates. Every forwarding handler
            // passes its own event args, so drag deltas stay consistent only within one control.
            lastPoint = new System.Drawing.Point(e.X, e.Y);
        }

        private void frmStep1_MouseMove(object sender, MouseEventArgs e)
        {
            // The window has no border, so dragging with the left button is how it moves.
            if (e.Button == MouseButtons.Left)
            {
                this.Left += e.X - lastPoint.X;
                this.Top += e.Y - lastPoint.Y;
            }
        }

        private void labelHeader_MouseDown(object sender, MouseEventArgs e)
        {
            this.frmStep1_MouseDown(sender, e);
        }

        private void labelHeader_MouseMove(object sender, MouseEventArgs e)
        {
            this.frmStep1_MouseMove(sender, e);
        }

        private void label2_MouseDown(object sender, MouseEventArgs e)
        {
            this.frmStep1_MouseDown(sender, e);
        }

        private void label2_MouseMove(object sender, MouseEventArgs e)
        {
            this.frmStep1_MouseMove(sender, e);
        }

        private void panelStep1_MouseDown(object sender, MouseEventArgs e)
        {
            this.frmStep1_MouseDown(sender, e);
        }

        private void panelStep1_MouseMove(object sender, MouseEventArgs e)
        {
            this.frmStep1_MouseMove(sender, e);
        }

        private void panelStep2_MouseDown(object sender, MouseEventArgs e)
        {
            this.frmStep1_MouseDown(sender, e);
        }

        private void panelStep2_MouseMove(object sender, MouseEventArgs e)
        {
            this.frmStep1_MouseMove(sender, e);
        }

        private void labelInstruction3_MouseDown(object sender, MouseEventArgs e)
        {
            this.frmStep1_MouseDown(sender, e);
        }

        private void labelInstruction3_MouseMove(object sender, MouseEventArgs e)
        {
            this.frmStep1_MouseMove(sender, e);
        }

        private void labelInstruction4_MouseDown(object sender, MouseEventArgs e)
        {
            this.frmStep1_MouseDown(sender, e);
        }

        private void labelInstruction4_MouseMove(object sender, MouseEventArgs e)
        {
            this.frmStep1_MouseMove(sender, e);
        }

        private void labelInstruction5_MouseDown(object sender, MouseEventArgs e)
        {
            this.frmStep1_MouseDown(sender, e);
        }

        private void labelInstruction5_MouseMove(object sender, MouseEventArgs e)
        {
            this.frmStep1_MouseMove(sender, e);
        }

        private void label1_MouseDown(object sender, MouseEventArgs e)
        {
            this.frmStep1_MouseDown(sender, e);
        }

        private void label1_MouseMove(object sender, MouseEventArgs e)
        {
            this.frmStep1_MouseMove(sender, e);
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            // This form is hidden, not closed, so the application keeps running; the next step
            // opens at the same screen spot.
            Hide();

            frmDeviceUpdater frmUpdate = new frmDeviceUpdater();

            frmUpdate.Left = this.Left;
            frmUpdate.Top = this.Top;
            frmUpdate.Show();
        }

        private void frmDeviceUpdaterStep1_Load(object sender, EventArgs e)
        {
            // Throws if the embedded font failed to load, because Families is then empty.
            labelBansheeFirmwareUpdater.Font = new Font(pfc.Families[0], 16);
        }
    }
}
