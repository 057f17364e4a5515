using System.Windows.Controls;

namespace FacebookMemoryPartII
{
    public partial class UserInformation : UserControl
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="UserInformation"/> class.
        /// </summary>
        public UserInformation()
        {
            // Named elements from the XAML are null until this call.
            InitializeComponent();
        }
        #endregion
    }
}
