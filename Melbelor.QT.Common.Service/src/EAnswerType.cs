namespace Melbelor.QT.Common.Service
{
    /// <summary>
    /// type of answer of a question
    /// </summary>
    public enum EAnswerType : int
    {
        /// <summary>
        /// The numeric values go into XML and over the wire, so reordering or renumbering breaks
        /// saved lists and older peers.
        /// </summary>
        eUndefined = 0,
        eLikertScale = 1,
        eMultiChoise = 2,
        eMultiChoiseMore = 3,
        eOpenended = 4,
        eEmoteIcons = 5,
    }
}
