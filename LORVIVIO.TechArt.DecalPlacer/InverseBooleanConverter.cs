/*
 * Turns a bool into a Visibility for one-way bindings: true hides the element and false shows it.
 */
namespace LORVIVIO.TechArt.DecalPlacer
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Globalization;

    [ValueConversion(typeof(bool), typeof(bool))]
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-bool value throws in this cast.
            if ((bool)value)
            {
                return Visibility.Collapsed;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Only one-way bindings can use this converter, because a two-way binding would throw
        /// here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
