/*
 * Fills the startup view, when it loads, with a language selector and optional-software checkboxes
 * read from the Startup page of an XML theme file, and binds them to the view's DataContext.
 * AddLanguage runs first, then AddAuxSoftware; each reloads the theme file and skips its controls
 * if the file is missing. Other load errors propagate. Bindings use DataContext as an explicit
 * source, so it must already be set when the view loads.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace Melbelor.Wix.Bootstrapper.Views
{
    /// <summary>
    /// Interaction logic for MELRATIAViewStartupNormal.xaml
    /// </summary>
    public partial class MELRATIAViewStartupNormal : UserControl
    {
        private static string MelbelorBAThemeFile
        {
            // Recomputed on every access, so the file is always looked up in the executing
            // assembly's directory.
            get => Path.Combine(new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.ToString(), 
                Support.MELRATIATypes.defaultThemeFileName);
        }

        public MELRATIAViewStartupNormal()
        {
            InitializeComponent();
        }

        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            AddUIControls();
        }

        private void AddUIControls()
        {
            AddLanguage();
            AddAuxSoftware();
        }

        private void AddLanguage()
        {
            try
            {
                // Every Page element must carry a Name attribute, because its value is read
                // without a null check before being compared with Startup.
                var doc = XElement.Load(MelbelorBAThemeFile);
                var posLang = from pg in doc.Elements("Page")
                              where pg.Attribute("Name").Value == "Startup"
                              from lng in pg.Elements("Language")
                              select lng;
                // Items are added only when the Startup page has at least one Language element;
                // ComboBoxItem entries from every Language element are listed in document order.
                if (posLang.Count() > 0)
                {
                    var datItm = from pg in doc.Elements("Page")
                                 where pg.Attribute("Name").Value == "Startup"
                                 from lng in pg.Elements("Language")
                                 from cmbItm in lng.Elements("ComboBoxItem")
                                 select cmbItm;
                    foreach (XElement d in datItm)
                    {
                        Telerik.Windows.Controls.RadComboBoxItem item = new Telerik.Windows.Controls.RadComboBoxItem();
                        item.Content = d.Value;
                        LngSelection.Items.Add(item);
                    }
                    // The first Language element's Name becomes the indexer key, e.g. Name="en"
                    // gives the path Languages[en], and the value there drives the selected index.
                    string languageName = posLang.FirstOrDefault().Attribute("Name").Value;
                    var selNdx = new System.Windows.Data.Binding($"Languages[{languageName}]");
                    selNdx.Source = DataContext;
                    BindingOperations.SetBinding(LngSelection, Telerik.Windows.Controls.RadComboBox.SelectedIndexProperty, selNdx);
                }
            }
            catch (FileNotFoundException)
            {
                /*
                 * Do Nothing.  Theme file is optional and user may opt to create the layout
                 * for the Setup Bootstrapper themselves without theme or UI controls that
                 * require theme.
                 */
            }

        }

        private void AddAuxSoftware()
        {
            try
            {
                var doc = XElement.Load(MelbelorBAThemeFile);
                var chekBoxes = from pg in doc.Elements("Page")
                                where pg.Attribute("Name").Value == "Startup"
                                from auxSft in pg.Elements("AuxSoftware")
                                from chk in auxSft.Elements("Checkbox")
                                select chk;
                // Checkboxes come from every AuxSoftware node, but the label comes only from the
                // first node with a Label attribute, e.g. Label="Extras" shows "Extras:".
                var auxSofts = (from pg in doc.Elements("Page")
                                where pg.Attribute("Name").Value == "Startup"
                                from auxSft in pg.Elements("AuxSoftware")
                                where auxSft.Attribute("Label") != null
                                select auxSft).ToList();
                if (auxSofts.Count > 0)
                {
                    // Requires that there is only one AuxSoftware node in Startup page.  It is not possible to present more than one
                    // lavel at the same time.  In fact, if more than one was specified, this code will be using the first one.
                    this.AuxSoftLabel.Text = $"{auxSofts[0].Attribute("Label").Value}:";
                }
                foreach (XElement d in chekBoxes)
                {
                    CheckBox chkBox = new CheckBox();
                    // Each Checkbox element needs Name and Caption attributes; the Name keys both
                    // bindings below and must be valid as a WPF element name.
                    chkBox.Name = d.Attribute("Name").Value;
                    chkBox.Content = d.Attribute("Caption").Value;
                    // Subscribing before IsEnabled is bound means a false value delivered when
                    // that binding is set still produces the tooltip.
                    chkBox.IsEnabledChanged += box_IsEnabledChanged;
                    AuxSoft.Items.Add(chkBox);

                    // IsChecked binds to the DataContext's default indexer by checkbox name, and
                    // IsEnabled to the PermanentAuxialiarySoftware indexer with the same key.
                    var chkBinding = new System.Windows.Data.Binding($"[{chkBox.Name}]");
                    chkBinding.Source = DataContext;
                    BindingOperations.SetBinding(chkBox, CheckBox.IsCheckedProperty, chkBinding);

                    var isActiveBinding = new System.Windows.Data.Binding($"PermanentAuxialiarySoftware[{chkBox.Name}]");
                    isActiveBinding.Source = DataContext;
                    BindingOperations.SetBinding(chkBox, CheckBox.IsEnabledProperty, isActiveBinding);
                }
            }
            catch (FileNotFoundException)
            {
            }
        }
        private void box_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            // Only a change to disabled adds the tooltip; ShowOnDisabled is needed because WPF
            // hides tooltips on disabled elements by default.
            if ((bool)e.NewValue == false)
            {
                ToolTip tool_tip = new ToolTip();
                tool_tip.Content = $"{chk.Content} is already installed.";
                ToolTipService.SetToolTip(chk, tool_tip);
                ToolTipService.SetShowOnDisabled(chk, true);
            }
        }
    }
}
