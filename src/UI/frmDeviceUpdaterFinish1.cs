/*
 * Shows the borderless, bitmap-shaped success window. The constructor sets the UI culture and
 * loads the embedded font before building the window shape from the background image. Pressing and
 * dragging on the form or either label moves the window, and both buttons end the application.
 */
using System;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using DeviceUpdater.Properties;
using CustomShapedFormRegion;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DeviceUpdater.UI
{
    public partial class frmDeviceUpdaterFinish1 : Form
    {

        [DllImport("gdi32.dll")]
        static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv, [System.Runtime.InteropServices.In] ref uint pcFonts);
        /// <summary>
        /// Holds the embedded font registered in the constructor, which the Load handler reads for
        /// the title label.
        /// </summary>
        PrivateFontCollection pfc = new PrivateFontCollection();

    


        public frmDeviceUpdaterFinish1()
        {
            CLocalization.getInstance().retrieveRegistry("Banshee");
            // The culture is set before InitializeComponent so that ApplyResources reads the
            // localized label and window text.
            System.Threading.Thread.CurrentThread.CurrentUICulture =
                CLocalization.getInstance().getCulture();

            InitializeComponent();
            try
            {
                // GDI+ reads the font bytes for as long as pfc lives, so they are copied to
                // memory that the garbage collector neither moves nor frees, and kept.
                byte[] fontBytes = Properties.Resources.EUROSTI;
                IntPtr fontData = Marshal.AllocCoTaskMem(fontBytes.Length);
                Marshal.Copy(fontBytes, 0, fontData, fontBytes.Length);
                uint dummy = new uint();
                pfc.AddMemoryFont(fontData, fontBytes.Length);
                AddFontMemResourceEx(fontData,(uint)fontBytes.Length,IntPtr.Zero,ref dummy);
            }
            catch { }

            Graphics g = Graphics.FromHwnd(Handle);
            // The screen DPI chooses the size that the background bitmap is scaled to.
            Size newSize = BitmapToRegion.GetNewSize((int)g.DpiX);
            Bitmap tmp = new Bitmap(BackgroundImage, newSize);

            this.FormBorderStyle = FormBorderStyle.None;
            // The window is sized to the scaled bitmap, so the region built from that bitmap lines
            // up with the window pixels.
            Width = tmp.Width;
            Height = tmp.Height;
            // The Region clips the window to the region built from the bitmap, with pure red
            // passed as the colour argument.
            this.Region = BitmapToRegion.getRegionFast(tmp, Color.FromArgb(255, 0, 0), 100);

            g.Dispose();
            tmp.Dispose();

        }
        private void ButtonClose_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
        #region Form movemement
        /// <summary>
        /// The press point, relative to the control that got the mouse-down event.
        /// </summary>
        private Point lastPoint;
        private void frmDeviceUpdaterFinish1_MouseDown(object sender, MouseEventArgs e)
        {
            lastPoint = new Point(e.X, e.Y);
        }

        private void frmDeviceUpdaterFinish1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // With a press at (10,5) and a move to (14,3), Left grows by 4 and Top shrinks by
                // 2. The cursor then sits at the press point again, so the next delta starts from
                // there.
                this.Left += e.X - lastPoint.X;
                this.Top += e.Y - lastPoint.Y;
            }
        }
        #endregion

        #region Make the header panel movable
        private void labelBansheeFirmwareUpdater_MouseMove(object sender, MouseEventArgs e)
        {
            // Label coordinates stay fixed relative to the form, so reusing the form handlers
            // gives the same drag.
            frmDeviceUpdaterFinish1_MouseMove(sender, e);
        }

        private void labelBansheeFirmwareUpdater_MouseDown(object sender, MouseEventArgs e)
        {
            frmDeviceUpdaterFinish1_MouseDown(sender, e);
        }

        private void labelInstruction1_MouseDown(object sender, MouseEventArgs e)
        {
            frmDeviceUpdaterFinish1_MouseDown(sender, e);
        }

        private void labelInstruction1_MouseMove(object sender, MouseEventArgs e)
        {
            frmDeviceUpdaterFinish1_MouseMove(sender, e);
        }
        #endregion

        private void frmDeviceUpdaterFinish1_Load(object sender, EventArgs e)
        {
            // Uses the family added in the constructor.
            labelBansheeFirmwareUpdater.Font = new Font(pfc.Families[0], 16);
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
    }
}
