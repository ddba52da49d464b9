/*
 * Exposes Burn string variables to bindings by key. A set writes the engine variable only when the
 * formatted current value differs, then raises a change for the whole indexer.
 */
using GalaSoft.MvvmLight;

namespace Melbelor.Wix.Bootstrapper.ViewModels
{
    public class AdditionalOptions : MELRATIAVmdViewModelBase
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
                RaisePropertyChanged("Item[]");
            }
        }
    }
}
