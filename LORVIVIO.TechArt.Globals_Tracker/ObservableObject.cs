using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.ComponentModel;

namespace LORVIVIO.TechArt.Globals_Tracker
{
    /// <summary>
    /// Implements the System.ComponentModel.INotifyPropertyChanged interface and exposes a SetAndNotify method for
    /// derived classes to use, to make it quicker and easier to create View-Model's that layout automatically.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        private PropertyChangedEventHandler _propertyChangedListeners;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Lock-free subscribe: Delegate.Combine builds a new delegate, and CompareExchange
            // stores it only if no other thread replaced the list since it was read. Otherwise the
            // loop retries with the newer list, so no subscriber is lost.
            add
            {
                PropertyChangedEventHandler listeners = this._propertyChangedListeners;
                PropertyChangedEventHandler previousListeners;
                do
                {
                    previousListeners = listeners;
                    PropertyChangedEventHandler newListeners = (PropertyChangedEventHandler)Delegate.Combine(previousListeners, value);
                    listeners = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChangedListeners, newListeners, previousListeners);
                }
                while (listeners != previousListeners);
            }
            // Same retry loop as add. Removing a handler that was never added leaves the list
            // unchanged.
            remove
            {
                PropertyChangedEventHandler listeners = this._propertyChangedListeners;
                PropertyChangedEventHandler previousListeners;
                do
                {
                    previousListeners = listeners;
                    PropertyChangedEventHandler newListeners = (PropertyChangedEventHandler)Delegate.Remove(previousListeners, value);
                    listeners = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChangedListeners, newListeners, previousListeners);
                }
                while (listeners != previousListeners);
            }
        }

        /// <summary>
        /// Sets the specified field value and raises the System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        /// event if the new value is different to the current.
        /// </summary>
        /// <param name="field">The current field.</param>
        /// <param name="value">The new field value.</param>
        /// <param name="property">A lambda expression representing the property that has a new value.</param>
        protected virtual void SetAndNotify<T>(ref T field, T value, Expression<Func<T>> property)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                OnPropertyChanged(property);
            }
        }

        /// <summary>
        /// Raises the PropertyChanged event with the provided arguments.
        /// </summary>
        /// <param name="changedProperty">A lambda expression representing the property that has changed.</param>
        protected virtual void OnPropertyChanged<T>(Expression<Func<T>> changedProperty)
        {
            // The field is null while nobody is subscribed, so there is nothing to raise.
            if (this._propertyChangedListeners != null)
            {
                // The lambda body must be a plain member access. For example, () =>
                // this.SelectedIdx yields "SelectedIdx". Any other expression makes this cast
                // throw InvalidCastException.
                MemberExpression expression = (MemberExpression)changedProperty.Body;
                string propertyName = expression.Member.Name;


                this._propertyChangedListeners(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
