namespace LicenceManager.ViewModels
{
    /// <summary>
    /// One licence of the listing.
    /// </summary>
    public interface ILicenceViewModel
    {
        void ApplyUpdate();
    }
}
