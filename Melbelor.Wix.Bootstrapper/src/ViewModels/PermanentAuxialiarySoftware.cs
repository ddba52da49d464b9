/*
 * Holds per-key yes/no flags in memory only, not in Burn variables. An unknown key reads as true.
 * Each set adds or overwrites the entry and raises a change for the whole indexer, even when the
 * value is unchanged.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;

namespace Melbelor.Wix.Bootstrapper.ViewModels
{
    public class PermanentAuxialiarySoftware : MELRATIAVmdViewModelBase
    {
        private Dictionary<string, bool> m_permAuxSoft = new Dictionary<string, bool>();
        public bool this[string key]
        {
            get
            {
                if (!m_permAuxSoft.ContainsKey(key))
                {
                    return true;
                }
                return m_permAuxSoft[key];
            }

            set
            {
                if (m_permAuxSoft.ContainsKey(key))
                {
                    m_permAuxSoft[key] = value;
                }
                else
                {
                    m_permAuxSoft.Add(key, value);
                }               
                RaisePropertyChanged("Item[]");
            }
        }
    }
}
