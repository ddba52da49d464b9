namespace Melbelor.Wix.Bootstrapper.Views
{
    /// <summary>
    /// Interaction logic for MELRATIAViewProgress.xaml
    /// </summary>
    public partial class MELRATIAViewProgress
    {
        public MELRATIAViewProgress()
        {
            // Loads the markup layout; named fields such as Buttons are null before this.
            InitializeComponent();
        }
    }
}
