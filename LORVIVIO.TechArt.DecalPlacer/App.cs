/*
 * Starts the decal placer as a desktop application whose main window is MainWindow, and returns
 * true for MakeLayoutPersistent.
 */
namespace LORVIVIO.TechArt.DecalPlacer
{
    using System.Windows;
    using LORVIVIO.Editor.Controls;

    internal class App : RsApplication
    {
        protected override bool MakeLayoutPersistent
        {
            get
            {
                return true;
            }
        }

        [System.STAThread]
        public static void Main()
        {
            // Closing the main window ends the program, even if other windows are still open.
            OnEntry(new App { ShutdownMode = ShutdownMode.OnMainWindowClose }, ApplicationMode.Application);
        }

        protected override Window CreateMainWindow()
        {
            return new MainWindow();
        }

        public override string AuthorEmailAddress
        {
            get { return "*tech-art-support@studio.example"; }
        }
    }
}
