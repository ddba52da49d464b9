/*
 * Builds the shared state behind the startup screens: which auxiliary packages Burn already
 * detected as installed, and which checkbox packages conflict with each other. Each instance
 * subscribes to package detection when it is constructed, and detection results flip flags in the
 * two auxiliary-software tables. ReadConflictingPackages must run before OnPropertyChanged is
 * useful, because the conflict and caption maps start empty. After that, every broadcast "Item[]"
 * change is checked against the conflict map, and an alert names both packages when two
 * conflicting options are both "True".
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Melbelor.Wix.Bootstrapper.Support;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CurrentViewModelType = Melbelor.Wix.Bootstrapper.Support.MELRATIATypes.CurrentViewModelType;
using System.IO;
using System.Xml.Linq;

namespace Melbelor.Wix.Bootstrapper.ViewModels
{
  public abstract class MELRATIAVmdStartupBase : MELRATIAVmdViewModelBase
  {
    /// <summary>
    /// Maps a checkbox name to the names listed in its Conflicting children, for example "A" -&gt;
    /// ["B", "C"].
    /// </summary>
    private Dictionary<string, List<string>> m_conflictingPackages = new Dictionary<string, List<string>>();
    /// <summary>
    /// Maps a checkbox name to its Caption, so alerts show readable names rather than Burn variable
    /// names.
    /// </summary>
    private Dictionary<string, string> m_dicNameCaption = new Dictionary<string, string>();
    private AuxialiarySoftware m_auxSoftware = new AuxialiarySoftware();
    public AuxialiarySoftware AuxialiarySoftware => m_auxSoftware;

    private PermanentAuxialiarySoftware m_permAuxSoft = new PermanentAuxialiarySoftware();
    public PermanentAuxialiarySoftware PermanentAuxialiarySoftware => m_permAuxSoft;

    public MELRATIAVmdStartupBase()
    {
      Model.BootstrapperApplication.DetectPackageComplete += OnDetectPackageComplete;
    }

    protected void ReadConflictingPackages()
    {
      m_dicNameCaption.Clear();
      m_conflictingPackages.Clear();
      try
      {
          // A missing theme file is caught below, which leaves both maps empty so no conflict
          // alerts ever appear.
          XElement xmlFile = XElement.Load(MelbelorBAThemeFile);
          var checkboxes = from page in xmlFile.Elements("Page")
                           where page.Attribute("Name").Value == "Startup"
                           from auxSft in page.Elements("AuxSoftware")
                           from chk in auxSft.Elements("Checkbox")
                           select chk;

          foreach (var chk in checkboxes)
          {
            // Dictionary.Add throws on a repeated name, so checkbox names under the Startup page
            // must be unique.
            m_dicNameCaption.Add(chk.Attribute("Name").Value, chk.Attribute("Caption").Value);
          }

          var pckConf = from page in xmlFile.Elements("Page")
                        where page.Attribute("Name").Value == "Startup"
                        from auxSft in page.Elements("AuxSoftware")
                        from chk in auxSft.Elements("Checkbox")
                        from conf in chk.Elements("Conflicting")
                        select conf;

          foreach(var conf in pckConf)
          {
            // The first Conflicting element under a checkbox creates that checkbox's list. Later
            // ones append to the same list.
            if (!m_conflictingPackages.ContainsKey(conf.Parent.Attribute("Name").Value))
            {
              var lstConflicts = new List<string>();
              lstConflicts.Add(conf.Attribute("Name").Value);
              m_conflictingPackages.Add(conf.Parent.Attribute("Name").Value, lstConflicts);
            }
            else
            {
              m_conflictingPackages.Where(i => (i.Key == conf.Parent.Attribute("Name").Value))
                                   .Single().Value.Add(conf.Attribute("Name").Value);
            }
          }
        }
      catch (FileNotFoundException)
      {      
      }
    }

    protected void OnDetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
    {
      var pck = BootstrapperData.Data.Packages.Find(p => p.Id == e.PackageId);

      // Maintenance clears a permanent flag only for packages marked Permanent. The normal branch
      // below clears it for any package that is present.
      if (CurrentViewModelType == CurrentViewModelType.StartupMaintenance)
      {
        //Get the PackageId and State. If the Id represents one of the legacy software and
        //it's state is PRESENT, turn to true the corresponding AuxialiarySoftware auxiliary variable.
        if (Model.BurnVariableExist(pck.Description) &&
            AuxialiarySoftware[pck.Description] == bool.FalseString && 
            e.State == PackageState.Present)
        {
          AuxialiarySoftware[pck.Description] = bool.TrueString;
        }

        if (!String.IsNullOrEmpty(pck.Description) &&
            PermanentAuxialiarySoftware[pck.Description] &&
            e.State == PackageState.Present && pck.Permanent)
        {
          PermanentAuxialiarySoftware[pck.Description] = false;
        }
      }

      if (CurrentViewModelType == CurrentViewModelType.StartupNormal)
      {
        //Get the PackageId and State. If the Id represents one of the legacy software and
        //it's state is PRESENT, turn to true the corresponding AuxialiarySoftware auxiliary variable.
        if (Model.BurnVariableExist(pck.Description) &&
            AuxialiarySoftware[pck.Description] == bool.FalseString &&
            e.State == PackageState.Present)
        {
          AuxialiarySoftware[pck.Description] = bool.TrueString;
        }

        if (!String.IsNullOrEmpty(pck.Description) &&
            PermanentAuxialiarySoftware[pck.Description] &&
            e.State == PackageState.Present)
        {
          PermanentAuxialiarySoftware[pck.Description] = false;
        }
      }
    }

    /// <summary>
    /// The indexer setter passes the variable name as OldValue, so OldValue here is the key that
    /// changed, not its previous value.
    /// </summary>
    protected void OnPropertyChanged(PropertyChangedMessage<string> propertyDetails)
    {
      if (propertyDetails.PropertyName == "Item[]")
      {        
        var pck = m_conflictingPackages.SingleOrDefault(i => i.Key == propertyDetails.OldValue);

        // SingleOrDefault returns a default pair with a null key when the name has no conflicts,
        // and this check skips that case.
        if (!pck.Equals(default(KeyValuePair<string, List<string>>)))
        {
          foreach (string val in pck.Value)
          {
            // Example: with "A" conflicting with "B", setting A to "True" while B is already
            // "True" shows one alert naming both captions.
            if (Model.GetBurnVariableValue(propertyDetails.OldValue) == bool.TrueString &&
                Model.GetBurnVariableValue(val) == bool.TrueString)
            {
              // Both names need a Checkbox caption entry, or Single throws.
              string strModName = m_dicNameCaption.Single(i => i.Key == propertyDetails.OldValue).Value;
              string strModName2 = m_dicNameCaption.Single(i => i.Key == val).Value;
              DialogService.ShowAlertMessage("Package " + strModName + " might conflict with " +
                                             strModName2 + ". Consider using only one of these packages.", null);
            }
          }
        }
      }
    }
  }
}
