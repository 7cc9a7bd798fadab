/*
 * Finds the RexMaterial a clicked button is bound to, so the material handlers can read its Id.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Schema;
using System.Runtime;
using ManagedServices;
using LORVIVIO.Editor.Controls.TechArt;
namespace LORVIVIO.TechArt.TetraTools
{
    public partial class MainWindow : RsTechArtWindow
    {
        private RexMaterial ToRex(Object sender)
        {
            return (sender as Button).DataContext as RexMaterial;
        }
    }
}
