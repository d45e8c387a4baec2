// Stand-in for Microsoft.Deployment.WindowsInstaller (WiX DTF over msi.dll) off Windows.
// Both sides are plain record files of "Name=Value" lines:
//  - a package (the .msi path given to Database) holds its Property table, e.g.
//    ProductCode={...}, UpgradeCode={...}, ProductVersion=1.2.3, ProductName=...;
//  - the installed products are one such file per product (any name) in the folder named by
//    the environment variable MSI_PRODUCTS_DIR, else /var/lib/msi-standin/products, holding at
//    least ProductCode, UpgradeCode and ProductVersion. A stand-in msiexec installs a package
//    by copying its record file there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Deployment.WindowsInstaller
{
    internal static class RecordFile
    {
        public static Dictionary<string, string> Read(string path)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var line in File.ReadAllLines(path))
            {
                var separator = line.IndexOf('=');
                if (separator > 0)
                    values[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
            }
            return values;
        }
    }

    public class InstallerException : SystemException
    {
        public InstallerException(string message) : base(message)
        {
        }
    }

    public class ProductInstallation
    {
        private readonly Dictionary<string, string> properties;

        private ProductInstallation(Dictionary<string, string> properties)
        {
            this.properties = properties;
        }

        public static string ProductsDirectory
        {
            get { return Environment.GetEnvironmentVariable("MSI_PRODUCTS_DIR") ?? "/var/lib/msi-standin/products"; }
        }

        public string ProductCode
        {
            get { return Property("ProductCode"); }
        }

        public Version ProductVersion
        {
            get
            {
                Version version;
                return Version.TryParse(Property("ProductVersion"), out version) ? version : null;
            }
        }

        public static IEnumerable<ProductInstallation> GetRelatedProducts(string upgradeCode)
        {
            Guid code;
            if (!Guid.TryParse(upgradeCode, out code))
                throw new ArgumentException("Invalid upgrade code: " + upgradeCode, "upgradeCode");
            if (!Directory.Exists(ProductsDirectory))
                return Enumerable.Empty<ProductInstallation>();
            return Directory.GetFiles(ProductsDirectory)
                .OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => new ProductInstallation(RecordFile.Read(f)))
                .Where(p => { Guid related; return Guid.TryParse(p.Property("UpgradeCode"), out related) && related == code; })
                .ToList();
        }

        private string Property(string name)
        {
            string value;
            return properties.TryGetValue(name, out value) ? value : null;
        }
    }

    public class Database : IDisposable
    {
        private Dictionary<string, string> properties;

        public Database(string filePath)
        {
            if (!File.Exists(filePath))
                throw new InstallerException("The package could not be opened: " + filePath);
            properties = RecordFile.Read(filePath);
        }

        /// <summary>The property's value, or null when the package does not define it.</summary>
        public string ExecutePropertyQuery(string property)
        {
            if (properties == null)
                throw new InvalidOperationException("The database is closed.");
            string value;
            return properties.TryGetValue(property, out value) ? value : null;
        }

        public void Dispose()
        {
            properties = null;
        }
    }
}
