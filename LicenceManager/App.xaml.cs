/*
 * Starts the WPF application, then opens a new main window once the base startup has run.
 */
using System.Windows;

namespace LicenceManager
{
    /// <summary>
    /// Logique d'interaction pour App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new MainWindow().Show();
        }
    }
}
