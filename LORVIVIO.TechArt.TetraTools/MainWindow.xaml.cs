/*
 * Turns each button and edit in the main window into a MaxScript call. Every handler builds a
 * command string and passes it to MaxCMD, which runs it on the TetraTools object. Material-row
 * handlers take the RexMaterial from the sender's DataContext and append its Id, so the script
 * identifies rows by their list position. The window creates its own MainVM as its DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Xml.Schema;
using System.Runtime;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls;
using LORVIVIO.Editor.Controls.TechArt;
using ManagedServices;
namespace LORVIVIO.TechArt.TetraTools
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>

    public partial class MainWindow : RsTechArtWindow
    {
        #region CONSTRUCTORS
        public MainWindow()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so the bindings declared in markup resolve
            // against this MainVM. The handlers below expect their sender's DataContext to be a
            // RexMaterial.
            this.DataContext = new MainVM();
        }
        #endregion CONSTRUCTORS
        /// <summary>
        /// Each command is sent with the prefix added, so MaxCMD("ExportSelected()") runs
        /// TetraTools.ExportSelected().
        /// </summary>
        private void MaxCMD(String cmd)
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("TetraTools." + cmd);
        }
        private void ExportSelected_Click(object sender, RoutedEventArgs e)
        {
            MaxCMD("ExportSelected()");
        }

        private void OpenHoudini_Click(object sender, RoutedEventArgs e)
        {
            MaxCMD("OpenHoudini()");
        }

        private void ImportHoudiniMesh_Click(object sender, RoutedEventArgs e)
        {
            MaxCMD("ImportHoudiniMesh()");
        }
        private void colTet_ImportMesh_Click(object sender, RoutedEventArgs e)
        {
            MaxCMD("setImportMesh()");
        }
        private void colTet_SourceMesh_Click(object sender, RoutedEventArgs e)
        {
            MaxCMD("setSourceMesh()");
        }

        private void colTet_ProcessHoudini_Click(object sender, RoutedEventArgs e)
        {
            MaxCMD("processHoudiniMesh()");
        }
        private void nodeEle_import_Click(object sender, RoutedEventArgs e)
        {
            MaxCMD("importNodeEle()");
        }

        private void nodeEle_export_Click(object sender, RoutedEventArgs e)
        {
            MaxCMD("exportNodeEle()");
        }
        #region REX_METHODS
        /// <summary>
        /// This handler is wired to a Rectangle mouse event, not to a button, so it casts to
        /// Rectangle instead of calling ToRex.
        /// </summary>
        private void RexMat_Colour_Click(object sender, MouseButtonEventArgs e)
        {
            RexMaterial rexMat = (sender as System.Windows.Shapes.Rectangle).DataContext as RexMaterial;

            // For the material with Id 2 this sends rexMat_cmd #colour 2, where #colour is a
            // MaxScript name literal.
            MaxCMD("rexMat_cmd #colour " + rexMat.Id);
        }

        private void RexMat_Set_Click(object sender, RoutedEventArgs e)
        {
            MaxCMD("rexMat_cmd #set " + ToRex(sender).Id);
        }

        private void RexMat_Sel_Click(object sender, RoutedEventArgs e)
        {
            MaxCMD("rexMat_cmd #sel " + ToRex(sender).Id);
        }

        private void RexMat_Show_Click(object sender, RoutedEventArgs e)
        {
            MaxCMD("rexMat_cmd #show " + ToRex(sender).Id);
        }
        private void RexMat_Hide_Click(object sender, RoutedEventArgs e)
        {
            MaxCMD("rexMat_cmd #hide " + ToRex(sender).Id);
        }
        private void RexMat_Iso_Click(object sender, RoutedEventArgs e)
        {
            MaxCMD("rexMat_cmd #iso " + ToRex(sender).Id);
        }
        private void rexMat_type_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RexMaterial rexMat = (sender as ComboBox).DataContext as RexMaterial;


            // The type index comes first and the row Id second, so type 3 on row 0 sends
            // rexMat_edit #type 3 0.
            MaxCMD("rexMat_edit #type " + rexMat.MaterialNameIdx + " " + rexMat.Id);
        }

        private void rexMat_Name_TextChanged(object sender, TextChangedEventArgs e)
        {
            RexMaterial rexMat = (sender as TextBox).DataContext as RexMaterial;

            // Backslashes are escaped before quotes so the name fits inside a MaxScript string
            // literal. Doing the quotes first would double the backslashes added for them. A null
            // name becomes an empty string, and a"b is sent as a\"b.
            String safeName = (rexMat.Name ?? String.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");

            // TextChanged fires on every edit, so the script receives one rename per keystroke.
            MaxCMD("rexMat_edit #name \"" + safeName + "\" " + rexMat.Id);
        }
        #endregion

        #region Tetra Methods
        private void TetraArray_reset_Click(object sender, RoutedEventArgs e)
        {
            MaxCMD("TetraArray_Reset()");
        }

        private void TetraArray_add_Click(object sender, RoutedEventArgs e)
        {
            MaxCMD("TetraArray_Add()");
        }

        private void TetraArray_showAll_Click(object sender, RoutedEventArgs e)
        {
            MaxCMD("TetraArray_ShowAll()");
        }
        #endregion
        private void RexMat_Add_Click(object sender, RoutedEventArgs e)
        {
            MaxCMD("AddRexMat()");
        }
    }
}
