/*
 * Starts the tool as a standalone desktop application: Main builds the App, sets its shutdown mode
 * and passes it to RsApplication.OnEntry, while CreateMainWindow supplies the MainWindow.
 */
using System;
using LORVIVIO.Editor.Controls;
using System.Windows;

namespace LORVIVIO.TechArt.cs_ResourcePrep
{
    class App : RsApplication
    {
        public override string UniqueName
        {
            get { return "cs_ResourcePrep"; }
        }

        protected override bool MakeLayoutPersistent
        {
            get { return true; }
        }

        public override string AuthorEmailAddress
        {
            get { return "*Default_Tech_Art@studio.example"; }
        }

        [STAThread()]
        public static void Main()
        {
            App application = new App();
            // With OnMainWindowClose, closing the main window ends the application even if other
            // windows are still open.
            application.ShutdownMode = ShutdownMode.OnMainWindowClose;
            RsApplication.OnEntry(application, ApplicationMode.Standalone);
        }

        protected override Window CreateMainWindow()
        {
            return new MainWindow();
        }
    }
}
