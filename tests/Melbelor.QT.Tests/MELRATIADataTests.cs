/*
 * Tests the reader of the bootstrapper application data file by writing an XML file where the
 * reader looks for it, building a reader, and checking the bundle it parsed. xUnit creates a new
 * instance for each test and disposes it afterwards, so each test starts by writing its own file
 * and Dispose deletes it.
 */
using System;
using System.IO;
using System.Linq;
using Melbelor.Wix.Bootstrapper;
using Melbelor.Wix.Bootstrapper.Support;
using Xunit;

namespace Melbelor.QT.Tests
{
    /// <summary>
    /// Writes Burn's BootstrapperApplicationData.xml beside the test assembly and reads it back.
    /// </summary>
    public class MELRATIADataTests : IDisposable
    {
        private static void WriteDataFile(string body)
        {
            // Wraps the body in the root element with the namespace the reader expects, plus a
            // fixed bundle properties element whose DisplayName becomes the bundle name.
            File.WriteAllText(MELRATIAData.DefaultDataFile.FullName,
                "<BootstrapperApplicationData xmlns=\"" + MELRATIATypes.defaultBAXmlNamespace + "\">" +
                "<WixBundleProperties DisplayName=\"Demo Suite\" LogPathVariable=\"WixBundleLog\" PerMachine=\"yes\" />" +
                body + "</BootstrapperApplicationData>");
        }

        public void Dispose()
        {
            MELRATIAData.DefaultDataFile.Delete();
        }

        [Fact]
        public void ReadsBundleConditionsAndPackagesInOrder()
        {
            WriteDataFile(
                "<WixBalCondition Condition=\"VersionNT &gt;= v6.1\" Message=\"Windows 7 or later is needed.\" />" +
                "<WixPackageProperties Package=\"NetFx48\" PackageType=\"Exe\" Permanent=\"yes\" Vital=\"yes\" DisplayInternalUI=\"no\" Version=\"4.8.3761\" />" +
                "<WixPackageProperties Package=\"DemoApp\" PackageType=\"Msi\" Permanent=\"no\" Vital=\"no\" DisplayInternalUI=\"no\" Version=\"1.2.3.0\" />");

            MELRATIAData.Bundle bundle = new MELRATIAData().Data;

            Assert.Equal("Demo Suite", bundle.Name);
            // The escaped &gt; in the attribute is read back as >, and each condition pairs its
            // condition text (Key) with its message (Value).
            Assert.Equal(new[] { "VersionNT >= v6.1: Windows 7 or later is needed." }, bundle.BalConditions.Select(c => $"{c.Key}: {c.Value}"));
            // Packages keep the order of the document; "Exe"/"Msi" print as EXE/MSI, and yes/no
            // print as True/False.
            Assert.Equal(
                new[] { "NetFx48 EXE True True 4.8.3761", "DemoApp MSI False False 1.2.3.0" },
                bundle.Packages.Select(p => $"{p.Id} {p.Type} {p.Permanent} {p.Vital} {p.Version}"));
        }

        [Fact]
        public void PackageWithoutPackageAttributeRejectsTheFile()
        {
            WriteDataFile("<WixPackageProperties PackageType=\"Msi\" Permanent=\"no\" Vital=\"yes\" DisplayInternalUI=\"no\" Version=\"1.0.0\" />");

            // Assert.Throws matches the exact type Exception, not a subclass of it.
            Assert.Throws<Exception>(() => new MELRATIAData());
        }
    }
}
