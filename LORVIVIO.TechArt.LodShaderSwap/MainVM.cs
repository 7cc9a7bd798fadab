/*
 * Acts as the main window's view model. It owns the collection of material rows that
 * MainWindow.add_shader appends to, plus an integer LodType that raises PropertyChanged on every
 * set. The collection is created once, so additions reach bindings through ObservableCollection's
 * own events.
 */
using ManagedServices;
using LORVIVIO.Editor.Controls;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace LORVIVIO.TechArt.LodShaderSwap
{
    /// <summary>
    /// MainVM declares INotifyPropertyChanged, so WPF bindings listen to its PropertyChanged
    /// event.
    /// </summary>
    public class MainVM : System.ComponentModel.INotifyPropertyChanged
    {
        private int _LodType;

        public ObservableCollection<LodMaterialData> SelectedShaders { get; set; }

        public int LodType
        {
            get { return _LodType; }
            set
            {
                _LodType = value;
                // Raises the event even when the value is unchanged, and the name string must
                // match the property for bindings to react.
                OnPropertyChanged("LodType");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate first stops a handler removed between the null check and the
            // call from causing a null reference.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }

        public MainVM()
        {
            this.SelectedShaders = new ObservableCollection<LodMaterialData>();
            // No listener is attached yet during construction, so this raise reaches no one.
            LodType = 0;
        }
    }
}
