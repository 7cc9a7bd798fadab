// Stand-in for the studio editor framework's application base, which is not available here:
// it creates, shows and runs the main window, and keeps no layout.
using System.Threading.Tasks;
using System.Windows;

namespace LORVIVIO.Editor.Controls
{
    public enum ApplicationMode
    {
        Application,
        Standalone,
        SingleWindow,
        MayaStandalone,
        Styled
    }

    public abstract class RsApplication : Application
    {
        public virtual string UniqueName
        {
            get { return GetType().Assembly.GetName().Name; }
        }

        protected virtual bool MakeLayoutPersistent
        {
            get { return false; }
        }

        public virtual string AuthorEmailAddress
        {
            get { return null; }
        }

        protected abstract Window CreateMainWindow();

        protected virtual Task OnMainWindowShown(Window mainWindow)
        {
            return Task.FromResult(0);
        }

        public static void OnEntry(RsApplication app, ApplicationMode mode = ApplicationMode.Application)
        {
            Window window = app.CreateMainWindow();
            app.MainWindow = window;
            window.Show();
            app.OnMainWindowShown(window);
            app.Run();
        }
    }
}
