namespace Zentevik.Obtedex.TherapyDataContainers.Exception
{
    /// <summary>
    /// Thrown when data read from a device cannot be parsed, for example when an enumerator has no
    /// more bytes to move to.
    /// </summary>
    public class ParsingException : System.Exception
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ParsingException"/> class.
        /// </summary>
        /// <param name="message"> Message that describes the error </param>
        public ParsingException(string message)
            : base(message)
        {
        }
        #endregion
    }
}
