// Stand-in, not the vendor's code: the statuses the admin API stand-in reports.
namespace SafeNet.Sentinel
{
    public enum AdminStatus
    {
        StatusOk,
        LmNotFound,
        InvalidRequest
    }
}
