/*
 * Code-behind for the main window that binds a new ViewModel and forwards user actions to
 * MaxScript as command strings. It asks for masses on a button click, disposes the MaxScript side
 * when the window closes, and reports surface changes per list row.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using LORVIVIO.Editor.Controls.Helpers;
using LORVIVIO.Editor.Controls.TechArt;

using ManagedServices;



namespace LORVIVIO.TechArt.MassCalculator
{
  public partial class MainWindow : RsTechArtWindow
  {
    public ViewModel vm;

    public MainWindow()
    {
      InitializeComponent();

      vm = new ViewModel();
      this.DataContext = vm;
    }

    private void Button_Click( object sender, RoutedEventArgs e )
    {
      MaxscriptSDK.ExecuteMaxscriptCommand("MassCalculator.CmdMan #GetMass");
    }

    private void Main_Closed( object sender, EventArgs e )
    {
      MaxscriptSDK.ExecuteMaxscriptCommand("MassCalculator.Dispose()");
    }

    private void ComboBox_SelectionChanged( object sender, SelectionChangedEventArgs e )
    {
      // The combo box sits inside a list row, so the row's data context gives the CollisionObject
      // whose surface changed.
      ListBoxItem lbi = (sender as ComboBox).GetVisualAncestor<ListBoxItem>();

      CollisionObject item = lbi.DataContext as CollisionObject;

      // The name goes in quotes, so it is escaped first and the index is appended after a space.
      MaxscriptSDK.ExecuteMaxscriptCommand("MassCalculator.SurfaceChange \"" + EscapeMaxscriptString(item.Name) + "\" " + item.SurfaceIdx);
    }

    private static string EscapeMaxscriptString( string value )
    {
      if (value == null)
      {
        return value;
      }

      // Backslashes are doubled before quotes are escaped, so the backslash added for a quote is
      // not doubled again. For example, a"b\c becomes a\"b\\c.
      return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
    }

  }
}
