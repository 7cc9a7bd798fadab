/*
 * Code-behind that creates a MainVM as its DataContext and forwards UI events to it. Each change
 * to the search box refilters the list, and a double-click on a list item or the kill button runs
 * KillGlobal.
 */
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LORVIVIO.Editor.Controls.TechArt;
using ManagedServices;

namespace LORVIVIO.TechArt.Globals_Tracker
{
    public partial class MainWindow : RsTechArtWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContext = new MainVM();
        }

        private void FindTextBox_Changed(object sender, TextChangedEventArgs e)
        {
            TextBox findTextBox = sender as TextBox;
            (this.DataContext as MainVM).textChanged(findTextBox.Text);
        }

        private void ListItem_Clicked(object sender, MouseButtonEventArgs e)
        {
            // Only a double-click triggers the kill; single clicks do nothing here.
            if (e.ClickCount == 2)
            { 
                (this.DataContext as MainVM).KillGlobal();
            }
        }

        private void KillVariable_Click(object sender, RoutedEventArgs e)
        {
            (this.DataContext as MainVM).KillGlobal();
        }
    }
}
