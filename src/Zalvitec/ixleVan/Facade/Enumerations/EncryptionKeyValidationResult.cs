/*
 * Results of validating an encryption key. OK is the 0 value.
 */
namespace Zalvitec.ixleVan.Facade.Enumerations
{
    public enum EncryptionKeyValidationResult
    {
        OK,
        NotMatch,
        NotMeetComplexity,
        Unsecure
    }
}
