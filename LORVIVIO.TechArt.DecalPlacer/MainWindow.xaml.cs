/*
 * Runs a window whose button and close handlers each send one fixed command string to
 * MaxscriptSDK.ExecuteMaxscriptCommand, calling functions on LORVIVIO_Struct. The window itself
 * keeps no data. The constructor builds the view model, makes it the binding source and caps the
 * window height.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Markup;
using ManagedServices;
using LORVIVIO.Editor.Controls.TechArt;
using LORVIVIO.TechArt.DecalPlacer;
using WinForm = System.Windows.Forms;

namespace LORVIVIO.TechArt.DecalPlacer
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RsTechArtWindow
    {
        private MainVM m_MainVM;

        public MainWindow()
        {
            this.InitializeComponent();

            // The view model receives this window and, as DataContext, is what the XAML bindings
            // resolve against.
            m_MainVM = new MainVM(this);
            this.DataContext = m_MainVM;
            // Bounds covers the full screen, taskbar included, of the monitor found from this
            // window's handle.
            this.MaxHeight = WinForm.Screen.FromHandle(new System.Windows.Interop.WindowInteropHelper(this).Handle).Bounds.Height;
        }

        #region UI CallBack Functions

        private void WindowClosed(object sender, EventArgs e)
        {
            // Closing the window sends the dispose command to the script side.
            MaxscriptSDK.ExecuteMaxscriptCommand("LORVIVIO_Struct.dispose()");
        }

        private void SetTargetSurfaceObjClick(object sender, RoutedEventArgs e)
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("LORVIVIO_Struct.SetTargetSurface()");
        }

        private void PlaceDecalClick(object sender, RoutedEventArgs e)
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("LORVIVIO_Struct.StartPlaceTool()");

        }

        private void SaveXMLClick(object sender, RoutedEventArgs e)
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("LORVIVIO_Struct.ExportXML()");
        }

        private void CreateLine(object sender, RoutedEventArgs e)
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("LORVIVIO_Struct.CreateLineButtonClicked()");
        }
        #endregion
    }
}
