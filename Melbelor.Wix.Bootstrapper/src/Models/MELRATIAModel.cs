/*
 * Wraps the Burn bootstrapper application so view models can plan and apply an action, write to
 * the engine log and read or write the engine's string variables. PlanAction must run before
 * ApplyAction. HWnd should be set before applying, because Apply receives it as the owner window
 * handle. FinalResult and PlannedAction only store what callers put in them.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;

namespace Melbelor.Wix.Bootstrapper.Models
{
    public class MELRATIAModel
    {
        public BootstrapperApplication BootstrapperApplication { get; private set; }
        public Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Command Command { get { return BootstrapperApplication.Command; } }
        public int FinalResult { get; set; }
        public LaunchAction PlannedAction { get; set; }
        public IntPtr HWnd { get; set; }
        /// <summary>
        /// Returns null when the bundle defines no layout directory variable, and the formatted
        /// value otherwise.
        /// </summary>
        public string LayoutDirectory
        {
            get
            {
                if (!BurnVariableExist("WixBundleLayoutDirectory"))
                    return null;

                return GetBurnVariableValue("WixBundleLayoutDirectory");
            }

            set
            {
                SetBurnVariableValue("WixBundleLayoutDirectory", value);
            }
        }

        public MELRATIAModel(BootstrapperApplication bootstrapperApplication)
        {
            BootstrapperApplication = bootstrapperApplication;
        }

        public void PlanAction(LaunchAction action)
        {
            PlannedAction = action;
            BootstrapperApplication.Engine.Plan(action);
        }

        public void ApplyAction()
        {
            BootstrapperApplication.Engine.Apply(HWnd);
        }

        public void LogMessage(LogLevel level, string message)
        {
            BootstrapperApplication.Engine.Log(level, message);
        }
        /// <summary>
        /// A null name is answered false without asking the engine.
        /// </summary>
        public bool BurnVariableExist(string variableName)
        {
            return variableName != null
                && BootstrapperApplication.Engine.StringVariables.Contains(variableName);
        }

        /// <summary>
        /// Unlike BurnVariableExist, a missing name yields readable placeholder text rather than
        /// null, so a bound control shows it. A found value is passed through FormatString, which
        /// expands any variable references it contains.
        /// </summary>
        public string GetBurnVariableValue(string variableName)
        {
            if (!BootstrapperApplication.Engine.StringVariables.Contains(variableName))
                return "[Burn variable not found. Define it in your Bundle.wxs]";

            return BootstrapperApplication.Engine.FormatString(BootstrapperApplication.Engine.StringVariables[variableName]);
        }

        public void SetBurnVariableValue(string variableName, string value)
        {
            BootstrapperApplication.Engine.StringVariables[variableName] = value;
        }
    }
}
