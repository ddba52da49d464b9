namespace Melbelor.Wix.Bootstrapper.Views
{
    /// <summary>
    /// Interaction logic for MELRATIAViewActionComplete.xaml
    /// </summary>
    public partial class MELRATIAViewActionComplete
    {
        public MELRATIAViewActionComplete()
        {
            InitializeComponent();
        }
    }
}
