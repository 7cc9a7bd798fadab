/*
 * Code-behind for the tool's main window, where each button handler sends one fixed script command
 * string to MaxscriptSDK.ExecuteMaxscriptCommand. The handlers are grouped by character, prop,
 * vehicle, map and FBX tasks. They keep no state and ignore any result. Only the map import reads
 * a control, the cb_Int check box, to choose its argument. The constructor builds the window and
 * attaches a new viewModel.
 */
using System.Windows;
using ManagedServices;

namespace LORVIVIO.TechArt.cs_ResourcePrep
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : LORVIVIO.Editor.Controls.TechArt.RsTechArtWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            // Bindings declared in the window's markup resolve against this viewModel, so it is
            // set right after InitializeComponent has created the controls.
            this.DataContext = new viewModel();
        }

        #region Character UI Functions
        private void btn_PrepareAndExportCharacter(object sender, RoutedEventArgs e)
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("PrepAndExportCharacter()");
        }

        private void btn_PrepareCharacter(object sender, RoutedEventArgs e)
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("PrepareCharacter()");
        }

        private void btn_PrepareExpressions(object sender, RoutedEventArgs e)
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("PrepareExpressions()");
        }

        private void btn_NukeMaterials(object sender, RoutedEventArgs e)
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("rsta_NukeMaterials false");
        }

        private void btn_RestoreMaterials(object sender, RoutedEventArgs e)
        {
            // The argument is the script-side variable rageMaterialsArray, passed by name. What
            // gets restored depends on what that variable holds in the script session when the
            // button is clicked.
            MaxscriptSDK.ExecuteMaxscriptCommand("restoreMaterials rageMaterialsArray");
        }

        #endregion

        #region Prop UI Functions
        private void btn_PrepareAndExportProp(object sender, RoutedEventArgs e)
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("prepareAndExportProp()");
        }

        private void btn_PrepareProp(object sender, RoutedEventArgs e)
        {
            // Unlike the other prepare commands, which take no arguments, this one passes true.
            MaxscriptSDK.ExecuteMaxscriptCommand("PrepareProp true"); 
        }
        #endregion

        #region Vehicle UI Fuctions
        private void btn_PrepareAndExportVehicles(object sender, RoutedEventArgs e)
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("PrepAndExportVehicle()");
        }

        private void btn_PrepareVehicles(object sender, RoutedEventArgs e)
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("PrepareVehicle()");
        }
        #endregion

        #region Environment & Map UI Functions
        private void btn_ImportMapAssets(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so the comparison with true sends "ImportMapAssets
            // false" both when the box is unchecked and when it is indeterminate (null).
            if (cb_Int.IsChecked == true) { MaxscriptSDK.ExecuteMaxscriptCommand("ImportMapAssets true"); }
            else { MaxscriptSDK.ExecuteMaxscriptCommand("ImportMapAssets false"); }
        }

        private void isExternalMap(object sender, RoutedEventArgs e)
        {
        }

        private void btn_PrepareAndExportMap(object sender, RoutedEventArgs e)
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("EnvSetupPrepMapAndExport()");
        }

        private void btn_PrepareMap(object sender, RoutedEventArgs e)
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("CSMapExport()");
        }
        #endregion

        private void btn_ExportFBX(object sender, RoutedEventArgs e)
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("rsta_prepForFBXExport()");
        }
    }
}
