using System.Drawing;
using System.Windows.Forms;

namespace SmoothProgressBar
{
    /// <summary>
    /// A progress bar that fills its width in proportion to Value between Minimum and Maximum,
    /// in its ForeColor.
    /// </summary>
    public class SmoothProgressBar : Control
    {
        private int value;

        public int Minimum { get; set; }

        public int Maximum { get; set; } = 100;

        public int Value
        {
            get { return value; }
            set
            {
                this.value = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Maximum > Minimum)
            {
                using (SolidBrush brush = new SolidBrush(ForeColor))
                {
                    e.Graphics.FillRectangle(brush, 0, 0, Width * (value - Minimum) / (Maximum - Minimum), Height);
                }
            }
        }
    }
}
