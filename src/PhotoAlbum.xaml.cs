using System.Windows.Controls;

namespace FacebookMemoryPartII
{
    public partial class PhotoAlbum : UserControl
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PhotoAlbum"/> class.
        /// </summary>
        public PhotoAlbum()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The image must not already sit in another panel, or Children.Add throws.
        /// </summary>
        public void AddPhoto(Image image)
        {
            // Each new photo goes at the end of the row.
            pnlPhotos.Children.Add(image);
        }
        #endregion
    }
}
