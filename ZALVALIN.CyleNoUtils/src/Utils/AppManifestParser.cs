/*
 * Plain property bags shaped like a packaged app's manifest: a Package holds its identity, display
 * properties, OS prerequisites, declared languages and one entry per application, and each
 * Application carries its tile and splash-screen visuals. No parsing happens here. AppsUtil
 * receives a Package from XMLHelper.GetPackageFromAppManifest and reads its Languages,
 * Applications, VisualElements and Properties.Logo.
 */
using System;

namespace ZALVALIN.CyleNoUtils.Utils
{
    public class Package
    {
        public Identity Identity { get; set; }
        public Properties Properties { get; set; }
        public Prerequisites Prerequisites { get; set; }
        /// <summary>
        /// May be null when no applications were read; AppsUtil checks for null before picking an
        /// entry.
        /// </summary>
        public Application[] Applications { get; set; }

        /// <summary>
        /// Language tags in manifest order; when nothing matches the machine's UI culture, AppsUtil
        /// falls back to the first entry.
        /// </summary>
        public string[] Languages { get; set; }
    }

    public class Identity
    {
        public string Name { get; set; }
        public string Version { get; set; }
        public string Publisher { get; set; }
        public string ProcessorArchitecture { get; set; }
    }

    public class Properties
    {
        public string DisplayName { get; set; }
        public string PublisherDisplayName { get; set; }
        public string Logo { get; set; }
    }

    public class Prerequisites
    {
        public string OSMinVersion { get; set; }
        public string OSMaxVersionTested { get; set; }
    }

    public class Application
    {
        public VisualElements VisualElements { get; set; }

        public string Id { get; set; }
        public string Executable { get; set; }
        public string EntryPoint { get; set; }
    }

    public class VisualElements
    {
        public DefaultTile DefaultTile { get; set; }
        public SplashScreen[] SplashScreen { get; set; }

        public string DisplayName { get; set; }
        public string Logo { get; set; }
        public string SmallLogo { get; set; }
        public string Description { get; set; }
        public string ForegroundText { get; set; }
        /// <summary>
        /// Kept as text such as "#00A100" and later turned into a colour with
        /// ColorTranslator.FromHtml.
        /// </summary>
        public string BackgroundColor { get; set; }
        public string ToastCapable { get; set; }
    }

    public class DefaultTile
    {
        public string ShowName { get; set; }
    }

    public class SplashScreen
    {
        public string Image { get; set; }
        public string BackgroundColor { get; set; }
    }
}
