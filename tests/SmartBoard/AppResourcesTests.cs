using System.Collections;
using System.Linq;
using System.Resources;
using System.Xml.Linq;
using SmartBoardCyleNo.Common;
using Xunit;

namespace Tests.SmartBoard
{
    public class AppResourcesTests
    {
        /// <summary>WPF resolves App.xaml's relative StartupUri at the application's root in VSINIF.g.resources.</summary>
        [Fact]
        public void ThePageThatStartupUriNamesIsInTheAppsResources()
        {
            string startupUri;
            // App.xaml is read from this test assembly's own resources; only the compiled pages
            // come from the app's assembly.
            using (var app = typeof(AppResourcesTests).Assembly.GetManifestResourceStream("App.xaml"))
            {
                startupUri = (string)XDocument.Load(app).Root.Attribute("StartupUri");
            }

            using (var resources = typeof(Initializer).Assembly.GetManifestResourceStream("VSINIF.g.resources"))
            using (var reader = new ResourceReader(resources))
            {
                var entries = reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key).ToList();
                // Compiled pages are stored under lowercased keys ending in .baml, so the
                // StartupUri text is lowered and its extension swapped before the lookup.
                Assert.Contains(startupUri.ToLowerInvariant().Replace(".xaml", ".baml"), entries);
            }
        }
    }
}
