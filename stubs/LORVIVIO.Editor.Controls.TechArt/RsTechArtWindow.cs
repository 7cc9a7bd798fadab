// Stand-in for the studio editor framework's tech-art window, which is not available here:
// a plain WPF window.
using System.Windows;

namespace LORVIVIO.Editor.Controls.TechArt
{
    public class RsTechArtWindow : Window
    {
    }
}
