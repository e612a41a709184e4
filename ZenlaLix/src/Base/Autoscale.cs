using System;

namespace ZenlaLix.Base
{
    /// <summary>
    /// Widens a value range to whole steps of a round grid: the step is 1, 2 or 5 times a power of
    /// ten, at least the precision and at least a tenth of the span, so 0.3 to 47 becomes 0 to 50.
    /// </summary>
    public class Autoscale
    {
        private double m_dMin;
        private double m_dMax;

        public Autoscale(double dMin, double dMax, double dPrecision)
        {
            if (dMin > dMax)
            {
                double swap = dMin;
                dMin = dMax;
                dMax = swap;
            }
            double wanted = Math.Max((dMax - dMin) / 10.0, dPrecision);
            if (!(wanted > 0))
                wanted = 1.0;
            double power = Math.Pow(10.0, Math.Floor(Math.Log10(wanted)));
            double step = power;
            foreach (double factor in new double[] { 1.0, 2.0, 5.0, 10.0 })
            {
                step = factor * power;
                if (step >= wanted * (1 - 1e-9))
                    break;
            }
            m_dMin = Math.Floor(dMin / step + 1e-9) * step;
            m_dMax = Math.Ceiling(dMax / step - 1e-9) * step;
            if (m_dMax <= m_dMin)
                m_dMax = m_dMin + step;
        }

        public double Min
        {
            get { return m_dMin; }
        }

        public double Max
        {
            get { return m_dMax; }
        }
    }
}
