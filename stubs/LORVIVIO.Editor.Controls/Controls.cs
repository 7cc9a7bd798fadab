// Stand-in for the studio editor framework's controls, which are not available here: spinners
// are text boxes whose Value binds two-way, and the menus are the plain WPF ones.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LORVIVIO.Editor.Controls
{
    public class SpinnerValueChangedEventArgs<T> : EventArgs
    {
        public SpinnerValueChangedEventArgs(T newValue)
        {
            NewValue = newValue;
        }

        public T NewValue { get; private set; }
    }

    public abstract class RsSpinner<T> : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(T), typeof(RsSpinner<T>),
            new FrameworkPropertyMetadata(default(T), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        protected RsSpinner()
        {
            Text = Value.ToString();
        }

        public event EventHandler<SpinnerValueChangedEventArgs<T>> ValueChanged;

        public T Value
        {
            get { return (T)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            try
            {
                Value = (T)Convert.ChangeType(Text, typeof(T), CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
            }
            catch (OverflowException)
            {
            }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RsSpinner<T> spinner = (RsSpinner<T>)d;
            if (!spinner.IsKeyboardFocused)
            {
                spinner.Text = e.NewValue.ToString();
            }
            spinner.ValueChanged?.Invoke(spinner, new SpinnerValueChangedEventArgs<T>((T)e.NewValue));
        }
    }

    public class RsIntegerSpinner : RsSpinner<long>
    {
    }

    public class RsFloatSpinner : RsSpinner<double>
    {
    }

    public class RsMenuItem : MenuItem
    {
    }

    public class RsContextMenu : ContextMenu
    {
    }
}

namespace LORVIVIO.Editor.Controls.Helpers
{
    public static class VisualTreeExtensions
    {
        public static T GetVisualAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            DependencyObject parent = VisualTreeHelper.GetParent(element);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return (T)parent;
        }
    }
}
