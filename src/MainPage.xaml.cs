/*
 * Drives the page through a chain of asynchronous Facebook REST calls. The login button starts a
 * browser session, and when it completes an Api is built and used to get the logged-in user's id
 * and then that user's details, which fill the user information control and fade in the friends
 * button. The friends button slides the user panel out and the photo album in, then asks for the
 * friend list. Up to 20 friends' albums are requested, the first album of each yields a photo
 * request, and the first photo of each is added to the album. _facebookApi and _currentUser are
 * set by earlier steps and read by later ones, and the callbacks hand their UI changes to the
 * Dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Facebook.Rest.Photos;
using Facebook.Schema;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Facebook.Utility;
using Facebook.Session;
using Facebook.Rest;
using Facebook.Rest.Friends;
using System.Windows.Controls.Primitives;
using System.ComponentModel;


namespace FacebookMemoryPartII
{
    public partial class MainPage : UserControl
    {
        private const string APPLICATION_KEY = "YOUR_APPLICATION_KEY";

        /// <summary>
        /// Assigned only in LoginCompleted, so it is null until login has finished.
        /// </summary>
        private Api _facebookApi;
        /// <summary>
        /// Taken from GetUserInfoCompleted; btnFriends_Click reads its uid.
        /// </summary>
        private user _currentUser;
        private readonly BrowserSession _browserSession;
        private List<long> _friends;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MainPage"/> class.
        /// </summary>
        public MainPage()
        {
            InitializeComponent();

            _browserSession = new BrowserSession(APPLICATION_KEY);
            // Subscribed here, before any Login call, so the completion event cannot be missed.
            _browserSession.LoginCompleted +=
                new EventHandler<AsyncCompletedEventArgs>(LoginCompleted);

            btnLogin.Click += new RoutedEventHandler(btnLogin_Click);
            btnFriends.Click += new RoutedEventHandler(btnFriends_Click);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Runs on the UI thread; it needs _currentUser, so it only works after the user info
        /// callback has run.
        /// </summary>
        private void btnFriends_Click(object sender, RoutedEventArgs e)
        {
            // Pop out our user info...
            sbTransitionOutLeft.Stop();
            // The shared storyboard is stopped, retargeted by name, then begun again, so one
            // animation definition serves whichever control is named.
            sbTransitionOutLeftDouble
                .SetValue(Storyboard.TargetNameProperty, "ucUserInformation");
            sbTransitionOutLeft.Begin();

            // Pop in our photo album
            sbTransitionInFromRight.Stop();
            sbTransitionInFromRightDouble.SetValue(
                Storyboard.TargetNameProperty, "ucPhotoAlbum");
            sbTransitionInFromRight.Begin();

            // Now load some friends to grab some photos from.
            _facebookApi.Friends
                .GetAsync(_currentUser.uid.Value, GetFriendsCompleted, null);
        }

        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            // The result comes back through the LoginCompleted event wired in the constructor.
            _browserSession.Login();
            txtStatus.Text = "Logging in...";
        }
        #endregion

        #region Facebook API
        /// <summary>
        /// Called once per requested friend; a friend with no albums, or a failed call, leads to no
        /// photo request.
        /// </summary>
        private void GetAlbumsCompleted(IList<album> albums, object state, FacebookException e)
        {
            if (e == null)
            {
                Dispatcher.BeginInvoke(delegate()
                {
                    if (albums.Count > 0)
                    {
                        // Only the first album's aid is used; its photos go to GetPhotosCompleted.
                        _facebookApi.Photos
                            .GetAsync(string.Empty, albums[0].aid, 
                                      new List<string>(), GetPhotosCompleted, null);
                    }
                });
            }
        }

        private void GetFriendsCompleted(IList<long> uids, object state, FacebookException e)
        {
            if (e == null)
            {
                Dispatcher.BeginInvoke(delegate()
                {
                    // Pull down the first 20 albums of the friends
                    // pulled down.
                    txtStatus.Text = "Loading Photos...";
                    // Caps the requests at 20: with 35 friends, 20 album calls are made; with 7,
                    // only 7.
                    for (int i = 0; i < 20 && i < uids.Count; i++)
                    {
                        _facebookApi.Photos
                            .GetAlbumsAsync(uids[i], GetAlbumsCompleted, null);
                    }
                });
            }
            else
            {
                Dispatcher.BeginInvoke(() => 
                    MessageBox.Show(
                        "Error getting friends: " + e.Message));
            }
        }

        private void GetPhotosCompleted(IList<photo> photos, object state, FacebookException e)
        {
            if (e == null)
            {
                Dispatcher.BeginInvoke(delegate()
                {
                    // An empty album adds nothing to the photo album.
                    if (photos.Count == 0)
                    {
                        return;
                    }

                    // Each photo becomes a 140 by 140 thumbnail; UniformToFill crops it to fill
                    // the square, and the 5 pixel right margin spaces the thumbnails apart.
                    Image image = new Image();
                    image.Source = new BitmapImage(new Uri(photos[0].src));
                    image.Width = 140;
                    image.Height = 140;
                    image.Stretch = Stretch.UniformToFill;
                    image.Margin = new Thickness(0, 0, 5, 0);

                    ucPhotoAlbum.AddPhoto(image);
                });
            }
            else
            {
                Dispatcher.BeginInvoke(
                    () => MessageBox.Show("Error: " + e.Message));
            }
        }

        private void GetUserInfoCompleted(IList<user> userDetails, object state, FacebookException e)
        {
            if (e == null)
            {
                Dispatcher.BeginInvoke(delegate()
                {
                    // Uses only the first returned user.
                    _currentUser = userDetails[0];
                    // The location is bound through DataContext, while the name and picture are
                    // set directly.
                    ucUserInformation.DataContext = _currentUser.current_location;
                    ucUserInformation.txtWelcome.Text =
                        "Welcome " + _currentUser.name + "!";
                    ucUserInformation.imgProfile.Source =
                        new BitmapImage(new Uri(_currentUser.pic_square));
                    txtStatus.Text = "";

                    // The friends button is revealed only once _currentUser is set.
                    sbFadeInGetFriends.Begin();
                });
            }
            else
            {
                Dispatcher.BeginInvoke(() => MessageBox.Show("Error getting user info:\n\n" + e.Message));
            }
        }

        void GetLoggedInUserCompleted(long userId, object state, FacebookException e)
        {
            if (e == null)
            {
                Dispatcher.BeginInvoke(() => txtStatus.Text = "Get loggin in user complete. Getting user information...");
                // The info request is made straight from the callback; only the status text goes
                // through the Dispatcher.
                _facebookApi.Users.GetInfoAsync(userId, GetUserInfoCompleted, null);
            }
            else
            {
                // Shows the inner exception's message, not the outer one.
                Dispatcher.BeginInvoke(() => MessageBox.Show("Error getting logged in user:\n\n" + e.InnerException.Message));
            }
        }
        #endregion

        private void LoginCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The Api wraps the logged-in session; the event arguments are not checked before the
            // user id is requested.
            _facebookApi = new Api(_browserSession);
            _facebookApi.Users.GetLoggedInUserAsync(GetLoggedInUserCompleted, null);
        }
    }
}
