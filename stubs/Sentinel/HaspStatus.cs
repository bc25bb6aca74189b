// Stand-in, not the vendor's code: the statuses the licensing API stand-in reports.
namespace Aladdin.HASP
{
    public enum HaspStatus
    {
        StatusOk,
        ServiceNotFound,
        KeyNotFound,
        InvalidRequest,
        UpdateForOtherHost,
        UpdateNotVerifiable
    }
}
