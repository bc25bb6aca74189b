/*
 * Distinguishes the two licence kinds, Full and Trial, that ILicence.LicenceType holds.
 */
namespace Providers.Business
{
    public enum LicenceTypeEnum
    {
        Full,
        Trial
    }
}
