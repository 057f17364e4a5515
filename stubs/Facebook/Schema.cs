// Stand-in for the Facebook Developer Toolkit's schema types (see README).
namespace Facebook.Schema
{
    public class user
    {
        public long? uid { get; set; }
        public string name { get; set; }
        public string pic_square { get; set; }
        public location current_location { get; set; }
    }

    public class location
    {
        public string city { get; set; }
        public string state { get; set; }
        public string country { get; set; }
    }

    public class album
    {
        public string aid { get; set; }
    }

    public class photo
    {
        public string pid { get; set; }
        public string src { get; set; }
    }
}
