namespace LicenceManager.UserControls
{
    /// <summary>
    /// A tab of the main window; Refresh re-announces every value its view binds.
    /// </summary>
    public interface ITabControl
    {
        MainWindow MainWindow { get; set; }

        void Refresh();
    }
}
