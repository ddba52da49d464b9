namespace Melbelor.Wix.Bootstrapper.Views
{
    /// <summary>
    /// Interaction logic for MELRATIAViewLicenseAgreement.xaml
    /// </summary>
    public partial class MELRATIAViewLicenseAgreement
    {
        public MELRATIAViewLicenseAgreement()
        {
            InitializeComponent();
        }
    }
}
