// Stand-in for the Facebook Developer Toolkit's error and callback types (see README).
using System;

namespace Facebook.Utility
{
    public delegate void FacebookCallback<T>(T result, object state, FacebookException e);

    public class FacebookException : Exception
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FacebookException"/> class.
        /// </summary>
        public FacebookException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion
    }
}
