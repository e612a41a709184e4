// Stand-in for the graph renderer, which is not part of these sources: it holds the curves, gives
// each position its default settings and draws each curve as plain lines in its own Y range.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenlaLix.Graph
{
    public class TGraph : UserControl
    {
        private class Prefered
        {
            public string Unit = string.Empty;
            public string Legend = string.Empty;
            public int Curve;
            public Color Color;
            public int Scale = -1;
            public double Min = double.NaN;
            public double Max = double.NaN;
        }

        private static readonly Color[] s_palette =
        {
            Color.Blue, Color.Red, Color.Green, Color.DarkOrange, Color.Purple, Color.Brown, Color.Teal, Color.Black
        };

        public TGraph()
        {
            Items = new TGraphItems(this);
            BackColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>The curves, drawn in this order.</summary>
        public TGraphItems Items { get; }

        /// <summary>What a curve added at the 1-based <paramref name="position"/> takes: no fixed range.</summary>
        private Prefered Get(int position)
        {
            Prefered prefered = new Prefered { Curve = position - 1 };
            prefered.Color = s_palette[Math.Abs(position - 1) % s_palette.Length];
            return prefered;
        }

        public string GetPreferedUnit(int position) { return Get(position).Unit; }

        public string GetPreferedLegend(int position) { return Get(position).Legend; }

        public int GetPreferedCurve(int position) { return Get(position).Curve; }

        public Color GetPreferedColor(int position) { return Get(position).Color; }

        public int GetPreferedScale(int position) { return Get(position).Scale; }

        public double GetPreferedMin(int position) { return Get(position).Min; }

        public double GetPreferedMax(int position) { return Get(position).Max; }

        private static double ToDouble(object value)
        {
            return value is DateTime ? ((DateTime)value).ToOADate() : Convert.ToDouble(value);
        }

        /// <summary>Each curve as lines: X over the range of all curves, Y over the curve's Min to Max.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle area = new Rectangle(10, 10, Width - 20, Height - 20);
            if (area.Width <= 0 || area.Height <= 0)
                return;
            double xMin = double.MaxValue, xMax = double.MinValue;
            foreach (TGraphItem item in Items)
                for (int i = 0; item.Graph != null && i + 1 < item.Graph.Count; i += 2)
                {
                    double x = ToDouble(item.Graph[i]);
                    xMin = Math.Min(xMin, x);
                    xMax = Math.Max(xMax, x);
                }
            e.Graphics.DrawRectangle(Pens.Gray, area);
            if (!(xMax > xMin))
                return;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (TGraphItem item in Items)
            {
                if (item.Graph == null || !(item.Max > item.Min))
                    continue;
                List<PointF> points = new List<PointF>();
                for (int i = 0; i + 1 < item.Graph.Count; i += 2)
                {
                    double x = ToDouble(item.Graph[i]), y = ToDouble(item.Graph[i + 1]);
                    points.Add(new PointF(
                        (float)(area.Left + (x - xMin) / (xMax - xMin) * area.Width),
                        (float)(area.Bottom - (y - item.Min) / (item.Max - item.Min) * area.Height)));
                }
                if (points.Count < 2)
                    continue;
                using (Pen pen = new Pen(item.Color, Math.Max(1, item.Thickness)) { DashStyle = item.DashStyle })
                    e.Graphics.DrawLines(pen, points.ToArray());
            }
        }
    }
}
