/*
 * Binds views to installer variables by key through a string indexer that reads and writes them on
 * the model.
 */
using Melbelor.Wix.Bootstrapper.Support;

namespace Melbelor.Wix.Bootstrapper.ViewModels
{
    public class AdditionalFoldersPaths : MELRATIAVmdViewModelBase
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
                // Item[] refreshes every indexer binding, not one key.
                RaisePropertyChanged("Item[]");
            }
        }
    }
}
