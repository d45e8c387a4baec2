/*
 * Builds lookups over the Windows packaged apps installed for the current user. It maps package
 * names to executable names, and package names to AppUserModelIds read from the registry's
 * ActivatableClasses keys. It also loads the authorized-app list from a JSON file chosen by OS
 * version and language, and produces icon bytes from a package's manifest logos. Manifests are
 * parsed by XMLHelper.GetPackageFromAppManifest into the Package, Application and VisualElements
 * classes at the end of the file. Fixed entries for the FileManager and communications apps are
 * written after each scan and replace whatever the scan found. Registry helpers also resolve an
 * AppUserModelId to a package full name and a file extension to its chosen app.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Security.Principal;
using System.Xml.Serialization;
using SolveNex.Models;
using SolveNex.Utils;
using Windows.Management.Deployment;
using Windows.ApplicationModel;
using CyleNoUtils.Utils;
using System.Reflection;
using Microsoft.Win32;

namespace CyleNoUtils.Utils
{
    /// <summary>
    /// Nothing is cached between calls: each method queries PackageManager, the registry or the
    /// JSON file again.
    /// </summary>
    public class AppsUtil
    {

        /// <summary>
        /// Evaluated once, from the working directory at type initialization, so a later change of
        /// directory does not move it.
        /// </summary>
        public static readonly string DEFAULT_APP_ICON_PATH = System.IO.Path.Combine(Environment.CurrentDirectory, "Assets", "DefaultAppIcon.png");
        /// <summary>
        /// Short app ids, and the same keys receive fixed AppUserModelIds in
        /// GetAppsModelIdDictionary.
        /// </summary>
        public static readonly List<string> WindowsCommunicationsApps = new List<string>{"microsoft.Calendar", "microsoft.Mail", "microsoft.People", "microsoft.Chat"};
        /// <summary>
        /// Both dictionary builders overwrite these keys with fixed values after scanning.
        /// </summary>
        public static readonly List<string> FileManagerApps = new List<string> { "FileManager.SkyDrive", "FileManager.Photos" };
        /// <summary>
        /// GetDefaultAuthorizedAppsDictionary reads this file when SystemChecker reports WIN8, and
        /// any other version reads the file below. Both sit under the 32-bit Program Files folder.
        /// </summary>
        public static readonly string WIN8_DEFAULT_APPS_PATH = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) 
            + @"\SEBIT\Assets\DefaultAuthorizedApps_W8.json";
        public static readonly string WIN8_1_DEFAULT_APPS_PATH = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86)
            + @"\SEBIT\Assets\DefaultAuthorizedApps_W8_1.json";
        
        /// <summary>
        /// Maps a short id to the prefix of an application Id inside a package manifest.
        /// GetAppIconByPackage uses it to pick the application in a multi-app package, and
        /// "microsoft.Chat" has no entry, so it is matched as given.
        /// </summary>
        private static Dictionary<string, string> ApplicationIdAppDictionary = new Dictionary<string, string>
        {
            {"microsoft.Calendar","Microsoft.WindowsLive.Calendar"},
            {"microsoft.Mail","Microsoft.WindowsLive.Mail"},
            {"microsoft.People","Microsoft.WindowsLive.People"},
            {"FileManager.SkyDrive","Microsoft.Windows.FileManager"},
            {"FileManager.Photos","Microsoft.Windows.PhotoManager"}
        };

        /// <summary>
        /// Maps each of the current user's package names to its app's executable name without
        /// ".exe". Several applications in one package share one key, so the last one's value
        /// stands. Replace removes every ".exe" occurrence and is case-sensitive, so "App.EXE"
        /// stays as it is. An application without an Executable gets "WWAHost", and the FileManager
        /// keys are forced at the end, replacing any scanned value.
        /// </summary>
        public static Dictionary<String, String> GetAppsExeNameDictionary()
        {
            Dictionary<string, string> appsDictionary = new Dictionary<string, string>();

            PackageManager pm = new PackageManager();
            // This is the SID of the identity the process runs as, so packages of other users are
            // not listed.
            string activeUserSID = WindowsIdentity.GetCurrent().User.Value;

            var packages = pm.FindPackagesForUser(activeUserSID);
            foreach (var package in packages) 
            {
                try
                {
                    var installedLocation = package.InstalledLocation.Path;
                    var packageName = package.Id.Name;
                    packageName = packageName.Trim();

                    var path = System.IO.Path.Combine(installedLocation, "AppxManifest.xml");
                    var pckg = XMLHelper.GetPackageFromAppManifest(path);
                    // Packages whose manifest lists no applications are skipped.
                    if (pckg.Applications == null)
                        continue;
                    foreach (var application in pckg.Applications)
                    {
                        // A failure for one application is dropped without logging, and the loop
                        // goes on.
                        try 
                        {
                            var key = package.Id.Name;
                            var value = application.Executable;
                            if (value != null)
                                value = value.Replace(".exe", "");
                            else
                                value = "WWAHost";

                            appsDictionary[key] = value;
                        }catch(Exception){

                        }
                        
                    }
                }
                catch (Exception e) 
                {
                    // A failure for the whole package, such as a missing install location or an
                    // unreadable manifest, is logged and the scan moves to the next package.
                    Logger.LogError(e, "-App can not be added to AppsExeName Dictionary! " + package.Id.Name);
                }
            }
            
            // These are written after the scan, so they win over anything found for the same keys.
            appsDictionary["FileManager.SkyDrive"] = "FileManager";
            appsDictionary["FileManager.Photos"] = "PhotosApp";
            
            return appsDictionary;
        }

        /// <summary>
        /// Runs the same scan as GetAppsExeNameDictionary, but the value is the AppUserModelId from
        /// the registry. A package with no id found still gets an entry holding the empty string.
        /// Unlike the executable scan, failures for single applications are logged.
        /// </summary>
        public static Dictionary<string, string> GetAppsModelIdDictionary()
        {
            Dictionary<string, string> appsDictionary = new Dictionary<string, string>();

            PackageManager pm = new PackageManager();
            string activeUserSID = WindowsIdentity.GetCurrent().User.Value;

            var packages = pm.FindPackagesForUser(activeUserSID);
            foreach (var package in packages)
            {
                try
                {
                    var installedLocation = package.InstalledLocation.Path;
                    var packageName = package.Id.Name;

                    var path = System.IO.Path.Combine(installedLocation, "AppxManifest.xml");
                    var pckg = XMLHelper.GetPackageFromAppManifest(path);
                    if (pckg.Applications == null)
                        continue;
                    foreach (var application in pckg.Applications)
                    {
                        try
                        {
                            var key = package.Id.Name;
                            var value = GetAppUserModelId(package.Id.FullName, application.Id);
                            appsDictionary[key] = value;
                        }catch(Exception e){
                            Logger.LogError(e, "-Model id can not be read! " + package.Id.Name);
                        }
                    }
                }
                catch (Exception e) 
                {
                    Logger.LogError(e, "-App can not be added to AppsModelId Dictionary! " + package.Id.Name);
                }
            }

            // Fixed ids in the form "package family name!application id", added after the scan so
            // they replace scanned values for these keys.
            appsDictionary["FileManager.SkyDrive"] = "FileManager_cw5n1h2txyewy!Microsoft.Windows.FileManager";
            appsDictionary["FileManager.Photos"] = "FileManager_cw5n1h2txyewy!Microsoft.Windows.PhotoManager";
            appsDictionary["microsoft.Calendar"] = "microsoft.windowscommunicationsapps_8wekyb3d8bbwe!Microsoft.WindowsLive.Calendar";
            appsDictionary["microsoft.Mail"] = "microsoft.windowscommunicationsapps_8wekyb3d8bbwe!Microsoft.WindowsLive.Mail";
            appsDictionary["microsoft.People"] = "microsoft.windowscommunicationsapps_8wekyb3d8bbwe!Microsoft.WindowsLive.People";
            appsDictionary["microsoft.Chat"] = "microsoft.windowscommunicationsapps_8wekyb3d8bbwe!Microsoft.WindowsLive.Chat";
            return appsDictionary;
        }

        /// <summary>
        /// Looks for the package's Server subkeys whose names start with applicationId, first under
        /// HKCU and then under HKLM. It returns the first AppUserModelId value found, or "" when
        /// there is none. Because the test is a prefix, "App" also matches a subkey named
        /// "AppHelper".
        /// </summary>
        private static string GetAppUserModelId(string packageFullName, string applicationId)
        {   

            string appUserModelId = String.Empty;

            using (RegistryKey activityRoot = Registry.CurrentUser.OpenSubKey(
                String.Format(@"SOFTWARE\Classes\ActivatableClasses\Package\{0}\Server\", packageFullName)))
            {
                // A missing HKCU key returns "" at once, so HKLM is not consulted in that case.
                if (activityRoot == null)
                    return appUserModelId;
                
                IEnumerable<string> subKeyNames = activityRoot.GetSubKeyNames().Where(k =>
                    k.StartsWith(applicationId));
                // The first subkey in enumeration order that carries the value wins, and break
                // ends the search.
                foreach (string activatableClassId in subKeyNames)
                {
                    using (RegistryKey currentApplication = activityRoot.OpenSubKey(activatableClassId))
                    {
                        if (currentApplication.GetValue("AppUserModelId") != null)
                        {
                            appUserModelId = currentApplication.GetValue("AppUserModelId").ToString();
                            currentApplication.Close();
                            break;
                        }
                    }
                }
            }
            // HKLM is searched only when the HKCU key existed but gave no value.
            if (appUserModelId == ""){
                using (RegistryKey activityRoot = Registry.LocalMachine.OpenSubKey(
                String.Format(@"SOFTWARE\Classes\ActivatableClasses\Package\{0}\Server\", packageFullName)))
                {
                    if (activityRoot == null)
                        return appUserModelId;
                    
                    IEnumerable<string> subKeyNames = activityRoot.GetSubKeyNames().Where(k =>
                        k.StartsWith(applicationId));
                    foreach (string activatableClassId in subKeyNames)
                    {
                        using (RegistryKey currentApplication = activityRoot.OpenSubKey(activatableClassId))
                        {
                            if (currentApplication.GetValue("AppUserModelId") != null)
                            {
                                appUserModelId = currentApplication.GetValue("AppUserModelId").ToString();
                                currentApplication.Close();
                                break;
                            }
                        }
                    }
                }
            }
            return appUserModelId;
        }

        /// <summary>
        /// Returns the authorized-app entries for the OS language from a JSON file with "Turkish",
        /// "English" and "Russian" top-level sections, and any other language reads "English". A
        /// missing file or a missing section throws to the caller. Each branch deserializes the
        /// same text and differs only in the key it reads.
        /// </summary>
        public static Dictionary<string, object> GetDefaultAuthorizedAppsDictionary()
        {
            var path = SystemChecker.GetOSVersion() == OSVersion.WIN8
                ? WIN8_DEFAULT_APPS_PATH
                : WIN8_1_DEFAULT_APPS_PATH;
            var json = File.ReadAllText(path);

            var defaultAppsData = new Dictionary<string, Dictionary<string, object>>();
            var appListDictionary = new Dictionary<string, object>(); 

            var lang = SystemChecker.GetOSLanguage();

            switch (lang)
            {
                case OSLanguage.TR:
                    {
                        defaultAppsData = JsonUtil.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(json);
                        appListDictionary = defaultAppsData["Turkish"];
                        break;
                    }
                case OSLanguage.ENG:
                    {
                        defaultAppsData = JsonUtil.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(json);
                        appListDictionary = defaultAppsData["English"];
                        break;
                    }
                case OSLanguage.RUS:
                    {
                        defaultAppsData = JsonUtil.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(json);
                        appListDictionary = defaultAppsData["Russian"];
                        break;
                    }
                default:
                    {
                        defaultAppsData = JsonUtil.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(json);
                        appListDictionary = defaultAppsData["English"];
                        break;
                    };
            }

            return appListDictionary;
        }

        /// <summary>
        /// Chooses which manifest logo GetAppIconByPackage prefers. SmallIcon tries SmallLogo then
        /// Logo, LargeIcon the reverse, and both then fall back to the package logo; StoreIcon uses
        /// only the package logo.
        /// </summary>
        public enum IconType
        {
            SmallIcon,
            LargeIcon,
            StoreIcon
        }

        /// <summary>
        /// Returns image bytes for a package's logo, with fully transparent pixels painted in the
        /// tile background color. The package is the first of the current user's whose name starts
        /// with packageName, ignoring case, so a short prefix matches whichever such package comes
        /// first. A null or empty packageName returns null, and a package that is not found gets
        /// the embedded default icon. An error while reading the package is logged and returns
        /// null.
        /// </summary>
        public static Byte[] GetAppIconByPackage(String packageName, String subPackageName, IconType iconType)
        {
            string appLogoPath = null;
            byte[] icon = null;
            if (!String.IsNullOrEmpty(packageName))
            {
                var pm = new PackageManager();
                String userSID = System.Security.Principal.WindowsIdentity.GetCurrent().User.Value;

                var pkg = pm.FindPackagesForUser(userSID).FirstOrDefault(p => p.Id.Name.StartsWith(packageName, StringComparison.InvariantCultureIgnoreCase));
                if (pkg != null)
                {
                    try
                    {
                        String installedLocation = pkg.InstalledLocation.Path;
                        String manifest = System.IO.Path.Combine(installedLocation, "AppxManifest.xml");
                        var packageApp = XMLHelper.GetPackageFromAppManifest(manifest);
                        // This language is preferred when several logo files match in the search
                        // below.
                        var localization = GetEligibleLocalization(packageApp.Languages);
                        Application applicationApp = null;
                        if (packageApp.Applications != null)
                        {
                            if (!String.IsNullOrEmpty(subPackageName))
                            {
                                // A short id such as "microsoft.Mail" becomes
                                // "Microsoft.WindowsLive.Mail", and the first application whose Id
                                // starts with it is chosen.
                                subPackageName = ApplicationIdAppDictionary.ContainsKey(subPackageName)
                                    ? ApplicationIdAppDictionary[subPackageName]
                                    : subPackageName;
                                applicationApp = packageApp.Applications.FirstOrDefault(a => a.Id.StartsWith(subPackageName));
                            }

                            // Without a name or a match the first application is used. An empty
                            // list throws here and ends in the catch below, which returns null.
                            applicationApp = applicationApp ?? packageApp.Applications[0];
                            // Only the parsed manifest object in memory changes, and "#00A100" is
                            // used when the manifest gives no color.
                            applicationApp.VisualElements.BackgroundColor = applicationApp.VisualElements.BackgroundColor ?? "#00A100";
                                        
                            // Fixed colors per package name override the manifest, and for
                            // "winstore" the small logo file name is replaced too, before the logo
                            // search runs.
                            if(pkg.Id.Name.Equals("winstore", StringComparison.InvariantCultureIgnoreCase)){
                                applicationApp.VisualElements.BackgroundColor = "#00A100";
                                applicationApp.VisualElements.SmallLogo = "tilesmall.png";
                            }else if(pkg.Id.Name.Equals("FileManager", StringComparison.InvariantCultureIgnoreCase)){
                                if(applicationApp.Id.Equals("Microsoft.Windows.FileManager", StringComparison.InvariantCultureIgnoreCase))
                                    applicationApp.VisualElements.BackgroundColor = "#0A56BE";
                                else
                                    applicationApp.VisualElements.BackgroundColor = "#009AAC";
                            }
                        }
                        // When the manifest has no applications, applicationApp stays null, and
                        // Small and Large fall through to the package logo only.
                        switch (iconType)
                        {
                            case IconType.SmallIcon:
                                if (applicationApp != null && applicationApp.VisualElements != null)
                                {
                                    appLogoPath = GetAppLogoPath(installedLocation, applicationApp.VisualElements.SmallLogo, localization);
                                    if (String.IsNullOrEmpty(appLogoPath))
                                        appLogoPath = GetAppLogoPath(installedLocation, applicationApp.VisualElements.Logo, localization);
                                }
                                if (String.IsNullOrEmpty(appLogoPath))
                                    if (packageApp.Properties != null)
                                        appLogoPath = GetAppLogoPath(installedLocation, packageApp.Properties.Logo, localization);
                                break;
                            case IconType.LargeIcon:
                                if (applicationApp != null && applicationApp.VisualElements != null)
                                {
                                    appLogoPath = GetAppLogoPath(installedLocation, applicationApp.VisualElements.Logo, localization);
                                    if (String.IsNullOrEmpty(appLogoPath))
                                        appLogoPath = GetAppLogoPath(installedLocation, applicationApp.VisualElements.SmallLogo, localization);
                                }
                                if (String.IsNullOrEmpty(appLogoPath))
                                    if (packageApp.Properties != null)
                                        appLogoPath = GetAppLogoPath(installedLocation, packageApp.Properties.Logo, localization);
                                break;
                            case IconType.StoreIcon:
                                if (packageApp.Properties != null)
                                    appLogoPath = GetAppLogoPath(installedLocation, packageApp.Properties.Logo, localization);
                                break;
                        }
                        if (!String.IsNullOrEmpty(appLogoPath))
                        {
                            // The image is copied into a new Bitmap and the original is disposed
                            // at once, because Image.FromFile keeps the file locked until
                            // disposal. The copy is a Bitmap whose pixels SetPixel can change.
                            Image img = Image.FromFile(appLogoPath);
                            Bitmap bmp = new Bitmap(img);
                            img.Dispose();
                            // Only pixels with alpha exactly 0 are replaced, so partly transparent
                            // edges keep their color. GetPixel runs once per pixel, which means
                            // 1,936 reads for a 44 by 44 logo.
                            for (int y = 0; y < bmp.Height; y++) {
                                for (int x = 0; x < bmp.Width; x++) {
                                    if (applicationApp != null && bmp.GetPixel(x, y).A == 0){
                                        bmp.SetPixel(x, y, System.Drawing.ColorTranslator.FromHtml(applicationApp.VisualElements.BackgroundColor));
                                    }
                                }
                            }

                            // ImageConverter turns the finished bitmap into the byte array
                            // returned to the caller.
                            ImageConverter converter = new ImageConverter();
                            icon = (byte[])converter.ConvertTo(bmp, typeof(byte[]));
                            bmp.Dispose();
                        }
                        else
                        {
                            // When no logo file is found, the default icon embedded in the
                            // assembly under this resource name is returned instead.
                            var resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("CyleNoUtils.Assets.DefaultAppIcon.png");
                            var bitmap = new Bitmap(resourceStream);
                            var converter = new ImageConverter();
                            icon = (byte[])converter.ConvertTo(bitmap, typeof(byte[]));
                            bitmap.Dispose();
                            resourceStream.Dispose();
                        }
                    }
                    catch
                    {
                        // Any failure above leaves icon null, so the caller receives null.
                        Logger.LogError(String.Format("Cant find {0} for {1} - {2}", iconType, packageName, subPackageName));
                    }
                }
                else {
                    // A package that is not installed gets the same embedded default icon. This
                    // branch is outside the try, so an error here reaches the caller.
                    var resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("CyleNoUtils.Assets.DefaultAppIcon.png");
                    var bitmap = new Bitmap(resourceStream);
                    var converter = new ImageConverter();
                    icon = (byte[])converter.ConvertTo(bitmap, typeof(byte[]));
                    bitmap.Dispose();
                    resourceStream.Dispose();
                }
            }
            return icon;
        }

        /// <summary>
        /// Picks the manifest language that matches the installed OS UI language, not the thread's
        /// culture. Ignoring case, it tries in order the full name ("tr-TR"), the two-letter name
        /// ("tr"), the ISO three-letter name ("tur") and the Windows three-letter name ("TRK").
        /// Otherwise it returns the first listed language, or "" when the list is empty or null.
        /// </summary>
        private static string GetEligibleLocalization(string[] languages)
        {
            if (languages != null)
            {
                var locale = System.Globalization.CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;
                var locale3 = System.Globalization.CultureInfo.InstalledUICulture.ThreeLetterISOLanguageName;
                var locale3w = System.Globalization.CultureInfo.InstalledUICulture.ThreeLetterWindowsLanguageName;
                var localeCulture = System.Globalization.CultureInfo.InstalledUICulture.Name;
                if (languages.Contains(localeCulture, StringComparer.InvariantCultureIgnoreCase))
                    return localeCulture;
                else if (languages.Contains(locale, StringComparer.InvariantCultureIgnoreCase))
                    return locale;
                else if (languages.Contains(locale3, StringComparer.InvariantCultureIgnoreCase))
                    return locale3;
                else if (languages.Contains(locale3w, StringComparer.InvariantCultureIgnoreCase))
                    return locale3w;
                else if (languages.Length > 0)
                    return languages[0];
                else
                    return string.Empty;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns null when the logo name is missing. Any folder in the manifest path is dropped,
        /// so "Assets\Logo.png" becomes "Logo.png", and the search then covers every folder under
        /// the package. Only the scale-100 variant is looked for.
        /// </summary>
        private static string GetAppLogoPath(String dir, String logoFileName, String localization)
        {
            var scale = "scale-100";
            localization = localization ?? string.Empty;
            if (String.IsNullOrEmpty(logoFileName))
                return null;
            var logo = new FileInfo(System.IO.Path.Combine(dir, logoFileName));
            logoFileName = logo.Name;
            return SearchDisplayIcon(dir, logo.Name, scale, localization);
        }

        private static string SearchDisplayIcon(string dir, string logoFileName, string scale, string localization)
        {
            // Tries the exact name first, then the scale variant, then the language variant. For
            // "Logo.png", ChangeExtension yields "Logo.scale-100.png" and, with "en-US",
            // "Logo.en-US.png". With an empty localization the third search repeats the first.
            var files = Directory.GetFiles(dir, logoFileName, SearchOption.AllDirectories);
            if (files.Length == 0)
                files = Directory.GetFiles(dir, Path.ChangeExtension(logoFileName, scale + Path.GetExtension(logoFileName)), SearchOption.AllDirectories);
            if (files.Length == 0)
                files = Directory.GetFiles(dir, Path.ChangeExtension(logoFileName, localization + Path.GetExtension(logoFileName)), SearchOption.AllDirectories);

            // Among the matches, a path containing the localization text wins. An empty
            // localization matches every path, so the first file is taken.
            foreach (var f in files)
                if (f.Contains(localization))
                    return f;
            if (files.Length >= 1)
                return files[0];
            else
                return null;
        }

        /// <summary>
        /// Takes the part of the id before the first underscore, so
        /// "microsoft.windowscommunicationsapps_8wekyb3d8bbwe!..." gives
        /// "microsoft.windowscommunicationsapps". It returns the first HKCU ActivatableClasses
        /// package key that contains this text as a case-sensitive substring, or "" if none does.
        /// An id without an underscore makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public static String GetPackageName(String appUserModelId)
        {
            String packageName = "";
            string packageIdentifier = appUserModelId.Substring(0, appUserModelId.IndexOf('_'));
            string[] packages;
            using (RegistryKey packageRoot = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Classes\ActivatableClasses\Package"))
                packages = packageRoot.GetSubKeyNames();
            foreach (string packageFullName in packages)
            {
                if (packageFullName.Contains(packageIdentifier))
                {
                    return packageFullName;
                }
            }
            return packageName;
        }

        /// <summary>
        /// Returns the package name of the app the user chose for an extension given without its
        /// dot, so "jpg" reads the ProgId under FileExts\.jpg\UserChoice. Path.Combine joins the
        /// registry key segments with backslashes. When no choice is recorded, or the ProgId is
        /// neither the photo type nor starts with "AppX", the result is "".
        /// </summary>
        public static String GetAssociatedApplication(String extension)
        {
            object associatedApp = RegistryUtil.GetValue(RegistryHive.CurrentUser, Path.Combine(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts", "." + extension, "UserChoice"), "ProgId", null);
            string associatedAppName = String.Empty;

            if (associatedApp == null)
                return String.Empty;

            string appUserModelId = (String)associatedApp;
            // The photo ProgId maps to a different package name on Windows 8 and 8.1, and other
            // versions return "".
            if (appUserModelId == "Microsoft.PhotoManager.imagetype")
            {
                if (SystemChecker.GetOSVersion() == OSVersion.WIN8)
                {
                    associatedAppName = "microsoft.windowsphotos";
                }
                else if (SystemChecker.GetOSVersion() == OSVersion.WIN8_1)
                {
                    associatedAppName = "FileManager";
                }
            }
            else if (appUserModelId.StartsWith("AppX"))
            {
                // An "AppX" ProgId is resolved through its Application key to the full
                // AppUserModelID, and the text before its first underscore is returned as the
                // package name.
                object fullName = RegistryUtil.GetValue(RegistryHive.CurrentUser, Path.Combine("Software\\Classes", appUserModelId, "Application"), "AppUserModelID", null);
                if (fullName != null)
                {
                    associatedAppName = ((String)fullName).Substring(0, ((String)fullName).IndexOf('_'));
                }
            }

            return associatedAppName;
        }
    }
    
    /// <summary>
    /// Manifest model filled by XMLHelper.GetPackageFromAppManifest. The code above reads
    /// Applications, Languages and Properties, and treats a null Applications as a package with no
    /// apps.
    /// </summary>
    public class Package
    {
        public Identity Identity { get; set; }
        public Properties Properties { get; set; }
        public Prerequisites Prerequisites { get; set; }
        public Application[] Applications { get; set; }
        public string[] Languages { get; set; }
    }

    public class Identity
    {
        public string Name { get; set; }
        public string Version { get; set; }
        public string Publisher { get; set; }
        public string ProcessorArchitecture { get; set; }
    }

    /// <summary>
    /// Logo is the package-level fallback for Small and Large icons and the only source for
    /// StoreIcon.
    /// </summary>
    public class Properties
    {
        public String DisplayName { get; set; }
        public String PublisherDisplayName { get; set; }
        public String Logo { get; set; }
    }

    public class Prerequisites
    {
        public String OSMinVersion { get; set; }
        public String OSMaxVersionTested { get; set; }
    }

    /// <summary>
    /// Id is matched by prefix when an app is picked, and a null Executable is recorded as
    /// "WWAHost".
    /// </summary>
    public class Application
    {
        public VisualElements VisualElements { get; set; }
        public String Id { get; set; }
        public String Executable { get; set; }
        public String EntryPoint { get; set; }
         
    }

    /// <summary>
    /// Logo and SmallLogo are manifest file paths whose folder part the search ignores.
    /// BackgroundColor is an HTML color string passed to ColorTranslator.FromHtml, and
    /// GetAppIconByPackage may overwrite it in memory.
    /// </summary>
    public class VisualElements
    {
        public DefaultTile DefaultTile { get; set; }
        public SplashScreen[] SplashScreen { get; set; }
        public String DisplayName { get; set; }
        public String Logo { get; set; }
        public String SmallLogo { get; set; }
        public String Description { get; set; }
        public String ForegroundText { get; set; }
        public String BackgroundColor { get; set; }
        public String ToastCapable { get; set; }
    }

    public class DefaultTile
    {
        public String ShowName{ get; set; }
    }

    public class SplashScreen
    {
        public String Image { get; set; }
        public String BackgroundColor { get; set; }
    }
}
