using System;

namespace Selrotra.Universal
{
    /// <summary>
    /// An error the device, the server or the image processing reports; the message is shown to
    /// the user.
    /// </summary>
    public class BravebexException : Exception
    {
        public BravebexException(string message) : base(message)
        {
        }
    }
}
