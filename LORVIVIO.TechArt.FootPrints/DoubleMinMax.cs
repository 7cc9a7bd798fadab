using LORVIVIO.Editor;
using System;
using System.Globalization;

namespace LORVIVIO.TechArt.FootPrints
{
    /// <summary>
    /// A min/max pair bound to the UI; both ends are rounded to two decimal places on set, and Min
    /// is never forced below Max.
    /// </summary>
    public class DoubleMinMax : NotifyPropertyChangedBase
    {
        public DoubleMinMax()
        {

        }

        public DoubleMinMax(double min, double max)
        {
            this.Min = min;
            this.Max = max;
        }

        /// <summary>
        /// Reads the settings file's invariant decimals and throws on empty or non-numeric text, so
        /// a bad preset value aborts the whole file read.
        /// </summary>
        public DoubleMinMax(string min, string max)
        {
            Min = Double.Parse(min, CultureInfo.InvariantCulture);
            Max = Double.Parse(max, CultureInfo.InvariantCulture);
        }

        double _Min;


        public double Min
        {
            get
            {
                return _Min;
            }
            set
            {
                // Rounding before SetProperty means 0.456 and 0.461 both store 0.46, so the second
                // set raises no change notification.
                value = Math.Round(value, 2);
                SetProperty(ref _Min, value);
            }
        }

        double _Max;

        public double Max
        {
            get { return _Max; }
            set
            {
                value = Math.Round(value, 2);
                SetProperty(ref _Max, value);

            }
        }
    }
}
