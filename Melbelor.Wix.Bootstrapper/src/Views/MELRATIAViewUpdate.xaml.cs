/*
 * Shows the Windows shield icon in the update view's image once that image has loaded.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace Melbelor.Wix.Bootstrapper.Views
{
    /// <summary>
    /// Interaction logic for MELRATIAViewUpdate.xaml
    /// </summary>
    public partial class MELRATIAViewUpdate : UserControl
    {
        public MELRATIAViewUpdate()
        {
            InitializeComponent();
        }

        private void ShieldImage_Loaded(object sender, RoutedEventArgs e)
        {
            // Int32Rect.Empty converts the whole icon, and empty size options keep its native
            // size.
            ShieldImage.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Shield.Handle, Int32Rect.Empty,
                        System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
