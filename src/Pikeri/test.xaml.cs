using System.Windows;

namespace SupervisorDashboards.Pikeri
{
    /// <summary>
    /// Interaction logic for test.xaml
    /// </summary>
    public partial class test : Window
    {
        /// <summary>
        /// Only builds the layout; labels and progress bars are left empty.
        /// </summary>
        public test()
        {
            InitializeComponent();
        }
    }
}
