/*
 * View model holding the surface type names and the list of collision objects, plus a running
 * total mass. Each add or mass change recomputes the total. Changing the selected index sends a
 * selection command to MaxScript before the view is notified.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

using ManagedServices;

namespace LORVIVIO.TechArt.MassCalculator
{
  public class ViewModel : VmBase
  {
    private double _TotalMass;
    private int _SelectedIdx;

    public ObservableCollection<string> SurfaceTypes { get; set; }
    public ObservableCollection<CollisionObject> CollObjects { get; set; }

    public double TotalMass
    {
      // The stored total is kept unrounded, and only the value read is rounded to two decimals.
      get { return Math.Round(_TotalMass, 2); }
      set
      {
        _TotalMass = value;
        OnPropertyChanged("TotalMass");
      }
    }

    public int SelectedIdx
    {
      get
      {
        return _SelectedIdx;
      }

      set
      {
        _SelectedIdx = value;
        // MaxScript is told before the property change is raised, so it runs on every set,
        // including when the value is the same.
        MaxscriptSDK.ExecuteMaxscriptCommand("MassCalculator.CmdMan #SelectionChanged");
        OnPropertyChanged("SelectedIdx");
      }
    }

    public ViewModel()
    {
      this.SurfaceTypes = new ObservableCollection<string>();
      this.CollObjects = new ObservableCollection<CollisionObject>();
    }

    public void getTotalMass()
    {
      TotalMass = CollObjects.Sum(item => item.Mass);
    }

    public void change_mass( string name, int surfaceIdx, double mass )
    {
      // SingleOrDefault throws if two objects share a name. An unknown name leaves the list and
      // total untouched.
      CollisionObject item = CollObjects.SingleOrDefault( x => x.Name == name );
      if (item != null)
      {
        item.Mass = mass;
        item.SurfaceIdx = surfaceIdx;
        getTotalMass();
      }
    }

    public void add_colObj( string type, string name, int surfaceIdx, double mass )
    {
      this.CollObjects.Add(new CollisionObject(type, name, surfaceIdx, mass));
      getTotalMass();
    }

    /// <summary>
    /// Fills sample rows whose total is 2938 + 2871 + 2871 = 8680. Test03's -1 index flags it as
    /// IsRexMaterial.
    /// </summary>
    public void getdata()
    {
      add_colObj("Bx", "Test01", 1, 2938f);
      add_colObj("Me", "Test02", 0, 2871f);
      add_colObj("Cy", "Test03", -1, 2871f);
      SurfaceTypes.Add("DEFAULT");
      SurfaceTypes.Add("PLASTIC");
    }
  }
}
