/*
 * Severity levels for business results, running from Info through Warning to Error.
 */
namespace Providers.HaspAPI
{
    public enum BusinessStatus
    {
        Info,
        Warning,
        Error
    }
}
