/*
 * Result codes: Success is zero, InvalidHeader 20 and DecodingError 30.
 */
namespace WebP
{
    public enum Error
    {
        Success = 0,
        InvalidHeader = 20,
        DecodingError = 30
    }
}
