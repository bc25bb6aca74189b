/*
 * Lets the user type a product key and activate it. The key text is bound to ProductKey, and
 * IsProductKeyValid checks its shape. The click handler runs the provider's activation on a
 * BackgroundWorker. The worker only records the outcome in the message properties. The completion
 * handler then calls Refresh so bindings re-read them, and clears the main window's loading flag
 * set at the start. Editing the key hides any earlier success or error message.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Timers;

namespace LicenceManager.UserControls
{
    /// <summary>
    /// Logique d'interaction pour AutomaticLicenceActivationTab.xaml
    /// </summary>
    public partial class AutomaticLicenceActivationTab : INotifyPropertyChanged, ITabControl
    {
        private string _productKey = string.Empty;
        public AutomaticLicenceActivationTab()
        {
            InitializeComponent();
            // Binding to itself lets the XAML read ProductKey and the message flags directly.
            DataContext = this;

        }

        public MainWindow MainWindow { get; set; }

        public string ProductKey
        {
            get => _productKey;
            set
            {
                _productKey = value;
                // Any edit hides the previous activation outcome, and Refresh re-evaluates
                // IsProductKeyValid for the new text.
                ShowSuccessfullMessage = false;
                ShowErrorMessage = false;
                Refresh();
            }
        }

        /// <summary>
        /// Requires five alphanumeric groups of 8, 4, 4, 4 and 12 characters joined by hyphens,
        /// e.g. ABCD1234-AB12-CD34-EF56-1234567890AB; the initial empty key fails.
        /// </summary>
        public bool IsProductKeyValid => Regex.Match(ProductKey, "^[a-zA-Z0-9]{8}-[a-zA-Z0-9]{4}-[a-zA-Z0-9]{4}-[a-zA-Z0-9]{4}-[a-zA-Z0-9]{12}$").Success;

        public string LicenceActivationErrorMessage { get; private set; }

        public bool ShowSuccessfullMessage { get; private set; }

        public bool ShowErrorMessage { get; private set; }

        private void ActivateProductKey_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var provider = new Providers.HaspAPI.HaspProviderV2();
            if (MainWindow != null)
                MainWindow.IsLoading = true;
            var bw = new BackgroundWorker();
            bw.DoWork += (x, y) =>
            {
                // Runs off the UI thread; the flags set here reach the view only through Refresh
                // in the completion handler.
                if (!provider.ActivateKey(ProductKey, out string errorMessage))
                {
                    ShowErrorMessage = true;
                    ShowSuccessfullMessage = false;
                    LicenceActivationErrorMessage = Providers.Localization.LocalizationProvider.Get("AutomaticLicenceActivationFailed") + Environment.NewLine + errorMessage;
                }
                else
                {
                    ShowErrorMessage = false;
                    ShowSuccessfullMessage = true;
                    LicenceActivationErrorMessage = string.Empty;
                }
            };
            // Raised even if the worker throws, so the loading flag is cleared and the view
            // refreshed in either case.
            bw.RunWorkerCompleted += (x, y) =>
            {
                Refresh();
                if (MainWindow != null)
                    MainWindow.IsLoading = false;
            };
            bw.RunWorkerAsync();
        }

        public void Refresh()
        {
            NotifyPropertyChanged(nameof(ShowSuccessfullMessage));
            NotifyPropertyChanged(nameof(LicenceActivationErrorMessage));
            NotifyPropertyChanged(nameof(ProductKey));
            NotifyPropertyChanged(nameof(ShowErrorMessage));
            NotifyPropertyChanged(nameof(IsProductKeyValid));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
