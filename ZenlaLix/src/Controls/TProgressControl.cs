/*
 * Draws a horizontal progress bar with labelled tick marks. Value and the tick lists feed OnPaint,
 * and every change to them calls Invalidate so the bar repaints. The bar fills a box inset 15 px
 * at each side and starting 30 px from the top, which leaves a strip above it for the labels. With
 * exactly four ticks, the fill is split into green, black and blue segments at the second and
 * third tick values. With any other tick count, it is a single blue fill.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace ZenlaLix.Controls
{
    public class TProgressControl : UserControl
    {
        private float _value;

        /// <summary>
        /// Parallel to _listTickValues: the label at index i belongs to the tick at index i, so the
        /// two lists must always change together.
        /// </summary>
        private List<string> _listTickLabels;
        private List<float> _listTickValues;

        public TProgressControl()
        {
            // Every position is scaled by the current width, so the whole control must repaint on
            // resize.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.BackColor = Color.Transparent;
            ColorScheme thisSchema = ColorScheme.Instance;
            this.ForeColor = thisSchema.TextColor;
            this.Font = UIDefaults.DialogFont;
            _value = 0;
            _listTickLabels = new List<string>();
            _listTickValues = new List<float>();
        }

        public float Value
        {
            get{ return _value;}
            set
            {
                // Values outside 0 to 1 are ignored without error and the previous value stays,
                // which keeps the fill inside the box.
                if (value >= 0 && value <= 1)
                {
                    _value = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// val uses the same 0 to 1 scale as Value. The order of calls sets each tick's index, and
        /// OnPaint uses indices 1 and 2 as segment thresholds.
        /// </summary>
        public void AddTick(float val, string text)
        {
            _listTickValues.Add(val);
            _listTickLabels.Add(text);
            Invalidate();
        }
        public void ClearTicks()
        {
            _listTickValues.Clear();
            _listTickLabels.Clear();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            base.OnPaint(e);
            int iBorder = 15;
            // Example: a Width of 230 gives an iWidth of 200.
            int iWidth = this.Width - 2 * iBorder;
            // The box is drawn only when there is room for both borders and the 30 px label strip,
            // plus a little height.
            if (this.Width > 2 * iBorder && this.Height > 35)
            {
                Rectangle rKastenAussen = new Rectangle(iBorder, 30, iWidth, this.Height - 35);
                
                g.FillRectangle(Brushes.White, rKastenAussen);
                // Example with ticks 0, 0.25, 0.5 and 1, a Value of 0.75 and an iWidth of 200:
                // green spans x 15 to 65, black spans 65 to 115, and blue spans 115 to 165.
                if (_listTickValues.Count == 4)
                {
                    if (_value > _listTickValues[2])
                    {
                        Rectangle rFillGreen1 = new Rectangle(iBorder, 30, (int)(_listTickValues[1] * iWidth), this.Height - 35);
                        Rectangle rFillBlack = new Rectangle(iBorder + (int)(_listTickValues[1] * iWidth), 30, (int)((_listTickValues[2] - _listTickValues[1]) * iWidth), this.Height - 35);
                        Rectangle rFillBlue = new Rectangle(iBorder + (int)(_listTickValues[2] * iWidth), 30, (int)((_value - _listTickValues[2]) * iWidth), this.Height - 35);
                        g.FillRectangle(Brushes.Green ,rFillGreen1);
                        g.FillRectangle(Brushes.Black ,rFillBlack);
                        g.FillRectangle(Brushes.Blue ,rFillBlue);
                    }
                    else if (_value > _listTickValues[1])
                    {
                        Rectangle rFillGreen1 = new Rectangle(iBorder, 30, (int)(_listTickValues[1] * iWidth), this.Height - 35);
                        Rectangle rFillBlack = new Rectangle(iBorder + (int)(_listTickValues[1] * iWidth), 30, (int)((_value - _listTickValues[1]) * iWidth), this.Height - 35);
                        g.FillRectangle(Brushes.Green, rFillGreen1);
                        g.FillRectangle(Brushes.Black, rFillBlack);
                    }
                    else
                    {
                        Rectangle rFillGreen1 = new Rectangle(iBorder, 30, (int)(_value * iWidth), this.Height - 35);
                        g.FillRectangle(Brushes.Green, rFillGreen1);
                    }
                }
                else
                {
                    Rectangle rFillBlue = new Rectangle(iBorder, 30, (int)(_value * iWidth), this.Height - 35);
                    g.FillRectangle(Brushes.Blue, rFillBlue);
                }
                // The outline is drawn after the fills so it stays visible over them.
                g.DrawRectangle(Pens.Black, rKastenAussen);
            }
            StringFormat drawFormat = new StringFormat();
            drawFormat.Alignment = StringAlignment.Center;
            // Ticks are drawn even when the box was skipped. Each line runs from just above the
            // box to the bottom edge, with its label centred on it at y 5.
            for (int i = 0; i < _listTickValues.Count; i++)
            {
                int xPos = (int)(_listTickValues[i] * iWidth) + iBorder;
                g.DrawLine(Pens.Black, xPos, 25, xPos, this.Height);
                g.DrawString(_listTickLabels[i], this.Font, Brushes.Black, xPos, 5, drawFormat);
            }
            drawFormat.Dispose();
        }
    }
}
