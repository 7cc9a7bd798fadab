/*
 * Runs the tool window: it binds a new MainVM, loads footprint presets from an XML settings file,
 * offers them in a context menu and sends button clicks on as fixed MaxScript commands. Picking a
 * preset copies its values into the view model. Presets must be loaded once into an empty list
 * before the menu is used, because each menu item carries a preset id that the click handler uses
 * as a list index.
 */
using ManagedServices;
using LORVIVIO.Editor.Controls;
using LORVIVIO.Editor.Controls.TechArt;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml;

namespace LORVIVIO.TechArt.FootPrints
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RsTechArtWindow
    {
        /// <summary>
        /// Read only in the constructor and maxCmd; its initial value decides whether the test
        /// banner and the startup preset load happen, and while true maxCmd sends nothing.
        /// </summary>
        public bool isTestMode = false;
        /// <summary>
        /// Set to true before each command and read right after it; it is public, so code outside
        /// this class can clear it.
        /// </summary>
        public bool hasError = true;

        public MainWindow()
        {
            InitializeComponent();
            this.DataContext = new MainVM();

            if (isTestMode)
            {
                TESTMODE_BANNER.Visibility = Visibility.Visible;
                readXML(@"X:\gta5\tools_ng\wildwest\etc\config\general\FootprintsSettings.xml");
            }
        }

        /// <summary>
        /// Outside test mode, runs CMD and then, if hasError is still true, shows the command text
        /// in a dialog, so a dialog appears for every command unless something clears the flag
        /// while it runs.
        /// </summary>
        public void maxCmd(string CMD)
        {
            if (!isTestMode)
            {
                hasError = true;
                MaxscriptSDK.ExecuteMaxscriptCommand(CMD);

                // check for errors
                if (hasError)
                {
                    System.Windows.MessageBox.Show(CMD, "WPF To Maxscript Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }

        public void readXML(string xmlPath)
        {
            MainVM DataModel = this.DataContext as MainVM;

            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources such as DTDs are not fetched while loading.
            doc.XmlResolver = null;
            doc.Load(xmlPath);

            int PresetCount = 0;

            foreach (XmlElement PresetElement in doc.DocumentElement.SelectNodes("Presets/Preset"))
            {
                FootPrintPreset preset = new FootPrintPreset();

                preset.id = PresetCount;

                preset.Name = PresetElement.GetAttribute("name");

                foreach (XmlElement variable in PresetElement.SelectNodes("Setting"))
                {
                    string attributeName = variable.GetAttribute("name");
                    string value = variable.GetAttribute("value");
                    string min = variable.GetAttribute("min");
                    string max = variable.GetAttribute("max");

                    // GetAttribute returns an empty string for a missing attribute, so a missing
                    // attribute and an empty one are treated alike, and a Setting without a name
                    // is skipped.
                    if (attributeName != "")
                    {
                        if (value != "")
                        {
                            // The name must match a public property exactly, case included, and
                            // unknown names are ignored; the value is converted with invariant
                            // culture, so value 0.5 on BackFootOffset gives 0.5, while a value on
                            // a range property throws because a string cannot become a
                            // DoubleMinMax.
                            System.Reflection.PropertyInfo field = preset.GetType().GetProperty(attributeName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                            if (field != null)
                            {
                                field.SetValue(preset, Convert.ChangeType(value, field.PropertyType, CultureInfo.InvariantCulture), null);
                            }


                        }

                        // Both bounds are needed, and one alone is ignored; when a Setting has
                        // both a value and bounds, the bounds are applied last and win, and bounds
                        // on a non-range property such as Name make SetValue throw.
                        if (min != "" && max != "")
                        {
                            System.Reflection.PropertyInfo field = preset.GetType().GetProperty(attributeName);
                            if (field != null)
                            {
                                field.SetValue(preset, new DoubleMinMax(min, max));
                            }
                        }
                    }
                }

                DataModel.Presets.Add(preset);
                PresetCount += 1;
            }
        }

        RsMenuItem makeMenuItem(string Name, int ID)
        {

            RsMenuItem item = new RsMenuItem();
            item.Header = Name;
            item.Tag = ID;
            item.Click += mi_Click;

            return item;
        }

        void mi_Click(object sender, RoutedEventArgs e)
        {
            MainVM DataModel = this.DataContext as MainVM;
            FootPrintPreset preset = DataModel.Presets[(int)(sender as RsMenuItem).Tag];
            // Only these fields are copied; spline position, side offset and ground offset keep
            // their current values. Ranges are copied, so edits in the window leave the preset as
            // loaded, and a range the preset omits keeps its current value.
            Func<DoubleMinMax, DoubleMinMax, DoubleMinMax> copy = (range, current) => range == null ? current : new DoubleMinMax(range.Min, range.Max);
            DataModel.StrideLength = copy(preset.StrideLength, DataModel.StrideLength);
            DataModel.StrideWidth = copy(preset.StrideWidth, DataModel.StrideWidth);
            DataModel.PrintLength = copy(preset.PrintLength, DataModel.PrintLength);
            DataModel.PrintWidth = copy(preset.PrintWidth, DataModel.PrintWidth);
            DataModel.FeetCountIdx = preset.FeetCountIdx;
            DataModel.BackFootOffset = preset.BackFootOffset;
            DataModel.Random_PrintZ = copy(preset.Random_PrintZ, DataModel.Random_PrintZ);
            DataModel.PrintDivisions = copy(preset.PrintDivisions, DataModel.PrintDivisions);
            DataModel.PrintTaper = copy(preset.PrintTaper, DataModel.PrintTaper);
        }

        public void menu_presets()
        {
            //set object to show
            RsContextMenu Menu = new RsContextMenu();

            foreach (FootPrintPreset p in (this.DataContext as MainVM).Presets)
            {
                Menu.Items.Add(makeMenuItem(p.Name, p.id));
            }
            // A new menu is built on each click, listing presets in list order.
            Menu.IsOpen = true;
        }

        private void SetPathSpline_Click(object sender, RoutedEventArgs e)
        {
            maxCmd("FootPrints.SetSpline()");
        }

        private void ProjectToGround_Click(object sender, RoutedEventArgs e)
        {
            maxCmd("FootPrints.ProjectToGround()");
        }

        private void SetGroundMesh_Click(object sender, RoutedEventArgs e)
        {
            maxCmd("FootPrints.SetGround()");
        }

        private void MakeFootPrints_Click(object sender, RoutedEventArgs e)
        {
            maxCmd("FootPrints.MakeFootPrint()");
        }

        private void Settings_Click(object sender, RoutedEventArgs e)
        {

            menu_presets();
        }
    }
}
