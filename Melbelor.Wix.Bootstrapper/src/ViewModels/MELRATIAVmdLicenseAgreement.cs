/*
 * Backs the license-agreement page of the setup wizard. Its constructor limits Telerik's document
 * formats to RTF, wires the back command and starts a worker task. That task reads the license RTF
 * file from beside the running assembly, recolours its text and publishes it through EulaDocument.
 * A missing or unreadable file yields a document holding a short message instead. AgreedToLicense
 * gates CanInstall, and stepping back picks the previous page from the setup mode.
 */
using System;
using System.Windows;
using Telerik.Windows.Documents.UI.Extensibility;
using Microsoft.Practices.ServiceLocation;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Command;
using System.IO;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Rtf;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Controls;
using System.Reflection;
using Melbelor.Wix.Bootstrapper.Support;

namespace Melbelor.Wix.Bootstrapper.ViewModels
{
    public class MELRATIAVmdLicenseAgreement : MELRATIAVmdInstallBase
    {
        private bool m_agreedToLicense;
        /// <summary>
        /// Starts as an empty document so the view has something to bind before the background load
        /// replaces it through EulaDocument.
        /// </summary>
        private RadDocument m_eulaDocument = new RadDocument();

        public MELRATIAVmdLicenseAgreement()
        {
            // Points Telerik's composition catalog at the RTF provider only, turns off automatic
            // loading of format providers and registers an RTF provider by hand, so the manager
            // holds just that provider without loading others on its own.
            RadCompositionInitializer.Catalog = new TypeCatalog(typeof(RtfFormatProvider));
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new RtfFormatProvider());

            PreviousViewCommand = new RelayCommand(() => 
            {
                OnPreviousViewCommand();
            });

            // The EULA is read on a worker task so the constructor returns at once; the view first
            // shows the empty document and later gets the loaded one through EulaDocument.
            TaskFactory taskFactory = new TaskFactory();
            taskFactory.StartNew(() =>
            {
                this.LoadEulaDocument();
            });
        }

        public bool AgreedToLicense
        {
            get
            {
                return m_agreedToLicense;
            }

            set
            {
                if (m_agreedToLicense == value)
                {
                    return;
                }

                var oldValue = m_agreedToLicense;
                m_agreedToLicense = value;
                // Passing true also broadcasts a PropertyChangedMessage<bool> with the old and new
                // values through the MVVM Light messenger, besides the normal PropertyChanged
                // event.
                RaisePropertyChanged(() => AgreedToLicense, oldValue, value, true);
            }
        }

        public RadDocument EulaDocument
        {
            get { return m_eulaDocument; }
            set
            {
                if (m_eulaDocument == value)
                {
                    return;
                }

                m_eulaDocument = value;
                RaisePropertyChanged(() => EulaDocument);
            }
        }

        private static string MelbelorBALicenseFile
        {
            get
            {
                // Resolved against the folder of the running assembly rather than the current
                // directory, so the license file must sit beside the bootstrapper assembly under
                // the default license file name.
                return System.IO.Path.Combine(new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.ToString(), MELRATIATypes.defaultLicenseFileName);
            }
        }

        public override void Cleanup()
        {
            // Guarded by IsRegistered so Unregister is only attempted while this type is
            // registered in the default container.
            if (SimpleIoc.Default.IsRegistered<MELRATIAVmdLicenseAgreement>())
            {
                SimpleIoc.Default.Unregister<MELRATIAVmdLicenseAgreement>();
            }
            base.Cleanup();
        }

        protected override void OnPreviousViewCommand()
        {
            base.OnPreviousViewCommand();
            // Standard setups step back to the normal startup page and custom setups to the
            // preferences page; any other SetupMode leaves CurrentViewModelType as it was.
            switch (SetupMode)
            {
                case MELRATIATypes.SetupType.Standard:
                    CurrentViewModelType = MELRATIATypes.CurrentViewModelType.StartupNormal;
                    break;
                case MELRATIATypes.SetupType.Custom:
                    CurrentViewModelType = MELRATIATypes.CurrentViewModelType.Preferences;
                    break;
            }
        }

        protected override bool CanInstall()
        {
            // Install stays blocked until AgreedToLicense is true, in addition to whatever the
            // base class requires.
            return base.CanInstall() && AgreedToLicense;
        }

        private void LoadEulaDocument()
        {
            Stream stream = null;
            // Built apart and handed to the view only when complete, so this worker task never
            // changes the document the view shows.
            RadDocument document = new RadDocument();
            try
            {
                // A missing file raises FileNotFoundException here and leads to the payload hint
                // below; failures in Import or in recolouring lead to the generic message.
                stream = new FileStream(MelbelorBALicenseFile, FileMode.Open, FileAccess.Read);
                IDocumentFormatProvider rtfFormatProvider = new RtfFormatProvider();
                document = rtfFormatProvider.Import(stream);

                document.LayoutMode = DocumentLayoutMode.Paged;
                ChangeEULATextColor(document);

            }
            catch (FileNotFoundException)
            {
                // On failure the message is inserted into the document built so far.
                RadDocumentEditor editorDocumentt = new RadDocumentEditor(document);
                editorDocumentt.Insert("[Include license.rtf file as a payload in your Bundle to show license agreement here.]");
            }
            catch (Exception)
            {
                RadDocumentEditor editorDocumentt = new RadDocumentEditor(document);
                editorDocumentt.Insert("End-User License Agreement could not be loaded.");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
            // Assigned last, after the stream is closed, so the view receives one finished
            // document whether loading worked or not; the assignment runs on the worker task's
            // thread.
            EulaDocument = document;
        }

        private void ChangeEULATextColor(RadDocument document)
        {
            // The colour change applies to the selection, so selecting everything first recolours
            // every run; the selection is cleared afterwards so the view does not open with all
            // text highlighted.
            RadDocumentEditor editorDocument = new RadDocumentEditor(document);
            //Select all text in document.
            editorDocument.Document.Selection.SelectAll();
            //Change text color.
            System.Windows.Media.Color textColor =
                System.Windows.Media.Color.FromArgb(
                    MELRATIATypes.TextColor.alfa,
                    MELRATIATypes.TextColor.red,
                    MELRATIATypes.TextColor.green,
                    MELRATIATypes.TextColor.blue);
            editorDocument.ChangeForeColor(textColor);
            //Clear selection.
            editorDocument.Document.Selection.Clear();
        }
    }
}
