using System;
using System.Linq;
using System.ServiceModel;

namespace Melbelor.QT.Common.Service
{
   /// <summary>
   /// Operations report success as bool; a transport failure shows up as a WCF exception on the
   /// caller, not as false.
   /// </summary>
   [ServiceContractAttribute()]
    public interface INQQussQuestionnaireService
    {

        [OperationContract()]
        bool TestConnection();

        /// <summary>
        /// Silent call from observer check the time
        /// </summary>
        [OperationContract()]
        DateTime GetSyncTime();
        /// <summary>
        /// Show a question on the client PC.
        /// This method should not block while the question is on screen, so the PC
        /// can continue logging behaviour.
        /// </summary>
        /// <param name="question">question to show</param>
        [OperationContract()]
        bool ShowQuestion(NQCQussQuestion question);

        /// <summary>
        /// Checks if the user has answered the question yet.
        /// </summary>
        /// <param name="bMoreAnswerExist">Flag to tell if there are still answer exists after the first returned</param>
        /// <returns>
        /// null if no answer received yet.
        /// otherwise the client's answer is returned.
        /// </returns>

        [OperationContract()]
        NQCQussAnswer GetAnswer(out bool bMoreAnswerExist);

        /// <summary>
        /// Reset the participant client. This removes the current question from screen
        /// and jumps back to the questionnaire entry page
        /// </summary>
        [OperationContract()]
        bool Reset();

        /// <summary>
        /// Sets the questionnaire font on the participant to match the observer's settings.
        /// </summary>
        [OperationContract()]
        bool UpdateUIStyle(NQCQussUISettings settings);
         
        [OperationContract()]
        bool Close();
        
    }
}
