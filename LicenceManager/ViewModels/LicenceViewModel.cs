using Providers.Business;

namespace LicenceManager.ViewModels
{
    /// <summary>
    /// A licence as the listing shows it.
    /// </summary>
    public class LicenceViewModel : ILicenceViewModel
    {
        public LicenceViewModel(ILicence licence)
        {
            Licence = licence;
        }

        public ILicence Licence { get; }

        public string Products => string.Join(", ", Licence.Products);

        public string EndDate => Licence.HasExpirationDate ? Licence.ExpirationDate.ToShortDateString() : string.Empty;

        public bool IsUpdateAvailable => Licence.IsStatusChecked && !Licence.IsUpToDate;

        public string UpdateStatus => !Licence.IsStatusChecked ? string.Empty : Licence.IsUpToDate ? "Up to date" : "Update available";

        /// <summary>
        /// Applies this licence's update from the entitlement server to its key.
        /// </summary>
        public void ApplyUpdate()
        {
            new Providers.HaspAPI.HaspProviderV2().ApplyUpdate(Licence, out _);
        }
    }
}
