using System.Windows;

namespace FacebookMemoryPartII
{
    public partial class App : Application
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="App"/> class.
        /// </summary>
        public App()
        {
            // Application_Startup runs once the application starts, which is after this
            // constructor returns.
            Startup += new StartupEventHandler(Application_Startup);

            InitializeComponent();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// In Silverlight, RootVisual can be set only once, so MainPage stays the root for the life
        /// of the application.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            RootVisual = new MainPage();
        }
        #endregion
    }
}
