/*
 * Starts the tool as an application whose main window is MainWindow, ends it when that window
 * closes, and asks the base class to keep the window layout between runs.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using LORVIVIO.Editor.Controls;
using LORVIVIO.Editor;
using System.Windows.Controls.Primitives;


namespace LORVIVIO.TechArt.FootPrints
{
    internal class App : RsApplication
    {
        [STAThread]
        public static void Main()
        {
            App app = new App();
            app.ShutdownMode = ShutdownMode.OnMainWindowClose;
            App.OnEntry(app);
        }

        /// <summary>
        /// Called by the base class to get the window it shows; each call builds a new one.
        /// </summary>
        protected override Window CreateMainWindow()
        {
            return new MainWindow();
        }

        public override string AuthorEmailAddress
        {
            get { return "tools-support@footprints.example"; }
        }

        protected override bool MakeLayoutPersistent
        {
            get { return true; }
        }
    }
}
