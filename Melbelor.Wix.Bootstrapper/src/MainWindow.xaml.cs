/*
 * Code-behind for the bootstrapper's main Telerik window. It makes sure a WPF Application exists,
 * merges the custom theme dictionary, loads the XAML and sets the palette. Its event handlers open
 * hyperlinks in the default handler, load the banner image from the assembly folder, trim the last
 * dot-suffix from a text block, and let the window be dragged with the left mouse button.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;

using Melbelor.Wix.Bootstrapper.Support;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Navigation;

namespace Melbelor.Wix.Bootstrapper
{
    public partial class MainWindow : RadWindow
    {
        private static string MelbelorBABannerFile => Path.Combine( new FileInfo( Assembly.GetExecutingAssembly().Location ).Directory.ToString(), MELRATIATypes.defaultBannerFileName );
        /// <summary>
        /// Reads the title through the Telerik interop helper rather than storing a value of its
        /// own.
        /// </summary>
        public string Title => RadWindowInteropHelper.GetTitle( this );

        public MainWindow()
        {
            if( Application.Current == null )
            {
                // When hosted without a WPF application, one is created here so
                // Application.Current is non-null for the resource merge below. It shuts down when
                // the main window closes.
                _ = new Application { ShutdownMode = ShutdownMode.OnMainWindowClose };
            }

            // Merge the custom resource dictionaries with the WPF
            // application's (Telerik Radgrid theme). This way, the datagrid is
            // adapted with the new colors
            Application.Current.Resources.MergedDictionaries.Add( Application.LoadComponent( new Uri( "/Melbelor.Wix.Bootstrapper;component/Themes/MELRATIAResourceDictionary.xaml", UriKind.Relative ) ) as ResourceDictionary );

            // The theme dictionary is merged before this call so resources referenced in the XAML
            // can be resolved while it loads.
            InitializeComponent();

            VisualStudio2013Palette.LoadPreset( VisualStudio2013Palette.ColorVariation.Light );
            // Applied after the preset, because loading the preset resets the palette colours.
            VisualStudio2013Palette.Palette.MarkerColor = Color.FromRgb( 180, 180, 180 );
        }

        private void Hyperlink_RequestNavigate( object sender, RequestNavigateEventArgs e )
        {
            // Hands the link's absolute URI to the operating system to open. Marking the event
            // handled stops the default navigation from also running.
            _ = Process.Start( new ProcessStartInfo( e.Uri.AbsoluteUri ) );
            e.Handled = true;
        }

        private void Image_Loaded( object sender, RoutedEventArgs e )
        {
            try
            {
                var myBitmapImage = new BitmapImage();
                myBitmapImage.BeginInit();
                myBitmapImage.UriSource = new Uri( MelbelorBABannerFile );
                myBitmapImage.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                myBitmapImage.EndInit();
                //set image source
                ( sender as Image ).Source = myBitmapImage;
            }
            catch( FileNotFoundException )
            {
            }
        }

        private void TextBlock_Loaded( object sender, RoutedEventArgs e )
        {
            TextBlock t = sender as TextBlock;
            t.Text = t.Text.Remove( t.Text.LastIndexOf( "." ) );
        }

        private void RadWindow_MouseDown( object sender, MouseButtonEventArgs e )
        {
            if( e.ChangedButton == MouseButton.Left )
            {
                // DragMove requires the left button to be held, which the check above guarantees.
                Window.GetWindow( this ).DragMove();
            }
        }
    }
}
