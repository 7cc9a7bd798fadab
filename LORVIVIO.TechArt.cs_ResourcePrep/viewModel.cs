/*
 * Holds the main window's selected tab index, passing every change to the base class's SetProperty
 * under its property name, and starts at index 0.
 */
using System.ComponentModel;

namespace LORVIVIO.TechArt.cs_ResourcePrep
{
    public class viewModel : LORVIVIO.Editor.NotifyPropertyChangedBase
    {
        private int selectedTabIndex;
        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            set { base.SetProperty(ref selectedTabIndex, value, "SelectedTabIndex"); }
        }

        public viewModel()
        {
            SelectedTabIndex = 0;
        }
    }
}
