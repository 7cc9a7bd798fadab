/*
 * Base class for view-models that raise PropertyChanged only when a value actually changes:
 * SetAndNotify compares values with the default equality comparer, assigns the new one, then
 * reports the property named by a member-access lambda.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace LORVIVIO.TechArt.LodShaderSwap
{
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// For example, setting a field from 3 to 3 raises nothing, while setting it from 3 to 4
        /// assigns and raises once.
        /// </summary>
        protected virtual void SetAndNotify<T>(ref T field, T value, Expression<Func<T>> property)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                this.OnPropertyChanged(property);
            }
        }

        protected virtual void OnPropertyChanged<T>(Expression<Func<T>> changedProperty)
        {
            // The event is null while nobody has subscribed, so raising is skipped.
            if (this.PropertyChanged != null)
            {
                // The lambda body must be a plain member access such as () => Name; any other
                // expression makes this cast throw.
                String memberName = ((MemberExpression)changedProperty.Body).Member.Name;
                this.PropertyChanged(this, new PropertyChangedEventArgs(memberName));
            }
        }
    }
}
