/*
 * Builds the startup/maintenance page when it loads, from the same theme XML file next to the
 * running assembly. The "Startup" page supplies auxiliary-software checkboxes and an optional
 * heading. The "Preferences" page's Options section supplies the option checkboxes bound to
 * AdditionalOptions, the same entries the preferences view uses. Each auxiliary checkbox binds its
 * checked state and its enabled state by XML Name to two indexed collections on the DataContext. A
 * missing theme file leaves these lists empty. The shield image takes the system shield icon when
 * it loads.
 */
namespace Melbelor.Wix.Bootstrapper.Views
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Interop;
    using System.Windows.Markup;
    using System.Windows.Media.Imaging;
    using System.Xml.Linq;
    using Melbelor.Wix.Bootstrapper.Support;

    /// <summary>
    /// Interaction logic for MELRATIAViewStartupMaintenance.xaml
    /// </summary>
    public partial class MELRATIAViewStartupMaintenance : UserControl
    {
        /// <summary>
        /// The file is resolved in the folder of the executing assembly, not the working directory.
        /// </summary>
        private static string MelbelorBAThemeFile => Path.Combine(new FileInfo(
                Assembly.GetExecutingAssembly().Location).Directory.ToString(),
                MELRATIATypes.defaultThemeFileName);

        /// <summary>
        /// Default contructor.
        /// </summary>
		public MELRATIAViewStartupMaintenance()
        {
            InitializeComponent();
        }

       
        /// <summary>
        /// adding controls to the form
        /// </summary>
        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            AddUIControls();
        }

        /// <summary>
        /// Adding controls to form.
        /// </summary>
        private void AddUIControls()
        {
            AddAuxSoftware();
            AddOptions();
        }

        /// <summary>
        /// Adding auxialiary sofware to bootstrapper.
        /// </summary>
		private void AddAuxSoftware()
        {
            try
            {
                // The file is loaded once and shared by both queries below.
                var doc = XElement.Load(MelbelorBAThemeFile);
                // This flattens the Checkbox children of every AuxSoftware element on the Startup
                // page.
                var auxSoftware = from pg in doc.Elements("Page")
                                  where pg.Attribute("Name").Value == "Startup"
                                  from chk in pg.Elements("AuxSoftware").Elements("Checkbox")
                                  select chk;
                var auxSofts = from pg in doc.Elements("Page")
                               where pg.Attribute("Name").Value == "Startup"
                               from auxSft in pg.Elements("AuxSoftware")
                               where auxSft.Attribute("Label") != null
                               select auxSft;
                // Only the first AuxSoftware element that has a Label attribute sets the heading,
                // with a colon appended; for example, "Tools" becomes "Tools:". Without such an
                // element, the heading keeps its XAML text.
                if (auxSofts.ToList().Count > 0)
                {
                    AuxSoftLabel.Text = auxSofts.ToList()[0].Attribute("Label").Value + ":";
                }

                foreach (var chk in auxSoftware)
                {
                    var chkb = new CheckBox();
                    chkb.Name = chk.Attribute("Name").Value;
                    chkb.Content = chk.Attribute("Caption").Value;
                    AuxSoft.Items.Add(chkb);

                    // IsChecked follows AuxialiarySoftware[Name], while IsEnabled follows the
                    // entry under the same name in PermanentAuxialiarySoftware.
                    chkb.SetBinding(ToggleButton.IsCheckedProperty, new Binding($"AuxialiarySoftware[{chkb.Name}]") {Source=DataContext});
                    chkb.SetBinding(IsEnabledProperty, new Binding($"PermanentAuxialiarySoftware[{chkb.Name}]") { Source=DataContext});

                }
            }
            catch (FileNotFoundException)
            {
            }
        }

        /// <summary>
        /// Adding options to bootstrapper.
        /// </summary>
		private void AddOptions()
        {
            try
            {
                // This deliberately reads the Preferences page, not Startup, so this list mirrors
                // the options shown on the preferences view.
                var checkboxes = from pg in XElement.Load(MelbelorBAThemeFile).Elements("Page")
                                 where pg.Attribute("Name").Value == "Preferences"
                                 from options in pg.Elements("Options")
                                 from chk in options.Elements("Checkbox")
                                 select chk;

                foreach (var cb in checkboxes)
                {
                    var element = new CheckBox();
                    element.Name = cb.Attribute("Name").Value;
                    element.SetBinding(ToggleButton.IsCheckedProperty,
                        new Binding($"AdditionalOptions[{element.Name}]") { Source = DataContext });
                    element.Content = cb.Attribute("Caption").Value;
                    Options.Items.Add(element);
                }
            }
            catch (FileNotFoundException)
            {
            }
        }
      
        /// <summary>
        /// Loading Shield icon
        /// </summary>
        private void Image_Loaded(object sender, RoutedEventArgs e)
        {
            // Load system message popup icon
            (sender as System.Windows.Controls.Image).Source
                = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Shield.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
