/*
 * Loads the bootstrapper application data file that sits beside the running assembly and turns its
 * XML into a Bundle value holding bundle-wide settings, display conditions and a list of packages.
 * The constructor opens the file, and ParseBundleFromStream builds an XPath document from it and
 * hands the root to ParseBundleFromXml. That method reads the bundle properties node, then calls
 * ParseBalConditionsFromXml and ParsePackagesFromXml. Each of these reads attributes through the
 * small GetAttribute helpers. A missing bundle node or a missing required package attribute
 * throws, so no partial Bundle is returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;

using Melbelor.Wix.Bootstrapper.Support;

namespace Melbelor.Wix.Bootstrapper
{
    public class MELRATIAData
    {
        /// <summary>
        /// Builds a new FileInfo on each access, joining the executing assembly's directory with
        /// the configured file name, so the path follows wherever the assembly is loaded from.
        /// </summary>
        public static FileInfo DefaultDataFile => new FileInfo( Path.Combine( new FileInfo( Assembly.GetExecutingAssembly().Location ).Directory.ToString(), MELRATIATypes.defaultBADataFileName ) );
        public FileInfo DataFile { get; private set; }
        public Bundle Data { get; private set; }

        public MELRATIAData()
        {
            // Parsing runs eagerly here, so a missing or unreadable file makes construction itself
            // throw: OpenRead raises the IO exception, or the parse steps raise their own.
            DataFile = DefaultDataFile;

            using( FileStream file = DataFile.OpenRead() )
            {
                Data = ParseBundleFromStream( file );
            }
        }

        /// <summary>
        /// Fields left unset stay at their defaults: null strings, false flags and EXE as the type.
        /// Because this is a value type, the copy added to the package list is independent of the
        /// local used while parsing.
        /// </summary>
        public struct Package
        {
            public string Id;
            public string DisplayName;
            public string Description;
            public string InstallCondition;
            public PackageType Type;
            public bool Permanent;
            public bool Vital;
            public bool DisplayInternalUI;
            public string ProductCode;
            public string UpgradeCode;
            public string Version;
        }

        public enum PackageType
        {
            EXE, MSI, MSP, MSU
        };

        /// <summary>
        /// PerMachine is false and Name and LogVariable are null when the matching attributes are
        /// absent. The two collections are always assigned by ParseBundleFromXml, possibly empty.
        /// </summary>
        public struct Bundle
        {
            public bool PerMachine;
            public string Name;
            public string LogVariable;
            public List<Package> Packages;
            public Dictionary<string, string> BalConditions;
        }

        // Parse from stream
        private static Bundle ParseBundleFromStream( Stream stream )
        {
            // With DTDs prohibited, a document containing one makes the reader throw instead of
            // parsing it. A null resolver means no external resources are fetched.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using( XmlReader reader = XmlReader.Create( stream, settings ) )
            {
                XPathDocument document = new XPathDocument( reader );

                return ParseBundleFromXml( document.CreateNavigator() );
            }
        }

        private static Bundle ParseBundleFromXml( XPathNavigator root )
        {
            Bundle Data;
            Data = new Bundle();

            // Bundle
            System.Xml.XmlNamespaceManager namespaceManager = new System.Xml.XmlNamespaceManager( root.NameTable );
            // Every XPath query must use this prefix, because the elements live in that namespace
            // and unprefixed names would match nothing.
            namespaceManager.AddNamespace( "p", MELRATIATypes.defaultBAXmlNamespace );

            // Use the XPath to get the bundle node
            XPathNavigator bundle = root.SelectSingleNode( "/p:BootstrapperApplicationData/p:WixBundleProperties", namespaceManager );
            if( bundle == null )
            {
                throw new Exception( "Failed to select bundle information" );
            }

            // Get the attributes of interest from the BundleInfo section
            bool? perMachine = GetYesNoAttribute( bundle, "PerMachine" );
            if( perMachine != null )
            {
                Data.PerMachine = (bool) perMachine;
            }

            string name = GetAttribute( bundle, "DisplayName" );
            if( name != null )
            {
                Data.Name = name;
            }

            string logVariable = GetAttribute( bundle, "LogPathVariable" );
            if( logVariable != null )
            {
                Data.LogVariable = logVariable;
            }

            // Display conditions
            Data.BalConditions = ParseBalConditionsFromXml( root );

            // Packages
            Data.Packages = ParsePackagesFromXml( root );

            return Data;
        }

        /// <summary>
        /// Collects each WixBalCondition under the root element, keyed by its Condition text. Nodes
        /// without a Condition are skipped, and Message may be null.
        /// </summary>
        private static Dictionary<string, string> ParseBalConditionsFromXml( XPathNavigator root )
        {
            Dictionary<string, string> conditions = new Dictionary<string, string>();

            System.Xml.XmlNamespaceManager namespaceManager = new System.Xml.XmlNamespaceManager( root.NameTable );
            namespaceManager.AddNamespace( "p", MELRATIATypes.defaultBAXmlNamespace );

            XPathNodeIterator childNodes = root.Select( "/p:BootstrapperApplicationData/p:WixBalCondition", namespaceManager );
            foreach( XPathNavigator node in childNodes )
            {
                string condition = GetAttribute( node, "Condition" );
                string message = GetAttribute( node, "Message" );

                if( condition != null )
                {
                    // Dictionary.Add throws ArgumentException if two nodes carry the same
                    // Condition text, which aborts the whole load.
                    conditions.Add( condition, message );
                }
            }

            return conditions;
        }

        /// <summary>
        /// Returns packages in document order. Id, PackageType, Permanent, Vital and
        /// DisplayInternalUI must be present or a generic Exception is thrown. Every other
        /// attribute is optional.
        /// </summary>
        private static List<Package> ParsePackagesFromXml( XPathNavigator root )
        {
            List<Package> packages = new List<Package>();

            System.Xml.XmlNamespaceManager namespaceManager = new System.Xml.XmlNamespaceManager( root.NameTable );
            namespaceManager.AddNamespace( "p", MELRATIATypes.defaultBAXmlNamespace );

            XPathNodeIterator childNodes = root.Select( "/p:BootstrapperApplicationData/p:WixPackageProperties", namespaceManager );
            foreach( XPathNavigator node in childNodes )
            {
                Package package;
                package = new Package();

                // The package id must be specified
                string id = GetAttribute( node, "Package" );
                if( id == null )
                {
                    throw new Exception( "Failed to get package identifier for package" );
                }
                package.Id = id;

                // Other stuff is optional
                string displayName = GetAttribute( node, "DisplayName" );
                if( displayName != null )
                {
                    package.DisplayName = displayName;
                }

                string description = GetAttribute( node, "Description" );
                if( description != null )
                {
                    package.Description = description;
                }

                string installCondition = GetAttribute( node, "InstallCondition" );
                if( installCondition != null )
                {
                    package.InstallCondition = installCondition;
                }

                // Only a missing attribute fails here. An unrecognised value still maps to EXE
                // inside GetPackageTypeAttribute.
                PackageType? type = GetPackageTypeAttribute( node, "PackageType" );
                if( type == null )
                {
                    throw new Exception( "Failed to get package type for package" );
                }
                package.Type = (PackageType) type;

                // All of these are required
                bool? permanent = GetYesNoAttribute( node, "Permanent" );
                if( permanent == null )
                {
                    throw new Exception( "Failed to get permanent settings for package" );
                }
                package.Permanent = (bool) permanent;

                bool? vital = GetYesNoAttribute( node, "Vital" );
                if( vital == null )
                {
                    throw new Exception( "Failed to get vital setting for package" );
                }
                package.Vital = (bool) vital;

                bool? displayInternalUI = GetYesNoAttribute( node, "DisplayInternalUI" );
                if( displayInternalUI == null )
                {
                    throw new Exception( "Failed to get DisplayInternalUI setting for package" );
                }
                package.DisplayInternalUI = (bool) displayInternalUI;

                // And these should exist but might not always
                string productCode = GetAttribute( node, "ProductCode" );
                if( productCode != null )
                {
                    package.ProductCode = productCode;
                }

                string upgradeCode = GetAttribute( node, "UpgradeCode" );
                if( upgradeCode != null )
                {
                    package.UpgradeCode = upgradeCode;
                }

                string version = GetAttribute( node, "Version" );
                if( version != null )
                {
                    package.Version = version;
                }

                packages.Add( package );
            }

            return packages;
        }

        private static string GetAttribute( XPathNavigator node, string attributeName )
        {
            // The relative XPath "@name" selects an attribute on this node only. An attribute
            // present but empty yields an empty string, not null, so callers treat it as set.
            XPathNavigator attribute = node.SelectSingleNode( ( "@" + attributeName ) );

            return ( attribute == null ) ? null : attribute.Value;
        }

        /// <summary>
        /// Returns null only when the attribute is absent. Otherwise the result is true only for
        /// the exact, case-sensitive text "yes", so "Yes", "no" or "" all give false.
        /// </summary>
        private static bool? GetYesNoAttribute( XPathNavigator node, string attributeName )
        {
            string attribute = GetAttribute( node, attributeName );

            if( attribute == null )
            {
                return null;
            }

            return attribute.Equals( "yes", StringComparison.InvariantCulture );
        }

        /// <summary>
        /// Maps the exact, case-sensitive texts Exe, Msi, Msp and Msu to the enum, and returns null
        /// only when the attribute is missing.
        /// </summary>
        private static PackageType? GetPackageTypeAttribute( XPathNavigator node, string attributeName )
        {
            string attribute = GetAttribute( node, attributeName );

            if( attribute == null )
            {
                return null;
            }

            if( attribute.Equals( "Exe", StringComparison.InvariantCulture ) )
            {
                return PackageType.EXE;
            }

            if( attribute.Equals( "Msi", StringComparison.InvariantCulture ) )
            {
                return PackageType.MSI;
            }

            if( attribute.Equals( "Msp", StringComparison.InvariantCulture ) )
            {
                return PackageType.MSP;
            }

            if( attribute.Equals( "Msu", StringComparison.InvariantCulture ) )
            {
                return PackageType.MSU;
            }

            // Any other present value falls through to EXE. For example, "msi" in lowercase
            // matches none of the checks above and becomes EXE.
            return PackageType.EXE;
        }
    }
}
