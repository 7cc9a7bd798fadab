/*
 * Holds one collision object's type, name, surface index and mass for display, and raises a change
 * notice whenever its mass is set.
 */
using System;
using System.Windows;

namespace LORVIVIO.TechArt.MassCalculator
{
  public class CollisionObject : VmBase
  {
    private double _Mass;

    public CollisionObject( string type, string name, int surfaceIdx, double mass )
    {
      this.Type = type;
      this.Name = name;
      this.SurfaceIdx = surfaceIdx;
      this.Mass = mass;

      // A surface index of -1 is stored as index 0 and flags the object with IsRexMaterial
      // instead.
      if (surfaceIdx == -1)
      {
        SurfaceIdx = 0;
        IsRexMaterial = true;
      }
    }

    public string Type { get; set; }
    public string Name { get; set; }
    public int SurfaceIdx { get; set; }
    public bool IsRexMaterial { get; set; }

    public double Mass
    {
      get
      {
        return _Mass;
      }

      set
      {
        // Stored rounded to three decimals, so 2.34567 becomes 2.346.
        _Mass = Math.Round(value, 3);
        OnPropertyChanged("Mass");
      }
    }
  }
}
