/*
 * Starts the WPF application by handing a new App to the inherited OnEntry, and supplies
 * MainWindow as its main window.
 */
using System;
using System.Windows;
using LORVIVIO.Editor.Controls;

namespace HeightMapMesher
{
    class App : RsApplication
    {
        /// <summary>
        /// WPF windows must run on a single-threaded apartment thread, so Main needs this
        /// attribute.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Closing the main window ends the process.
            OnEntry(new App { ShutdownMode = ShutdownMode.OnMainWindowClose }, ApplicationMode.Application);
        }

        protected override Window CreateMainWindow()
        {
            return new MainWindow();
        }
    }
}
