using System;
using System.ServiceModel;
using Melbelor.QT.Common.Service;

namespace Melbelor.QT.SetupService
{
    /// <summary>
    /// Observer side of the link to the participant PC: a WCF client of
    /// INQQussQuestionnaireService.
    /// </summary>
    public class NQCQsesNetworkControl
    {
        #region Constants
        /// <summary>
        /// Path of the service on the participant PC
        /// </summary>
        public const string ServicePath = "QuestionnaireService";
        #endregion

        #region Members
        private ChannelFactory<INQQussQuestionnaireService> m_factory;
        private INQQussQuestionnaireService m_channel;
        #endregion

        #region Connection
        /// <summary>
        /// The binding both PCs use. The timeouts are short, so that an absent PC doesn't stall
        /// the observer.
        /// </summary>
        public static NetTcpBinding CreateBinding()
        {
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            binding.OpenTimeout = TimeSpan.FromSeconds(2);
            binding.SendTimeout = TimeSpan.FromSeconds(5);
            binding.ReceiveTimeout = TimeSpan.FromSeconds(5);
            binding.CloseTimeout = TimeSpan.FromSeconds(1);
            return binding;
        }

        /// <summary>
        /// Address of the service on a computer and port
        /// </summary>
        public static Uri CreateAddress(string strComputer, int nPort)
        {
            return new Uri(string.Format("net.tcp://{0}:{1}/{2}", strComputer, nPort, ServicePath));
        }

        /// <summary>
        /// Builds the channel to the participant PC.
        /// </summary>
        /// <returns>false when no channel can be built to that computer and port</returns>
        public bool Connect(string strComputer, int nPort)
        {
            Disconnect();
            try
            {
                this.m_factory = new ChannelFactory<INQQussQuestionnaireService>(CreateBinding(),
                    new EndpointAddress(CreateAddress(strComputer, nPort)));
                this.m_channel = this.m_factory.CreateChannel();
                return true;
            }
            catch (Exception)
            {
                // Besides a bad address, Mono's channel reaches the PC at once and fails here
                // when it doesn't answer.
                Disconnect();
                return false;
            }
        }

        /// <summary>
        /// Drops the channel and its factory; TestConnection is false until Connect.
        /// </summary>
        public void Disconnect()
        {
            if (this.m_channel != null)
            {
                ((ICommunicationObject)this.m_channel).Abort();
                this.m_channel = null;
            }
            if (this.m_factory != null)
            {
                this.m_factory.Abort();
                this.m_factory = null;
            }
        }

        /// <summary>
        /// Asks the participant PC whether it answers.
        /// </summary>
        /// <returns>false, not an exception, when it doesn't</returns>
        public bool TestConnection()
        {
            INQQussQuestionnaireService channel = this.m_channel;
            if (channel == null)
            {
                return false;
            }
            try
            {
                return channel.TestConnection();
            }
            catch (Exception)
            {
                // A failed call leaves the channel faulted; Connect builds a new one.
                ((ICommunicationObject)channel).Abort();
                return false;
            }
        }
        #endregion

        #region Service calls
        public NQCQussAnswer GetAnswer(out bool bMoreAnswerExist)
        {
            return this.m_channel.GetAnswer(out bMoreAnswerExist);
        }

        public DateTime GetSyncTime()
        {
            return this.m_channel.GetSyncTime();
        }

        public bool ShowQuestion(NQCQussQuestion question)
        {
            return this.m_channel.ShowQuestion(question);
        }

        public bool Reset()
        {
            return this.m_channel.Reset();
        }

        public bool UpdateUIStyle(NQCQussUISettings settings)
        {
            return this.m_channel.UpdateUIStyle(settings);
        }
        #endregion
    }
}
