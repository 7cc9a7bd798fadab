/*
 * Entry point for the globals tracker tool: it starts a single-window RsApplication that shuts
 * down when its main window closes, and builds MainWindow as that window.
 */
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls;
using System;
using System.Windows;
using System.Windows.Markup;
using LORVIVIO.Editor.Controls.TechArt;

namespace LORVIVIO.TechArt.Globals_Tracker
{
    class App : RsApplication
    {
        public override string UniqueName { get { return "WTF_Globals_Tracker"; } }
        protected override bool MakeLayoutPersistent { get { return true; } }
        public override string AuthorEmailAddress { get { return "*Default_Tech_Art@company.example"; } }

        /// <summary>
        /// WPF windows must be created on a single-threaded apartment thread, so Main needs this
        /// attribute.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            App.OnEntry(new App { ShutdownMode = ShutdownMode.OnMainWindowClose }, ApplicationMode.SingleWindow);
        }

        /// <summary>
        /// Gets the main application window.
        /// </summary>
        protected override Window CreateMainWindow()
        {
            return new MainWindow();
        }
    }
}
