using System.Windows;

using LORVIVIO.Editor.Controls;

using ManagedServices;

namespace LORVIVIO.TechArt.MassCalculator
{
    class App : RsApplication
    {
        #region Properties
        /// <summary>
        /// Gets the unique name for the application.
        /// </summary>
        public override string UniqueName
        {
            get { return "Mass Calculator"; }
        }

        /// <summary>
        /// Gets a value indicating whether the layout should be made persistent.
        /// </summary>
        protected override bool MakeLayoutPersistent
        {
            get { return true; }
        }
        #endregion // Properties



        #region Static Methods
        /// <summary>
        /// Application entry point.
        /// </summary>
        [System.STAThread]
        public static void Main()
        {
            App app = new App();
            // The process ends when the main window closes, even if other windows are still open.
            app.ShutdownMode = ShutdownMode.OnMainWindowClose;
            // Styled mode is passed on startup; the base class then creates the window through
            // CreateMainWindow.
            OnEntry(app, ApplicationMode.Styled);
        }
        #endregion // Static Methods

        #region StartupShutdown Overrides
        /// <summary>
        /// Handles the creation of the main window for the application.
        /// </summary>
        /// <returns>The main window for the application.</returns>
        protected override System.Windows.Window CreateMainWindow()
        {
          // Each call builds a fresh window with its own view model and empty lists.
          return new MainWindow();
        }
        #endregion // StartupShutdown Overrides
    }
}
