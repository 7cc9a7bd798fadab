/*
 * Main window that binds to a MainVM and builds one material row per add_shader call. It forwards
 * the process button and window closing to MaxScript commands on lod_material_swapper.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LORVIVIO.Editor.Controls.TechArt;

namespace LORVIVIO.TechArt.LodShaderSwap
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RsTechArtWindow
    {
        public MainVM vm = new MainVM();

        public MainWindow()
        {
            InitializeComponent();
            // Set after InitializeComponent so the XAML bindings resolve against vm.
            this.DataContext = this.vm;
        }

        public void add_shader(string mName, int mID, int mIDX, string cShader, string lShader)
        {
            LodMaterialData data = new LodMaterialData();
            data.Shader = true;
            data.Normals = false;
            data.FileNames = true;

            data.MaterialName = mName;
            data.MatID = mID;
            data.MatIndex = mIDX;
            data.CurrentShader = cShader;
            data.LODShader = lShader;

            // Uses an ordinal, case-sensitive comparison. For example, "A" and "A" clear Shader,
            // so no swap is flagged, while "A" and "a" leave it true.
            if(data.CurrentShader == data.LODShader)
            {
                data.Shader = false;
            }

            vm.SelectedShaders.Add(data);
        }

        private void btn_process_Click(object sender, RoutedEventArgs e)
        {
            ManagedServices.MaxscriptSDK.ExecuteMaxscriptCommand("lod_material_swapper.processObjects()");
        }

        private void RsTechArtWindow_Closed(object sender, EventArgs e)
        {
            // Sends the script's dispose call when this window closes.
            ManagedServices.MaxscriptSDK.ExecuteMaxscriptCommand("lod_material_swapper.dispose()");
        }
    }
}
