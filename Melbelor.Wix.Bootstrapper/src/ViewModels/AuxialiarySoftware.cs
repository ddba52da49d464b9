/*
 * Binds Burn string variables by key. A changed value is written to the engine, and the indexer
 * change is also broadcast through the messenger, with the key passed in the old-value slot.
 */
using GalaSoft.MvvmLight;

namespace Melbelor.Wix.Bootstrapper.ViewModels
{
    public class AuxialiarySoftware : MELRATIAVmdViewModelBase
    {
        public string this[string key]
        {
            get
            {
                return Model.GetBurnVariableValue(key);
            }

            set
            {
                if (Model.GetBurnVariableValue(key) == value)
                    return;

                Model.SetBurnVariableValue(key, value);
                RaisePropertyChanged("Item[]", key, value, true);
            }
        }
    }
}
