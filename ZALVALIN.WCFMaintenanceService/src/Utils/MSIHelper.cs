/*
 * Reads Windows Installer data: the version or product code of an installed product found by its
 * upgrade code, and property values from an .msi file's database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Deployment.WindowsInstaller;

namespace ZALVALIN.WCFMaintenanceService.Utils
{
    public static class MSIHelper
    {
        public static Version GetInstalledMSIVersionByUpgradeCode(string upgradeCode)
        {
            // When several related products are installed, only the first one returned is used.
            ProductInstallation installation = ProductInstallation.GetRelatedProducts(upgradeCode).FirstOrDefault();
            if (installation != null)
                return installation.ProductVersion;

            // No related product yields Version 0.0, which compares lower than installed versions
            // such as 1.0.
            return new Version();
        }

        public static string GetInstalledMSIProductCodeByUpgradeCode(string upgradeCode)
        {
            ProductInstallation installation = ProductInstallation.GetRelatedProducts(upgradeCode).FirstOrDefault();
            if (installation != null)
                return installation.ProductCode;

            return String.Empty;
        }

        public static string GetPropertyOfMSI(string msiPath, string property)
        {
            using (var database = new Database(msiPath))
            {
                return database.ExecutePropertyQuery(property);
            }
        }

        public static Dictionary<string, string> GetPropertyListOfMSI(string msiPath, params string[] properties)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            // The database is opened once for all requested properties and closed after the loop;
            // a name passed twice just overwrites its entry.
            using (var database = new Database(msiPath))
            {
                foreach (var property in properties)
                {
                    values[property] = database.ExecutePropertyQuery(property);
                }
            }
            return values;
        }
    }
}
