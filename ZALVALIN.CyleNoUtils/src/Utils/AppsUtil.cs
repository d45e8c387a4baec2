/*
 * Resolves apps installed for the current Windows user and turns their manifest logos into icon
 * bytes. The manifest is parsed, an application entry and a localization are chosen, a logo file
 * is searched for under the install folder, and its transparent pixels are filled with the tile
 * background colour. An embedded default icon is used when no logo is found. Other helpers read
 * the ProgId chosen for a file extension from the registry and load JSON lists of authorized and
 * appended apps.
 */
using ZALVALIN.SolveNex.Models;
using ZALVALIN.SolveNex.Utils;

using Microsoft.Win32;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Security.Principal;

using Windows.Management.Deployment;

namespace ZALVALIN.CyleNoUtils.Utils
{
    public class AppsUtil
    {
        /// <summary>
        /// Evaluated once, when the class is first used, against the process's current directory at
        /// that moment.
        /// </summary>
        public static readonly string DEFAULT_APP_ICON_PATH =
            Path.Combine(Environment.CurrentDirectory, "Assets", "DefaultAppIcon.png");

        /// <summary>
        /// Sub-package names a caller can pass to GetAppIconByPackage; all but "microsoft.Chat"
        /// have a mapping in ApplicationIdAppDictionary.
        /// </summary>
        public static readonly List<string> WindowsCommunicationsApps = new List<string>()
        {
            "microsoft.Calendar",
            "microsoft.Mail",
            "microsoft.People",
            "microsoft.Chat"
        };

        public static readonly List<string> FileManagerApps = new List<string>()
        {
            "FileManager.SkyDrive",
            "FileManager.Photos"
        };

        /// <summary>
        /// Built from the 32-bit Program Files folder plus a fixed relative path; the three paths
        /// differ only in the OS suffix of the file name.
        /// </summary>
        public static readonly string WIN8_DEFAULT_APPS_PATH =
            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\SEBIT\Assets\DefaultAuthorizedApps_W8.json";

        public static readonly string WIN8_1_DEFAULT_APPS_PATH =
            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\SEBIT\Assets\DefaultAuthorizedApps_W8_1.json";

        public static readonly string WIN10_DEFAULT_APPS_PATH =
            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\SEBIT\Assets\DefaultAuthorizedApps_W10.json";

        /// <summary>
        /// Maps the sub-package names callers use to the prefix of an application Id in the
        /// manifest; names not listed here are matched as given.
        /// </summary>
        private static Dictionary<string, string> ApplicationIdAppDictionary = new Dictionary<string, string>()
        {
            {"microsoft.Calendar", "Microsoft.WindowsLive.Calendar"},
            {"microsoft.Mail", "Microsoft.WindowsLive.Mail"},
            {"microsoft.People", "Microsoft.WindowsLive.People"},
            {"FileManager.SkyDrive", "Microsoft.Windows.FileManager"},
            {"FileManager.Photos", "Microsoft.Windows.PhotoManager"}
        };

        /// <summary>
        /// Sets the order in which logos are tried: SmallIcon tries SmallLogo, then Logo, then the
        /// package logo; LargeIcon tries Logo first and SmallLogo second; StoreIcon tries only the
        /// package logo.
        /// </summary>
        public enum IconType
        {
            SmallIcon,
            LargeIcon,
            StoreIcon
        }

        /// <summary>
        /// reads default authorised app json files from Program(x86)/QUANETO/Assets
        /// </summary>
        /// <returns>returns default apps dictionary according to os version and locale language</returns>
        public static Dictionary<string, object> GetDefaultAuthorizedAppsDictionary()
        {
            // Any version other than WIN8 reads the 8.1 file; the Windows 10 path is not
            // chosen here.
            var defaultAppsPath = SystemChecker.GetOSVersion() == OSVersion.WIN8 ? WIN8_DEFAULT_APPS_PATH : WIN8_1_DEFAULT_APPS_PATH;
            // A missing file throws here; nothing in this method catches it.
            var jsonString = File.ReadAllText(defaultAppsPath);

            var defaultAppsDict = new Dictionary<string, Dictionary<string, object>>();
            var resultDict = new Dictionary<string, object>();

            //Get current system os language
            var systemLanguage = SystemChecker.GetOSLanguage();
            // The JSON top level is keyed by language name. Each branch deserializes the same
            // text, and any language other than Turkish or Russian reads "English". A missing key
            // throws KeyNotFoundException.
            if (systemLanguage == OSLanguage.TURKISH)
            {
                defaultAppsDict = JsonUtil.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(jsonString);
                resultDict = defaultAppsDict["Turkish"];
            }
            else if (systemLanguage == OSLanguage.ENGLISH)
            {
                defaultAppsDict = JsonUtil.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(jsonString);
                resultDict = defaultAppsDict["English"];
            }
            else if (systemLanguage == OSLanguage.RUSSIAN)
            {
                defaultAppsDict = JsonUtil.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(jsonString);
                resultDict = defaultAppsDict["Russian"];
            }
            else
            {
                defaultAppsDict = JsonUtil.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(jsonString);
                resultDict = defaultAppsDict["English"];
            }

            return resultDict;
        }

        /// <summary>
        /// Returns null when packageName is null or empty, or when any step inside the try throws.
        /// It returns the embedded default icon when no package matches or no logo file is found.
        /// </summary>
        public static byte[] GetAppIconByPackage(string packageName, string subPackageName, IconType iconType)
        {
            string iconPath = null;
            byte[] iconArray = null;

            if (!string.IsNullOrEmpty(packageName))
            {
                var pkgMgr = new PackageManager();
                // FindPackagesForUser takes the user's SID string, so only packages installed for
                // the current account are searched.
                var user = WindowsIdentity.GetCurrent().User.Value;

                // Prefix match, ignoring case: "microsoft.windowsphotos" would match a package
                // whose name is longer but starts with that text. The first match in enumeration
                // order wins.
                var package = pkgMgr.FindPackagesForUser(user).FirstOrDefault(p => p.Id.Name.StartsWith(packageName, StringComparison.InvariantCultureIgnoreCase));
                if (package != null)
                {
                    try
                    {
                        var installedLocation = package.InstalledLocation.Path;
                        // The manifest is read from the root of the install folder, and all logo
                        // searches below start from that folder.
                        var manifestPath = Path.Combine(installedLocation, "AppxManifest.xml");

                        var packageInfo = XMLHelper.GetPackageFromAppManifest(manifestPath);

                        // Worked out once and passed to every logo search, so each candidate file
                        // is judged against the same language.
                        var localizationLanguage = GetEligibleLocalization(packageInfo.Languages);
                        Application application = null;
                        if (packageInfo.Applications != null)
                        {
                            if (!string.IsNullOrEmpty(subPackageName))
                            {
                                // fix for email and calendar.
                                subPackageName = ApplicationIdAppDictionary.ContainsKey(subPackageName) ? ApplicationIdAppDictionary[subPackageName] : subPackageName;
                                // Prefix match on the application Id, case-sensitive. For example,
                                // "microsoft.Mail" becomes "Microsoft.WindowsLive.Mail" before
                                // matching.
                                application = packageInfo.Applications.FirstOrDefault(a => a.Id.StartsWith(subPackageName));
                            }
                            // With no sub-package name, or no match, the first application in the
                            // manifest is used.
                            application = application ?? packageInfo.Applications[0];

                            // A default is set before the package-specific overrides below, so the
                            // pixel fill further down always has a colour to parse.
                            application.VisualElements.BackgroundColor = application.VisualElements.BackgroundColor ?? "#00A100";
                            // The store package always gets the fixed green and a fixed small logo
                            // name, replacing whatever its manifest declared.
                            if (package.Id.Name.Equals("winstore", StringComparison.InvariantCultureIgnoreCase))
                            {
                                application.VisualElements.BackgroundColor = "#00A100";
                                application.VisualElements.SmallLogo = "tilesmall.png";
                            }
                            else if (package.Id.Name.Equals("FileManager", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // The file manager package holds several applications; each gets
                                // its own background colour.
                                if (application.Id.Equals("Microsoft.Windows.FileManager", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    application.VisualElements.BackgroundColor = "#0A56BE";
                                }
                                else
                                {
                                    application.VisualElements.BackgroundColor = "#009AAC";
                                }
                            }
                        }

                        switch (iconType)
                        {
                            case IconType.SmallIcon:
                                if (application != null && application.VisualElements != null)
                                {
                                    iconPath = GetAppLogoPath(installedLocation, application.VisualElements.SmallLogo, localizationLanguage);
                                    if (string.IsNullOrEmpty(iconPath))
                                    {
                                        iconPath = GetAppLogoPath(installedLocation, application.VisualElements.Logo, localizationLanguage);
                                    }
                                }
                                // The package-level logo is the last resort for both tile sizes,
                                // reached only when neither application logo resolves to a file.
                                if (string.IsNullOrEmpty(iconPath) && packageInfo.Properties != null)
                                {
                                    iconPath = GetAppLogoPath(installedLocation, packageInfo.Properties.Logo, localizationLanguage);
                                }
                                break;
                            case IconType.LargeIcon:
                                if (application != null && application.VisualElements != null)
                                {
                                    iconPath = GetAppLogoPath(installedLocation, application.VisualElements.Logo, localizationLanguage);
                                    if (string.IsNullOrEmpty(iconPath))
                                    {
                                        iconPath = GetAppLogoPath(installedLocation, application.VisualElements.SmallLogo, localizationLanguage);
                                    }
                                }
                                if (string.IsNullOrEmpty(iconPath) && packageInfo.Properties != null)
                                {
                                    iconPath = GetAppLogoPath(installedLocation, packageInfo.Properties.Logo, localizationLanguage);
                                }
                                break;
                            case IconType.StoreIcon:
                                if (packageInfo.Properties != null)
                                {
                                    iconPath = GetAppLogoPath(installedLocation, packageInfo.Properties.Logo, localizationLanguage);
                                }
                                break;
                        }

                        // A null or empty path means every search came back empty, so the default
                        // icon is used instead.
                        if (!string.IsNullOrEmpty(iconPath))
                        {
                            using (var img = Image.FromFile(iconPath))
                            using (var bitmap = new Bitmap(img))
                            {
                                // Every fully transparent pixel (alpha 0) is replaced with the
                                // tile background colour. For example, "#00A100" becomes an opaque
                                // pixel with R=0, G=161, B=0. Partly transparent pixels are left
                                // as they are.
                                for (int y = 0; y < bitmap.Height; ++y)
                                {
                                    for (int x = 0; x < bitmap.Width; ++x)
                                    {
                                        // For StoreIcon, application may be null when the manifest
                                        // lists no applications; the icon then keeps its transparency.
                                        if (application != null && bitmap.GetPixel(x, y).A == 0)
                                        {
                                            bitmap.SetPixel(x, y, ColorTranslator.FromHtml(application.VisualElements.BackgroundColor));
                                        }
                                    }
                                }

                                var converter = new ImageConverter();
                                // The recoloured copy is encoded, not the original file, so the
                                // caller gets the background baked in.
                                iconArray = (byte[])converter.ConvertTo(bitmap, typeof(byte[]));
                            }
                        }
                        else
                        {
                            // The default icon is read from a resource embedded in this assembly,
                            // not from DEFAULT_APP_ICON_PATH.
                            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("CyleNoUtils.Assets.DefaultAppIcon.png"))
                            using (var bitmap = new Bitmap(stream))
                            {
                                var converter = new ImageConverter();
                                iconArray = (byte[])converter.ConvertTo(bitmap, typeof(byte[]));
                            }
                        }
                    }
                    catch
                    {
                        // Any failure from the manifest parse through the pixel loop ends here,
                        // leaving iconArray null.
                        Logger.LogError(string.Format("Cant find {0} for {1} - {2}", iconType, packageName, subPackageName));
                    }
                }
                else
                {
                    using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("CyleNoUtils.Assets.DefaultAppIcon.png"))
                    using (var bitmap = new Bitmap(stream))
                    {
                        var converter = new ImageConverter();
                        iconArray = (byte[])converter.ConvertTo(bitmap, typeof(byte[]));
                    }
                }
            }

            return iconArray;
        }

        /// <summary>
        /// Tries the machine's installed UI culture against the manifest languages, ignoring case,
        /// in this order: full name, two-letter ISO, three-letter ISO, then the three-letter
        /// Windows name. For en-US with languages ["en", "de"]: "en-US" is absent and "en" is
        /// present, so "en" is returned. The culture's spelling is returned, not the manifest's.
        /// </summary>
        private static string GetEligibleLocalization(string[] languages)
        {
            if (languages != null)
            {
                var pcLang = System.Globalization.CultureInfo.InstalledUICulture;
                var pcLang2 = pcLang.TwoLetterISOLanguageName;
                var pcLang3 = pcLang.ThreeLetterISOLanguageName;
                var pcLang3Win = pcLang.ThreeLetterWindowsLanguageName;
                var pcLangName = pcLang.Name;

                if (languages.Contains(pcLangName, StringComparer.InvariantCultureIgnoreCase))
                {
                    return pcLangName;
                }
                else if (languages.Contains(pcLang2, StringComparer.InvariantCultureIgnoreCase))
                {
                    return pcLang2;
                }
                else if (languages.Contains(pcLang3, StringComparer.InvariantCultureIgnoreCase))
                {
                    return pcLang3;
                }
                else if (languages.Contains(pcLang3Win, StringComparer.InvariantCultureIgnoreCase))
                {
                    return pcLang3Win;
                }
                else if (languages.Length > 0)
                {
                    return languages[0];
                }
                else
                {
                    // An empty string here makes the Contains test in SearchDisplayIcon true for
                    // every path, so the first file found is taken.
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        private static string GetAppLogoPath(string dir, string logoFileName, string localization)
        {
            string foundPath = null;

            var defaultScale = "scale-100";
            localization = localization ?? string.Empty;
            if (logoFileName == null)
            {
                return foundPath;
            }

            // FileInfo keeps only the file name, so a manifest value such as "Assets\Logo.png" is
            // searched for as "Logo.png" anywhere under dir.
            var fileInfo = new FileInfo(Path.Combine(dir, logoFileName));
            logoFileName = fileInfo.Name;
            foundPath = SearchDisplayIcon(dir, fileInfo.Name, defaultScale, localization);

            return foundPath;
        }

        /// <summary>
        /// Searches recursively in three stages, each run only if the previous one found nothing:
        /// the exact name, then the name with the scale qualifier, then the name with the
        /// localization qualifier. For "Logo.png" these are "Logo.png", "Logo.scale-100.png" and,
        /// for "en", "Logo.en.png".
        /// </summary>
        private static string SearchDisplayIcon(string dir, string logoFileName, string scale, string localization)
        {
            var itemFileNames = Directory.GetFiles(dir, logoFileName, SearchOption.AllDirectories);

            if (itemFileNames.Length == 0)
            {
                itemFileNames = Directory.GetFiles(dir, Path.ChangeExtension(logoFileName, scale + Path.GetExtension(logoFileName)), SearchOption.AllDirectories);
            }
            if (itemFileNames.Length == 0)
            {
                itemFileNames = Directory.GetFiles(dir, Path.ChangeExtension(logoFileName, localization + Path.GetExtension(logoFileName)), SearchOption.AllDirectories);
            }

            // Among the matches, a path containing the localization text anywhere (folder or file
            // name) is preferred; otherwise the first match is used.
            foreach (string phoneStyleItemFileName in itemFileNames)
            {
                if (phoneStyleItemFileName.Contains(localization))
                {
                    return phoneStyleItemFileName;
                }
            }

            // Just return the first one found.
            if (itemFileNames.Length >= 1)
            {
                return itemFileNames[0];
            }

            return null;
        }

        /// <summary>
        /// Takes the extension without its dot: "jpg" reads ...\FileExts\.jpg\UserChoice. Returns
        /// an empty string when no ProgId is set or no rule below applies.
        /// </summary>
        public static string GetAssociatedApplication(string extension)
        {
            var associatedApp = RegistryUtil.GetValue(RegistryHive.CurrentUser,
                Path.Combine(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts", ("." + extension), "UserChoice"),
                "ProgId",
                null);

            string packageName = string.Empty;

            if (associatedApp == null) return string.Empty;

            var packageId = (string)associatedApp;

            // On Windows 8 the package name is returned directly; on 8.1 it is "FileManager"; on
            // other versions it stays empty.
            if (packageId == "Microsoft.PhotoManager.imagetype")
            {
                if (SystemChecker.GetOSVersion() == OSVersion.WIN8)
                {
                    return "microsoft.windowsphotos";
                }
                else if (SystemChecker.GetOSVersion() == OSVersion.WIN8_1)
                {
                    packageName = "FileManager";
                }
            }
            else if (packageId.StartsWith("AppX"))
            {
                // Packaged apps register their ProgId under Software\Classes, and the
                // AppUserModelID there names the package.
                var choice = RegistryUtil.GetValue(RegistryHive.CurrentUser,
                    Path.Combine(@"Software\Classes", packageId, "Application"),
                    "AppUserModelID",
                    null);

                if (choice != null)
                {
                    // Keeps the text before the first '_'; for example, "Foo.Bar_abc!App" gives
                    // "Foo.Bar". A value without '_' makes IndexOf return -1, and Substring then
                    // throws.
                    packageName = ((string)choice).Substring(0, ((string)choice).IndexOf('_'));
                }
            }

            return packageName;
        }

        /// <summary>
        /// Returns an empty dictionary when the file under the user's local application data folder
        /// is absent or cannot be read or parsed; the failure is only logged as a warning.
        /// </summary>
        public static Dictionary<string, object> GetAppendedApps()
        {
            var result = new Dictionary<string, object>();

            try
            {
                var filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QUANETO", "AppendedApps.json");

                if (File.Exists(filePath))
                {
                    var jsonStr = File.ReadAllText(filePath);

                    result = JsonUtil.DeserializeObject<Dictionary<string, object>>(jsonStr);
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarn("AppendedApps.json file cannot be deserialized: " + ex.Message);
            }

            return result;
        }
    }
}
