// Stand-in for the Facebook Developer Toolkit's REST calls (see README): Facebook's server is
// stood in for by facebook.xml, downloaded from beside the .xap for each call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Facebook.Rest.Friends;
using Facebook.Rest.Photos;
using Facebook.Schema;
using Facebook.Session;
using Facebook.Utility;

namespace Facebook.Rest
{
    public class Api
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Api"/> class.
        /// </summary>
        public Api(BrowserSession session)
        {
            // The session argument is not kept, so no request made through these properties
            // carries a session key, unlike the toolkit's Api, which keeps its session and uses it
            // to sign each call.
            Users = new UsersRequests();
            Friends = new FriendsRequests();
            Photos = new PhotosRequests();
        }
        #endregion

        public UsersRequests Users { get; private set; }
        public FriendsRequests Friends { get; private set; }
        public PhotosRequests Photos { get; private set; }
    }

    public abstract class RestRequests
    {
        /// <summary>
        /// Downloads facebook.xml, answers from it and hands the answer, or the
        /// failure, to the callback.
        /// </summary>
        protected static void Request<T>(Func<XElement, T> answer, FacebookCallback<T> callback, object state)
        {
            WebClient client = new WebClient();
            client.DownloadStringCompleted += delegate(object sender, DownloadStringCompletedEventArgs e)
            {
                Exception error = e.Error;
                T result = default(T);
                if (error == null)
                {
                    try
                    {
                        result = answer(XElement.Parse(e.Result));
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                callback(result, state, error == null ? null : new FacebookException(error.Message, error));
            };
            client.DownloadStringAsync(new Uri("facebook.xml", UriKind.Relative));
        }

        protected static XElement Find(XElement root, string name, string key, object value)
        {
            XElement found = root.Descendants(name)
                .FirstOrDefault(element => (string)element.Attribute(key) == value.ToString());
            if (found == null)
            {
                throw new KeyNotFoundException(
                    "facebook.xml holds no " + name + " with " + key + " " + value + ".");
            }
            return found;
        }
    }

    public class UsersRequests : RestRequests
    {
        public void GetLoggedInUserAsync(FacebookCallback<long> callback, object state)
        {
            Request(root => (long)root.Attribute("uid"), callback, state);
        }

        public void GetInfoAsync(long uid, FacebookCallback<IList<user>> callback, object state)
        {
            Request(root =>
            {
                XElement found = Find(root, "user", "uid", uid);
                XElement place = found.Element("current_location");
                return new List<user>
                {
                    new user
                    {
                        uid = (long)found.Attribute("uid"),
                        name = (string)found.Attribute("name"),
                        pic_square = (string)found.Attribute("pic_square"),
                        current_location = place == null ? null : new location
                        {
                            city = (string)place.Attribute("city"),
                            state = (string)place.Attribute("state"),
                            country = (string)place.Attribute("country")
                        }
                    }
                };
            }, callback, state);
        }
    }
}

namespace Facebook.Rest.Friends
{
    public class FriendsRequests : RestRequests
    {
        public void GetAsync(long uid, FacebookCallback<IList<long>> callback, object state)
        {
            Request(root => Find(root, "user", "uid", uid).Elements("friend")
                .Select(friend => (long)friend.Attribute("uid")).ToList(), callback, state);
        }
    }
}

namespace Facebook.Rest.Photos
{
    public class PhotosRequests : RestRequests
    {
        public void GetAlbumsAsync(long uid, FacebookCallback<IList<album>> callback, object state)
        {
            Request(root => Find(root, "user", "uid", uid).Elements("album")
                .Select(element => new album { aid = (string)element.Attribute("aid") }).ToList(),
                callback, state);
        }

        /// <summary>
        /// The photos of album aid, only those named in pids when it is not empty.
        /// The data file holds no tags, so subjId is not used.
        /// </summary>
        public void GetAsync(string subjId, string aid, List<string> pids,
                             FacebookCallback<IList<photo>> callback, object state)
        {
            Request(root => Find(root, "album", "aid", aid).Elements("photo")
                .Where(element => pids.Count == 0 || pids.Contains((string)element.Attribute("pid")))
                .Select(element => new photo
                {
                    pid = (string)element.Attribute("pid"),
                    src = (string)element.Attribute("src")
                }).ToList(), callback, state);
        }
    }
}
