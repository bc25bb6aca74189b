/*
 * Lists the licences the provider finds locally and can ask the provider for their update status.
 * Loading is split into a Sync step and an End step. The Sync step queries the provider and
 * rebuilds the collection, and the End step raises PropertyChanged. The constructor runs both on
 * the UI thread. Reload and CheckForUpdate run the Sync steps on a BackgroundWorker and the End
 * steps in its completion handler. Once an update check has been asked for, every later reload
 * repeats it.
 */
using LicenceManager.Utils;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows.Input;

namespace LicenceManager.UserControls
{
    /// <summary>
    /// Logique d'interaction pour LicenceListingTab.xaml
    /// </summary>
    public partial class LicenceListingTab : INotifyPropertyChanged, ITabControl
    {
        /// <summary>
        /// Set by the first CheckForUpdate that finds licences and never cleared, so later reloads
        /// keep checking for updates.
        /// </summary>
        bool _hasAskedUpdate = false;
        private ICommand _applyUpdateCommand;

        public LicenceListingTab()
        {
            InitializeComponent();
            DataContext = this;
            ReloadSync();
            EndReloadSync();

        }

        public MainWindow MainWindow { get; set; }

        private System.Collections.Generic.List<Providers.Business.ILicence> _licences { get; set; }
        public ObservableCollection<LicenceManager.ViewModels.ILicenceViewModel> Licences { get; private set; }

        /// <summary>
        /// A load error hides both the list and the empty-list state: with IsAnyError true,
        /// IsAnyLicence and IsNoLicence are both false.
        /// </summary>
        public bool IsAnyLicence => Licences != null && Licences.Count > 0 && !IsAnyError;

        public bool IsNoLicence => (Licences == null || Licences.Count == 0) && !IsAnyError;

        public bool IsAnyError { get; private set; }

        public string Error { get; private set; }

        public bool IsAnyUpdateError { get; private set; }

        public string UpdateError { get; private set; }

        public void Reload(bool forceAskUpdate)
        {
            if (MainWindow != null)
                MainWindow.IsLoading = true;
            var bw = new BackgroundWorker();
            bw.DoWork += (x, y) =>
            {
                ReloadSync();
                if (_hasAskedUpdate || forceAskUpdate)
                {
                    CheckForUpdateSync();
                }
            };
            bw.RunWorkerCompleted += (x, y) =>
            {
                // Same condition as in the worker, read again here; EndCheckForUpdateSync rebuilds
                // the view models before EndReloadSync raises notifications.
                if (_hasAskedUpdate || forceAskUpdate)
                {
                    EndCheckForUpdateSync();
                }
                EndReloadSync();
                if (MainWindow != null)
                    MainWindow.IsLoading = false;
            };
            bw.RunWorkerAsync();
        }

        private void EndReloadSync()
        {
            Refresh();
        }

        private void ReloadSync()
        {
            var haspProvider = new Providers.HaspAPI.HaspProviderV2();

            // A null list is treated as failure and the error text is shown; an empty list is a
            // success with no licences.
            _licences = haspProvider.GetLocalLicences(out string error);

            Licences = new ObservableCollection<LicenceManager.ViewModels.ILicenceViewModel>();
            if (_licences == null)
            {
                IsAnyError = true;
                Error = Providers.Localization.LocalizationProvider.Get("ErrorOccured") + " : " + Environment.NewLine + error;
            }
            else
            {
                IsAnyError = false;
                Error = string.Empty;
                _licences.ForEach(x => Licences.Add(new ViewModels.LicenceViewModel(x)));
            }
            // Every reload clears the update error; Reload runs a new update check afterwards only
            // when one was already asked for or forced.
            IsAnyUpdateError = false;
            UpdateError = string.Empty;
        }

        private void CheckForUpdate()
        {
            // Nothing to check without licences, and _hasAskedUpdate stays false in that case.
            if (_licences == null || _licences.Count == 0)
                return;
            if (MainWindow != null)
                MainWindow.IsLoading = true;
            _hasAskedUpdate = true;
            var bw = new BackgroundWorker();
            bw.DoWork += (x, y) =>
            {
                CheckForUpdateSync();
            };
            bw.RunWorkerCompleted += (x, y) =>
            {
                EndCheckForUpdateSync();
                if (MainWindow != null)
                    MainWindow.IsLoading = false;
            };
            bw.RunWorkerAsync();
        }

        private void CheckForUpdateSync()
        {
            var haspProvider = new Providers.HaspAPI.HaspProviderV2();

            // The check is given the same licence objects the list was built from; its outcome is
            // reported only through the error flag and text.
            if (!haspProvider.CheckLicencesUpdateStatus(_licences, out string error))
            {
                IsAnyUpdateError = true;
                UpdateError = Providers.Localization.LocalizationProvider.Get("ErrorOccuredDuringUpdateInformationRevoery") + " : " + Environment.NewLine + error + Environment.NewLine + Providers.Localization.LocalizationProvider.Get("ContactSupport");
            }
            else
            {
                IsAnyUpdateError = false;
                UpdateError = string.Empty;
            }
        }

        private void EndCheckForUpdateSync()
        {
            // Builds a new collection from _licences and replaces Licences, so the view models
            // reflect the licence objects after the update check.
            Licences = new ObservableCollection<LicenceManager.ViewModels.ILicenceViewModel>();
            _licences?.ForEach(x => Licences.Add(new ViewModels.LicenceViewModel(x)));
            Refresh();
        }

        private void UpdateButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CheckForUpdate();
        }

        private void ReloadButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Reload(forceAskUpdate: false);
        }

        public ICommand ApplyUpdateCommand => _applyUpdateCommand ?? (_applyUpdateCommand = new RelayCommand<ViewModels.ILicenceViewModel>(x =>
        {
            // ApplyUpdate runs on the UI thread before the background reload; the reload repeats
            // the update check only if one was asked for earlier.
            x.ApplyUpdate();
            Reload(forceAskUpdate: false);
        }));

        public void Refresh()
        {
            NotifyPropertyChanged(nameof(Licences));
            NotifyPropertyChanged(nameof(IsAnyLicence));
            NotifyPropertyChanged(nameof(IsNoLicence));
            NotifyPropertyChanged(nameof(IsAnyError));
            NotifyPropertyChanged(nameof(Error));
            NotifyPropertyChanged(nameof(IsAnyUpdateError));
            NotifyPropertyChanged(nameof(UpdateError));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
