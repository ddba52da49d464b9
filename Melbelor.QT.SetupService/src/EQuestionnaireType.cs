namespace Melbelor.QT.SetupService
{
    /// <summary>
    /// How the questions of a questionnaire are sent to the participant.
    /// </summary>
    public enum EQuestionnaireType
    {
        /// <summary>
        /// One question asked at a time.
        /// </summary>
        MultiQuestionnare,
        /// <summary>
        /// The whole questionnaire at once.
        /// </summary>
        SingleQuestionAtOnce,
    }
}
