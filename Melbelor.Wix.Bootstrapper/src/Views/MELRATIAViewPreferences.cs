/*
 * Builds the preferences page at run time from the theme XML file that sits next to the running
 * assembly. When the view loads, the "Preferences" page of that file supplies option checkboxes,
 * location rows with a path box and a browse button, and shortcut checkboxes. Each generated
 * control binds by its XML Name to an indexed entry on the DataContext (AdditionalOptions,
 * AdditionalPaths or Shortcuts). Each of the three builders loads the file again. If the file is
 * missing, that builder adds nothing. The DataContext must be set before Loaded, because each
 * binding captures it as its Source when the control is created.
 */
namespace Melbelor.Wix.Bootstrapper.Views
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Xml;
    using System.Xml.Linq;
    using Melbelor.Wix.Bootstrapper.Support;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for MELRATIAViewPreferences.xaml
    /// </summary>
    public partial class MELRATIAViewPreferences : UserControl
    {
        /// <summary>
        /// Recomputed on each access, this path uses the folder of the executing assembly, not the
        /// current working directory.
        /// </summary>
        private static string MelbelorBAThemeFile => Path.Combine(new FileInfo(
                Assembly.GetExecutingAssembly().Location).Directory.ToString(),
                MELRATIATypes.defaultThemeFileName);

        /// <summary>
        /// Default constructor
        /// </summary>
		public MELRATIAViewPreferences()
		{
			InitializeComponent();
        }

        /// <summary>
        /// Click-event to browse for Install folder.
        /// </summary>
		private void BrowseBtn_Click(object sender, RoutedEventArgs e)
		{
            ShowFolderBrowserDialog(InstallPathBox);
        }

        /// <summary>
        /// shows the file browser dialog for a given location
        /// </summary>
        /// <param name="txtBox">the textbox containing the initial path</param>
        private void ShowFolderBrowserDialog(TextBox txtBox)
        {
            using (var folderDialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                // The description text comes from the resource key looked up from this control.
                // TryFindResource returns null when the key is not found.
                folderDialog.Description = TryFindResource("InstallFolderDlgDescription").ToString();
                // The dialog opens at whatever path the box currently holds.
                folderDialog.SelectedPath = txtBox.Text;
                folderDialog.ShowNewFolderButton = true;
                if (System.Windows.Forms.DialogResult.OK == folderDialog.ShowDialog())
                {
                    txtBox.Text = folderDialog.SelectedPath;
                    // Setting Text from code does not push the value to a TextBox binding with the
                    // default LostFocus trigger. UpdateSource writes the chosen folder to the
                    // source immediately, and the null check covers boxes that have no binding.
                    var bindingExpression = txtBox.GetBindingExpression(TextBox.TextProperty);
                    bindingExpression?.UpdateSource();
                }
            }
        }

        /// <summary>
        /// adding controls to the form
        /// </summary>
        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            // The controls are generated only once the view is in the tree, so DataContext is
            // available to serve as the binding source.
            AddUIControls();
        }

        /// <summary>
        /// Adding controls to the bootstrapper
        /// </summary>
        private void AddUIControls()
        {
            AddOptions();
            AddLocations();
            AddShortcuts();
        }
        /// <summary>
        /// Method to add the options to the options menu.
        /// </summary>
		private void AddOptions()
        {
            try
            {
                // This collects every Checkbox under any Options element of each Page whose Name
                // attribute is "Preferences". XElement.Load throws FileNotFoundException when the
                // theme file is absent, and that is caught below.
                var checkboxes = from pg in XElement.Load(MelbelorBAThemeFile).Elements("Page")
                                 where pg.Attribute("Name").Value == "Preferences"
                                 from options in pg.Elements("Options")
                                 from chk in options.Elements("Checkbox")
                                 select chk;

                foreach (var cb in checkboxes)
                {
                    var element = new CheckBox();
                    element.Name = cb.Attribute("Name").Value;
                    // For example, the name "Foo" gives the path "AdditionalOptions[Foo]", an
                    // indexer lookup on the DataContext. Because Source is fixed here, a later
                    // change of DataContext does not retarget this binding.
                    element.SetBinding(ToggleButton.IsCheckedProperty,
                        new Binding($"AdditionalOptions[{element.Name}]") { Source=DataContext});
                    element.Content = cb.Attribute("Caption").Value;
                    Options.Items.Add(element);
                }
            }
            catch (FileNotFoundException)
            {
            }
        }

        /// <summary>
        /// Method to add the locations menu.
        /// </summary>
		private void AddLocations()
        {
            try
            {
                var textboxes = from pg in XElement.Load(MelbelorBAThemeFile).Elements("Page")
                                where pg.Attribute("Name").Value == "Preferences"
                                from loc in pg.Elements("Locations")
                                from txtBx in loc.Elements("Textbox")
                                select txtBx;


                // Each Textbox element becomes one new auto-height grid row. The caption goes in
                // column 0, the path box in column 1 and the browse button in column 2.
                foreach (var txtBx in textboxes)
                {
                    var caption = new TextBlock() { Text = txtBx.Attribute("Caption").Value };
                    // add all elements to the same row.
                    caption.VerticalAlignment = VerticalAlignment.Center;
                    caption.Padding = new Thickness(0, 0, 0, 2);

                    // The XML Name serves both as the control name and as the key into
                    // AdditionalPaths.
                    var pathBox = new TextBox()
                    {
                        Name = txtBx.Attribute("Name").Value,
                        Margin = new Thickness(0, 4, 0, 4)
                    };
                    pathBox.SetBinding(TextBox.TextProperty,
                        new Binding($"AdditionalPaths[{pathBox.Name}]") {Source = DataContext });

                    // XamlWriter does not serialise event handlers, so the copy of BrowseBtn keeps
                    // its look but not its Click handler; a handler is attached here instead. The
                    // cast uses "as", so a clone of another type would be null.
                    var browseButton = CloneControl(BrowseBtn) as RadButton;
                    // pathBox is declared inside the loop, so each button opens the dialog for
                    // its own row's box.
                    browseButton.Click += (s, e) => { ShowFolderBrowserDialog(pathBox); };


                    RowDefinition rd = new RowDefinition()
                    {
                        Height = System.Windows.GridLength.Auto
                    };
                    // The row is added first so that the index computed below points at it.
                    locationsGrid.RowDefinitions.Add(rd);

                    locationsGrid.Children.Add(caption);
                    locationsGrid.Children.Add(pathBox);
                    locationsGrid.Children.Add(browseButton);

                    Grid.SetColumn(caption, 0);
                    Grid.SetColumn(pathBox, 1);
                    Grid.SetColumn(browseButton, 2);

                    // The row index is the row count minus one after the add. For example, if the
                    // grid already defines one row, the first generated row gets index 1, and the
                    // second gets index 2.
                    Grid.SetRow(caption, locationsGrid.RowDefinitions.Count() - 1);
                    Grid.SetRow(pathBox, locationsGrid.RowDefinitions.Count() - 1);
                    Grid.SetRow(browseButton, locationsGrid.RowDefinitions.Count() - 1);
                }
            }
            catch (FileNotFoundException)
            {
            }
        }

        /// <summary>
        /// Method to add shortcuts.
        /// </summary>
		private void AddShortcuts()
        {
            try
            {
                // This has the same shape as AddOptions, but it reads Checkbox elements under
                // Shortcuts and binds them to Shortcuts[Name].
                var checkboxes = from pg in XElement.Load(MelbelorBAThemeFile).Elements("Page")
                                 where pg.Attribute("Name").Value == "Preferences"
                                 from options in pg.Elements("Shortcuts")
                                 from chk in options.Elements("Checkbox")
                                 select chk;

                foreach (var cb in checkboxes)
                {
                    var element = new CheckBox();
                    element.Name = cb.Attribute("Name").Value;
                    element.SetBinding(ToggleButton.IsCheckedProperty,
                        new Binding($"Shortcuts[{element.Name}]") {Source = DataContext });
                    element.Content = cb.Attribute("Caption").Value;
                    Shortcuts.Items.Add(element);
                }
            }
            catch (FileNotFoundException)
            {
            }
        }

        /// <summary>
        /// Xaml deepcopy of anny object normally used to clone RadButton.
        /// Typesafety is needed afterwards
        /// </summary>
        /// <param name="controlToClone"></param>
        /// <returns></returns>
        private object CloneControl(object controlToClone)
        {
            // The deep copy is made by a round trip: the control is serialised to a XAML string
            // and parsed back into a new object tree. The result is typed as object, and the
            // caller casts it.
            string savedControl = XamlWriter.Save(controlToClone);
            var stringReader = new System.IO.StringReader(savedControl);
            var xmlReader = XmlReader.Create(stringReader);
            return XamlReader.Load(xmlReader);
        }
    }
}
