/*
 * Creates and runs the application object, with its entry routine started in Maya standalone mode,
 * and supplies a new MainWindow through the CreateMainWindow override. The window's
 * LayoutPersistence flag and the fixed UniqueName are exposed to the base application class.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using LORVIVIO.Editor.Controls;
using LORVIVIO.Editor.Controls.TechArt;

namespace LORVIVIO.TechArt.LodShaderSwap
{
    class App : LORVIVIO.Editor.Controls.RsApplication
    {
        public override string UniqueName
        {
            get { return "LodShaderSwap"; }
        }

        protected override bool MakeLayoutPersistent
        {
            get { return true; }
        }

        #region Main Method

        /// <summary>
        /// WPF requires the entry thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            App application = new App();
            // Shuts down when the main window closes rather than when the last window closes.
            application.ShutdownMode = ShutdownMode.OnMainWindowClose;
            RsApplication.OnEntry(application, ApplicationMode.MayaStandalone);
        }
        #endregion // Main Method

        protected override Window CreateMainWindow()
        {
            return new MainWindow();
        }

        protected override async Task OnMainWindowShown(Window mainWindow)
        {
        }
    }
}
