namespace Selrotra.Universal
{
    /// <summary>
    /// The server's verdict on a strip ID (see RestApi.ValidateQRCode).
    /// </summary>
    public class TestStripValidationResult
    {
        public enum Validation
        {
            OK,
            STRIP_NOT_REGISTERED,
            STRIP_ALREADY_REGISTERED,
            ALREADY_USED,
            ERROR
        }

        public Validation result { get; set; } = Validation.ERROR;
        /// <summary>
        /// Whole minutes since the registered start time; 0 when not registered.
        /// </summary>
        public int Minutes { get; set; }
    }
}
