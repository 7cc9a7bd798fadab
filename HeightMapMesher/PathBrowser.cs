/*
 * Path is the control's only state: the inner text box edits it through a two-way binding whose
 * source is the control itself, and outside bindings on Path are two-way by default, so both typed
 * text and a dialog choice reach whatever Path is bound to. Browse is the one step the folder
 * subclass replaces.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace HeightMapMesher
{
    /// <summary>
    /// A text box holding a file path, with a button that picks the file from a dialog.
    /// </summary>
    public class FilePathBrowser : DockPanel
    {
        public static readonly DependencyProperty PathProperty = DependencyProperty.Register("Path", typeof(string), typeof(FilePathBrowser),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public FilePathBrowser()
        {
            Button browseButton = new Button { Content = "...", Padding = new Thickness(6, 0, 6, 0) };
            browseButton.Click += (sender, e) => Browse();
            // The button is added before the text box because a DockPanel stretches its last child
            // over the space left, which gives the text box the remaining width.
            SetDock(browseButton, Dock.Right);
            Children.Add(browseButton);

            TextBox pathBox = new TextBox();
            pathBox.SetBinding(TextBox.TextProperty, new Binding("Path") { Source = this, Mode = BindingMode.TwoWay });
            Children.Add(pathBox);
        }

        public string Path
        {
            get { return (string)GetValue(PathProperty); }
            set { SetValue(PathProperty, value); }
        }

        protected virtual void Browse()
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            // ShowDialog returns a nullable bool, so cancelling leaves Path unchanged.
            if (dialog.ShowDialog() == true)
            {
                Path = dialog.FileName;
            }
        }
    }

    /// <summary>
    /// The same control for a folder path, picked from a folder dialog.
    /// </summary>
    public class FolderBrowser : FilePathBrowser
    {
        protected override void Browse()
        {
            // Seeding SelectedPath opens the dialog at the current folder, and the using block
            // disposes the Windows Forms dialog.
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = Path })
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Path = dialog.SelectedPath;
                }
            }
        }
    }
}
