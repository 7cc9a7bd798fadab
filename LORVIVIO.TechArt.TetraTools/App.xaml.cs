/*
 * Runs the tool as a standalone application whose main window is a new MainWindow; Main builds the
 * App, sets when it shuts down and hands it to the base class entry routine.
 */
using System;
using System.Windows;
using LORVIVIO.Editor.Controls;

namespace LORVIVIO.TechArt.TetraTools
{
    class App : RsApplication
    {
        protected override bool MakeLayoutPersistent
        {
            get { return true; }
        }


        /// <summary>
        /// WPF needs the UI thread in a single-threaded apartment, so Main must carry this
        /// attribute.
        /// </summary>
        [System.STAThreadAttribute()]
        public static void Main()
        {
            App app = new App();
            // Set before OnEntry, so the process ends once the main window closes, even if other
            // windows are still open.
            app.ShutdownMode = ShutdownMode.OnMainWindowClose;
            OnEntry(app, ApplicationMode.Application);
        }

        #region Creation (RsApplication Override)
        protected override Window CreateMainWindow()
        {
            return new MainWindow();
        }
        #endregion // Creation (RsApplication Override)
        public override string AuthorEmailAddress
        {
            get { return "*Default_Tech_Art@studio.example"; }
        }
        
   
    }
}
