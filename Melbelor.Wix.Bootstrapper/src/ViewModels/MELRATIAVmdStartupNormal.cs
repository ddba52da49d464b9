/*
 * Drives the standard-setup startup screen. It exposes Burn variables through string and integer
 * indexers. Conflict checking is active only while the screen is shown: it is wired up when the
 * view loads and torn down when the user moves on.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Melbelor.Wix.Bootstrapper.Support;
using System;
using SetupType = Melbelor.Wix.Bootstrapper.Support.MELRATIATypes.SetupType;
using CurrentViewModelType = Melbelor.Wix.Bootstrapper.Support.MELRATIATypes.CurrentViewModelType;

namespace Melbelor.Wix.Bootstrapper.ViewModels
{
  public class MELRATIAVmdStartupNormal : MELRATIAVmdStartupBase
  {
    public RelayCommand ViewLoadedCommand { get; private set; }

    private Languages m_languages = new Languages();
    public Languages Languages => m_languages;

    public string this[string key]
    {
      get
      {
        // A package detected as already present reads as "True" whatever its Burn variable holds.
        if (AuxialiarySoftware[key] == bool.TrueString)
          return bool.TrueString;

        return Model.GetBurnVariableValue(key);
      }
      set
      {
        // The value is written and broadcast only when it differs, so reassigning the same value
        // raises no conflict check.
        if (Model.GetBurnVariableValue(key) != value)
        {
          Model.SetBurnVariableValue(key, value);
          // Passing the key as old value, and broadcasting, is what feeds OnPropertyChanged in the
          // base class.
          RaisePropertyChanged("Item[]", key, value, true);
        }
      }
    }

    public MELRATIAVmdStartupNormal()
    {
      SetupMode = SetupType.Standard;
      NextViewCommand = new RelayCommand(() => { OnNextViewCommand(); });
      
      // The conflict map is loaded before registering, so the first message already sees the full
      // map.
      ViewLoadedCommand = new RelayCommand(() =>
      {
        ReadConflictingPackages();
        Messenger.Default.Register<PropertyChangedMessage<string>>(this, OnPropertyChanged);
      });
    }

    public override void Cleanup()
    {
      // The registration is removed only if present, then base cleanup runs.
      if (SimpleIoc.Default.IsRegistered<MELRATIAVmdStartupNormal>())
      {
        SimpleIoc.Default.Unregister<MELRATIAVmdStartupNormal>();
      }

      base.Cleanup();
    }

    protected override void OnNextViewCommand()
    {
      base.OnNextViewCommand();
      // Unregistering stops conflict alerts once the user leaves this screen.
      Messenger.Default.Unregister<PropertyChangedMessage<string>>(this, OnPropertyChanged);

      // Any other setup mode leaves the current view unchanged.
      switch (SetupMode)
      {
        case SetupType.Standard:
          CurrentViewModelType = CurrentViewModelType.LicenseAgreement;
          break;
        case SetupType.Custom:
          CurrentViewModelType = CurrentViewModelType.Preferences;
          break;
      }
    }

  }

  public class Languages : MELRATIAVmdViewModelBase
  {
    /// <summary>
    /// Reads and writes a Burn variable as an integer, storing it as its decimal string.
    /// </summary>
    public int this[string key]
    {
      get {
        return Convert.ToInt32(Model.GetBurnVariableValue(key));
      }
      set
      {
        if (Convert.ToInt32(Model.GetBurnVariableValue(key)) != value)
        {
          Model.SetBurnVariableValue(key, value.ToString());
          // Raised without broadcasting, so language changes never reach the conflict check.
          RaisePropertyChanged("Item[]");
        }
      }
    }
  }

}
