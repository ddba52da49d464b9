namespace Melbelor.QT.SetupService
{
    /// <summary>
    /// The mode the questionnaire manager runs in; it decides which buttons the dialog offers.
    /// </summary>
    public enum ERunMode
    {
        /// <summary>
        /// The questionnaire is only set up and previewed.
        /// </summary>
        Standalone,
        /// <summary>
        /// Opened directly by the observer, closed with its own Close button.
        /// </summary>
        Direct,
        /// <summary>
        /// Setup of the questionnaire and the connection.
        /// </summary>
        Setup,
        /// <summary>
        /// Setup while questions are asked and answers collected.
        /// </summary>
        TimedSetup,
        /// <summary>
        /// Questions are asked and answers collected.
        /// </summary>
        CollectAnswer,
    }
}
