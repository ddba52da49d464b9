using System.Collections.Generic;
using System.Drawing;

namespace Melbelor.QT.Common.Service
{
    /// <summary>
    /// Called by a question control whenever its answer changes, so the owner can check Valid.
    /// </summary>
    public delegate void ValidateAction();

    /// <summary>
    /// Common face of the controls that show one question and take its answer.
    /// </summary>
    public interface INQQussQuestionControl
    {
        /// <summary>
        /// The answer as text
        /// </summary>
        string AnswerText { get; }

        /// <summary>
        /// The chosen position from 1, or -1 when there is none
        /// </summary>
        int AnswerNumber { get; }

        /// <summary>
        /// The chosen texts where several values can be chosen, otherwise null
        /// </summary>
        List<string> AnswerList { get; }

        /// <summary>
        /// True once the answer can be sent
        /// </summary>
        bool Valid { get; }

        Font TitleFont { set; }

        Font GeneralFont { set; }

        /// <summary>
        /// Validation function called on every change of the answer
        /// </summary>
        ValidateAction ValidateEvent { set; }
    }
}
