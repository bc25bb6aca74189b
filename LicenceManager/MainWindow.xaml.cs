using LicenceManager.UserControls;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace LicenceManager
{
    /// <summary>
    /// Logique d'interaction pour MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, INotifyPropertyChanged
    {
        private bool _isLoading;

        public MainWindow()
        {
            InitializeComponent();
            DataContext = this;
            foreach (ITabControl tab in new ITabControl[] { ListingTab, ActivationTab, DiagnosticTab, TransferTab })
            {
                tab.MainWindow = this;
            }
        }

        /// <summary>
        /// Shown as a busy indicator over the tabs. The tabs set it from worker threads too; the
        /// binding carries the change to the UI thread.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsLoading)));
            }
        }

        public void ReloadListingAndUpdateStatus()
        {
            ListingTab.Reload(forceAskUpdate: true);
        }

        private void Tabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source == Tabs)
                (Tabs.SelectedContent as ITabControl)?.Refresh();
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
