/*
 * Runs a series of environment checks for the licensing runtime and shows each result as a success
 * line or an error message. RunDiagnostic does all checks on a BackgroundWorker through one
 * provider instance: the installed LDK version against the configured minimum, port 1947 on the
 * local host, port 8443 on the configured EMS URL, the EMS Solnerex address, and the haspvlib
 * installation. The worker writes results into properties and private _show* flags. Only the
 * completion handler sets HasRunDiagnostic and calls Refresh, so the bound Show* properties stay
 * false until the first run ends. AddSolnerexAddressCommand asks the provider to add the address,
 * then reruns the diagnostic.
 */
using LicenceManager.Utils;
using Providers.Business;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace LicenceManager.UserControls
{
    /// <summary>
    /// Logique d'interaction pour DiagnosticTab.xaml
    /// </summary>
    public partial class DiagnosticTab : INotifyPropertyChanged, ITabControl
    {
        /// <summary>
        /// Commands are built on first access and cached in these fields, so the binding always
        /// gets the same instance.
        /// </summary>
        private ICommand _downloadLDKCommand;
        private ICommand _goToSolnerexWebPageLicenceCommand;

        private string _ldkVersion;
        private string _recommendedVersion;

        /// <summary>
        /// Raw outcome flags written by the worker; the public Show* properties combine each one
        /// with HasRunDiagnostic.
        /// </summary>
        private bool _showLDKVersionErrorMessage;
        private bool _showLDKVersionStr;

        private bool _showPort1947OpenedErrorMessage;
        private bool _showPort1947Opened;

        private bool _showPort8443OpenedErrorMessage;
        private bool _showPort8443Opened;
        private ICommand _addSolnerexAddressCommand;
        private bool _showsolnerexAdressErrorMessage;
        private bool _showSolnerexAdress;
        private bool _showHaspvlibInstallationErrorMessage;
        private bool _showHaspvlibInstallationVersion;

        /// <summary>
        /// Holds the localized download hint only while the installed LDK is below the configured
        /// version, otherwise empty.
        /// </summary>
        public string LDKVersionNotOkStr { get; private set; } = string.Empty;

        public DiagnosticTab()
        {
            InitializeComponent();
            DataContext = this;
        }

        /// <summary>
        /// Optional; when null the tab runs its checks without toggling the window's loading state.
        /// </summary>
        public MainWindow MainWindow { get; set; }

        public ICommand DownloadLDKCommand => _downloadLDKCommand ?? (_downloadLDKCommand = new RelayCommand(() =>
        {
            // Opens the address read from the RunTimeUrl app setting through the shell.
            Process.Start(LDKDownloadLink);
        }));

        public ICommand GoToSolnerexWebPageLicenceCommand => _goToSolnerexWebPageLicenceCommand ?? (_goToSolnerexWebPageLicenceCommand = new RelayCommand(() =>
        {
            Process.Start(SolnerexWebPageLicence);
        }));

        public ICommand AddSolnerexAddressCommand => _addSolnerexAddressCommand ?? (_addSolnerexAddressCommand = new RelayCommand(() =>
        {
            // The worker only stores the outcome. The two AddSolnerexAddress* properties are
            // notified when the worker completes, which then runs the diagnostic.
            var bw = new BackgroundWorker();
            bw.DoWork += (x, y) =>
            {
                if (MainWindow != null)
                    MainWindow.IsLoading = true;

                var haspProvider = new Providers.HaspAPI.HaspProviderV2();

                // Success is judged by the error text alone: an empty or null error clears the add
                // error, and anything else is shown with a localized hint appended.
                haspProvider.AddSolnerexAdressToEMS(out string error);
                if (string.IsNullOrEmpty(error))
                {
                    AddSolnerexAddressErrorMessage = string.Empty;
                    ShowAddSolnerexAdressErrorMessage = false;
                }
                else
                {
                    AddSolnerexAddressErrorMessage = error + Environment.NewLine + Providers.Localization.LocalizationProvider.Get("CannotUpdateEMSForSolnerexAddress");
                    ShowAddSolnerexAdressErrorMessage = true;
                }
            };
            bw.RunWorkerCompleted += (x, y) =>
            {
                if (MainWindow != null)
                    MainWindow.IsLoading = false;
                NotifyPropertyChanged(nameof(AddSolnerexAddressErrorMessage));
                NotifyPropertyChanged(nameof(ShowAddSolnerexAdressErrorMessage));
                // The address is checked again once it has been added, and the add error stays.
                RunDiagnostic();
            };
            bw.RunWorkerAsync();
        }));

        /// <summary>
        /// Set only when a diagnostic run completes and never reset, so it gates every computed
        /// Show* property below.
        /// </summary>
        public bool HasRunDiagnostic { get; private set; }

        public bool IsPort1947Opened { get; private set; }

        public bool IsPort8443Opened { get; private set; }

        public bool IsLDKVersionInstalledOk { get; private set; }

        /// <summary>
        /// Set to false when the provider returns "-1" together with an error, in which case the
        /// rest of that run is skipped.
        /// </summary>
        public bool IsLDKFound { get; set; }

        /// <summary>
        /// Formats the localized template with the installed and required versions; both are empty
        /// after a version error.
        /// </summary>
        public string LDKVersionStr => string.Format(Providers.Localization.LocalizationProvider.Get("LDKVersionCheckStr"), _ldkVersion, _recommendedVersion);

        public string LDKDownloadLink => ConfigurationManager.AppSettings["RunTimeUrl"];

        public string SolnerexWebPageLicence => "https://www.licensing-vendor.example/logiciels/faqs/home/licenses";

        public bool ShowLDKVersionNotOkStr { get; private set; }

        /// <summary>
        /// Like the other computed Show* flags, stays false before the first completed run
        /// regardless of the stored outcome.
        /// </summary>
        public bool ShowLDKVersionErrorMessage => _showLDKVersionErrorMessage && HasRunDiagnostic;

        public bool ShowLDKVersionStr => _showLDKVersionStr && HasRunDiagnostic;

        public string LDKVersionErrorMessage { get; private set; }

        public string Port1947ErrorMessage { get; private set; }

        public bool ShowPort1947OpenedErrorMessage => _showPort1947OpenedErrorMessage && HasRunDiagnostic;

        public bool ShowPort1947Opened => _showPort1947Opened && HasRunDiagnostic;

        public string Port8443ErrorMessage { get; private set; }

        public bool ShowPort8443OpenedErrorMessage => _showPort8443OpenedErrorMessage && HasRunDiagnostic;

        public bool ShowPort8443Opened => _showPort8443Opened && HasRunDiagnostic;

        public bool SolnerexAdressOk { get; private set; }

        public bool HaspvlibInstallationOk { get; private set; }
        public string HaspVersion { get; private set; }

        /// <summary>
        /// Inserts HaspVersion into the localized template; HaspVersion is whatever the provider
        /// returned, even when the installation check failed.
        /// </summary>
        public string HaspvlibInstallationWithVersion => string.Format(Providers.Localization.LocalizationProvider.Get("HaspvlibInstallationOk"), HaspVersion);

        public string SolnerexAdressErrorMessage { get; private set; }

        public bool ShowsolnerexAdressErrorMessage => _showsolnerexAdressErrorMessage && HasRunDiagnostic;

        public bool ShowSolnerexAdress => _showSolnerexAdress && HasRunDiagnostic;

        public string AddSolnerexAddressErrorMessage { get; private set; }

        public bool ShowAddSolnerexAdressErrorMessage { get; private set; }

        public bool HaspvlibInstallationAdressOk { get; private set; }

        public string HaspvlibInstallationErrorMessage { get; private set; }

        public bool ShowHaspvlibInstallationErrorMessage => _showHaspvlibInstallationErrorMessage && HasRunDiagnostic;

        public bool ShowHaspvlibInstallationVersion => _showHaspvlibInstallationVersion && HasRunDiagnostic;

        public string WindowsVersion
        {
            // Builds of 22000 and above get a "Windows 11 " prefix before the runtime's version
            // string; lower builds use the default text.
            get
            {
                // https://stackoverflow.com/questions/31590082/getting-the-correct-windows-operatingsystem-name-in-c-sharp
                if (Environment.OSVersion.Version.Build < 22000)
                    return Environment.OSVersion.ToString();
                else
                    return "Windows 11 " + Environment.OSVersion.VersionString;
            }
        }

        private void RunDiagnosticButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A manual run hides the earlier add-address error, which RunDiagnostic itself never
            // touches.
            ShowAddSolnerexAdressErrorMessage = false;
            RunDiagnostic();
        }

        private void RunDiagnostic()
        {
            // The loading flag set here is cleared in the completion handler, which is raised even
            // if a check throws.
            if (MainWindow != null)
                MainWindow.IsLoading = true;
            var bw = new BackgroundWorker();
            bw.DoWork += (x, y) =>
            {
                var haspProvider = new Providers.HaspAPI.HaspProviderV2();

                // An empty error means the version call succeeded; the result is then compared
                // with the LDKVersion app setting.
                var ldkVersionInstalled = haspProvider.GetLDKVersion(out string ldkVersionInstallationError);
                if (string.IsNullOrEmpty(ldkVersionInstallationError))
                {
                    var versionToCompareStr = ConfigurationManager.AppSettings["LDKVersion"];

                    // If either string does not parse as a Version, no LDK field is updated and
                    // the values from the previous run stay.
                    if (Version.TryParse(versionToCompareStr, out Version versionToCompare) && Version.TryParse(ldkVersionInstalled, out Version ldkVersionInstalledVersion))
                    {
                        // Version comparison is numeric per component: installed 8.1 against
                        // required 8.13 compares minor 1 with 13 and fails. A version with fewer
                        // components is smaller, so 8.13 is below 8.13.0.
                        IsLDKVersionInstalledOk = ldkVersionInstalledVersion.CompareTo(versionToCompare) >= 0;
                        IsLDKFound = true;
                        _showLDKVersionStr = true;
                        _showLDKVersionErrorMessage = false;
                        LDKVersionErrorMessage = string.Empty;

                        _ldkVersion = ldkVersionInstalled;
                        _recommendedVersion = versionToCompareStr;
                        if (!IsLDKVersionInstalledOk)
                            LDKVersionNotOkStr = Providers.Localization.LocalizationProvider.Get("LDKAvailableAtAddress");
                        else
                            LDKVersionNotOkStr = "";
                        ShowLDKVersionNotOkStr = !IsLDKVersionInstalledOk;
                    }
                }
                else
                {
                    // A version error clears the version line and the download hint, and shows the
                    // provider's error instead.
                    LDKVersionErrorMessage = ldkVersionInstallationError;
                    _showLDKVersionErrorMessage = true;
                    IsLDKVersionInstalledOk = false;
                    _showLDKVersionStr = false;
                    _ldkVersion = string.Empty;
                    _recommendedVersion = string.Empty;
                    LDKVersionNotOkStr = "";
                    ShowLDKVersionNotOkStr = false;
                    // The value "-1" marks the LDK as not found; returning here skips the port,
                    // address and haspvlib checks, whose earlier results stay displayed.
                    if (ldkVersionInstalled == "-1")
                    {
                        IsLDKFound = false;
                        return;
                    }
                    IsLDKFound = true;
                }

                // IsPort1947Opened takes the provider's Result, while the displayed line depends
                // only on IsSuccess.
                var port1947Opened = haspProvider.CheckPortOpen("http://127.0.0.1", 1947);
                IsPort1947Opened = port1947Opened.Result;
                if (port1947Opened.IsSuccess)
                {
                    Port1947ErrorMessage = string.Empty;
                    _showPort1947OpenedErrorMessage = false;
                    _showPort1947Opened = true;
                }
                else
                {
                    var haspProviderStr = "";
                    // Each provider message is followed by a newline, so messages "A" and "B" give
                    // A, newline, B, newline, before the localized advice.
                    foreach (var msg in port1947Opened.Messages)
                    {
                        haspProviderStr += msg.Message + Environment.NewLine;
                    }
                    Port1947ErrorMessage = haspProviderStr + Providers.Localization.LocalizationProvider.Get("ContactNetworkAdministrator");
                    _showPort1947OpenedErrorMessage = true;
                    _showPort1947Opened = false;
                }

                // Same pattern as the port 1947 check, against the host in the EMSUrl app setting.
                var port8443Opened = haspProvider.CheckPortOpen(ConfigurationManager.AppSettings["EMSUrl"], 8443);
                IsPort8443Opened = port8443Opened.Result;
                if (port8443Opened.IsSuccess)
                {
                    Port8443ErrorMessage = string.Empty;
                    _showPort8443OpenedErrorMessage = false;
                    _showPort8443Opened = true;
                }
                else
                {
                    var haspProviderStr = string.Empty;
                    foreach (var msg in port8443Opened.Messages)
                    {
                        haspProviderStr += msg.Message + Environment.NewLine;
                    }
                    Port8443ErrorMessage = haspProviderStr + Providers.Localization.LocalizationProvider.Get("ContactNetworkAdministrator");
                    _showPort8443OpenedErrorMessage = true;
                    _showPort8443Opened = false;
                }

                // Get the EMS Solnerex Adress configuration
                SolnerexAdressOk = haspProvider.CheckEMSUrl(out string solnerexAdressError);
                // Display flags follow only the error text; SolnerexAdressOk keeps the returned
                // value separately.
                if (string.IsNullOrEmpty(solnerexAdressError))
                {
                    SolnerexAdressErrorMessage = string.Empty;
                    _showsolnerexAdressErrorMessage = false;
                    _showSolnerexAdress = true;
                }
                else
                {
                    SolnerexAdressErrorMessage = solnerexAdressError;
                    _showsolnerexAdressErrorMessage = true;
                    _showSolnerexAdress = false;
                }

                // HaspvlibInstallationAdressOk keeps the return value, while
                // HaspvlibInstallationOk below is derived from whether the error text is empty.
                HaspvlibInstallationAdressOk = haspProvider.HaspvlibIsInstalled(out string haspInstallationErrorMessage, out string haspVersion);
                HaspVersion = haspVersion;
                if (string.IsNullOrEmpty(haspInstallationErrorMessage))
                {
                    HaspvlibInstallationOk = true;
                    HaspvlibInstallationErrorMessage = string.Empty;
                    _showHaspvlibInstallationErrorMessage = false;
                    _showHaspvlibInstallationVersion = true;
                }
                else 
                {
                    HaspvlibInstallationOk = false;
                    HaspvlibInstallationErrorMessage = haspInstallationErrorMessage;
                    _showHaspvlibInstallationErrorMessage = true;
                    _showHaspvlibInstallationVersion = false;
                }
            };
            bw.RunWorkerCompleted += (x, y) =>
            {
                if (MainWindow != null)
                    MainWindow.IsLoading = false;
                // Set here, after all results are stored, so the gated Show* properties turn on
                // together with their data.
                HasRunDiagnostic = true;
                Refresh();
            };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Raises PropertyChanged for every bound property, including the computed ones, because
        /// their backing fields change without notification.
        /// </summary>
        public void Refresh()
        {
            NotifyPropertyChanged(nameof(HasRunDiagnostic));
            NotifyPropertyChanged(nameof(SolnerexWebPageLicence));
            NotifyPropertyChanged(nameof(IsLDKFound));
            NotifyPropertyChanged(nameof(LDKVersionErrorMessage));
            NotifyPropertyChanged(nameof(LDKVersionStr));
            NotifyPropertyChanged(nameof(LDKVersionNotOkStr));
            NotifyPropertyChanged(nameof(ShowLDKVersionNotOkStr));
            NotifyPropertyChanged(nameof(ShowLDKVersionErrorMessage));
            NotifyPropertyChanged(nameof(ShowLDKVersionStr));
            NotifyPropertyChanged(nameof(IsLDKVersionInstalledOk));
            NotifyPropertyChanged(nameof(IsPort1947Opened));
            NotifyPropertyChanged(nameof(Port1947ErrorMessage));
            NotifyPropertyChanged(nameof(ShowPort1947OpenedErrorMessage));
            NotifyPropertyChanged(nameof(ShowPort1947Opened));
            NotifyPropertyChanged(nameof(IsPort8443Opened));
            NotifyPropertyChanged(nameof(Port8443ErrorMessage));
            NotifyPropertyChanged(nameof(ShowPort8443OpenedErrorMessage));
            NotifyPropertyChanged(nameof(ShowPort8443Opened));
            NotifyPropertyChanged(nameof(SolnerexAdressOk));
            NotifyPropertyChanged(nameof(ShowSolnerexAdress));
            NotifyPropertyChanged(nameof(ShowsolnerexAdressErrorMessage));
            NotifyPropertyChanged(nameof(SolnerexAdressErrorMessage));
            NotifyPropertyChanged(nameof(AddSolnerexAddressErrorMessage));
            NotifyPropertyChanged(nameof(ShowAddSolnerexAdressErrorMessage));
            NotifyPropertyChanged(nameof(HaspvlibInstallationOk));
            NotifyPropertyChanged(nameof(HaspvlibInstallationErrorMessage));
            NotifyPropertyChanged(nameof(ShowHaspvlibInstallationErrorMessage));
            NotifyPropertyChanged(nameof(ShowHaspvlibInstallationVersion));
            NotifyPropertyChanged(nameof(HaspvlibInstallationWithVersion));
            NotifyPropertyChanged(nameof(HaspVersion));
            NotifyPropertyChanged(nameof(HaspvlibInstallationAdressOk));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills the name only when no argument is passed; every call here passes
        /// nameof explicitly.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
