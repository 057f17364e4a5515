// Stand-in for the Facebook Developer Toolkit's BrowserSession (see README): sign-in is not
// rebuilt. Login signs in at once, as the user that stubs/facebook.xml names.
using System;
using System.ComponentModel;

namespace Facebook.Session
{
    public class BrowserSession
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="BrowserSession"/> class.
        /// The key is not checked.
        /// </summary>
        public BrowserSession(string applicationKey)
        {
        }
        #endregion

        public event EventHandler<AsyncCompletedEventArgs> LoginCompleted;

        public void Login()
        {
            if (LoginCompleted != null)
            {
                // This is raised before Login returns and never carries an error, while the
                // toolkit's session completes only after the user signs in.
                LoginCompleted(this, new AsyncCompletedEventArgs(null, false, null));
            }
        }
    }
}
