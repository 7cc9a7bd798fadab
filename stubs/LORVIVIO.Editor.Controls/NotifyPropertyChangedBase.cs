// Stand-in for the studio editor framework's change-notification bases, which are not
// available here: SetProperty stores the value and raises PropertyChanged only when it differs.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LORVIVIO.Editor
{
    public class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            return true;
        }
    }
}

namespace LORVIVIO.Editor.Model
{
    public class ModelBase : NotifyPropertyChangedBase
    {
    }
}
