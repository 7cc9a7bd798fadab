/*
 * Base class that raises property change notices so bound views refresh.
 */
using System.ComponentModel;

using ManagedServices;

namespace LORVIVIO.TechArt.MassCalculator
{
  public class VmBase : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    protected void OnPropertyChanged(string name)
    {
      // The handler is copied first so that a subscriber detaching after the null check cannot
      // cause a null call.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(name));
      }
    }
  }
}
