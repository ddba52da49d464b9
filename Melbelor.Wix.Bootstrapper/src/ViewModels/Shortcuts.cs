/*
 * Gives views keyed access to installer variables through a string indexer backed by the model.
 */
using Melbelor.Wix.Bootstrapper.Support;

namespace Melbelor.Wix.Bootstrapper.ViewModels
{
    public class Shortcuts : MELRATIAVmdViewModelBase
    {
        public string this[string key]
        {
            get
            {
                return Model.GetBurnVariableValue(key);
            }
            set
            {
                // Equal values return early, so no write or change notice happens.
                if (Model.GetBurnVariableValue(key) == value)
                    return;

                Model.SetBurnVariableValue(key, value);
                RaisePropertyChanged("Item[]");
            }
        }
    }
}
