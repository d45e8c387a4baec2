/*
 * Implements the service's remote operations on the machine: killing processes by name, writing
 * lock flags and login details under a LocalMachine registry key, building and applying an
 * AppLocker policy that allows or denies the camera app, resyncing the clock, deleting folders and
 * reporting the assembly version. The registry writers open the key in the view that matches the
 * OS bitness. Most of them fall back to RegistryUtil when the key is missing.
 * SetDefaultCameraRestrictionState writes the policy XML to a temp folder and passes that folder
 * to DenyApp, which applies it through a PowerShell runspace. Several operations report failure as
 * false or an empty string instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.ServiceModel;
using System.Xml;
using ZALVALIN.WCFMaintenanceService.Utils;
using Microsoft.Win32;
using ZALVALIN.CyleNoUtils.Utils;
using System.IO;
using ZALVALIN.CyleNoUtils;
using ZALVALIN.WCFMaintenanceService.Common;
using System.Management;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace ZALVALIN.WCFMaintenanceService
{
    public class MaintenanceService : IMaintenanceService
    {
        /// <summary>
        /// Tries to kill every process with the given name. A failure on one does not stop the
        /// rest, and the result is false if any kill threw. With no matching process it returns
        /// true.
        /// </summary>
        public bool KillProcess(string processName)
        {
            bool result = true;
            var processes = System.Diagnostics.Process.GetProcessesByName(processName);
            foreach (var process in processes)
            {
                try
                {
                    process.Kill();
                }
                catch (Exception)
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Passes the current shared status to the update utility, so SystemManager.CurrentSettings
        /// must be set before this is called.
        /// </summary>
        public void CheckForUpdates()
        {
            Utils.UpdateUtil.CheckForUpdates(SystemManager.CurrentSettings.CyleNoStatus);
        }

        /// <summary>
        /// Sets the console lock flag to "1" only if the registry key already exists; it does not
        /// create the key and returns true even when nothing was written. Exceptions from opening
        /// or writing propagate to the caller.
        /// </summary>
        public bool LockMyComputer()
        {
            string registryKeyPath = @"SOFTWARE\QUANETO";
            // Choosing the view by OS bitness lets a 32-bit process reach the 64-bit hive instead
            // of the redirected 32-bit view on 64-bit Windows.
            RegistryKey baseKey = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
            var regLoginKey = baseKey.OpenSubKey(registryKeyPath, true);
            if (regLoginKey != null)
            {
                regLoginKey.SetValue("CyleNoConsoleLockStatus", "1");
            }
            return true;
        }

        /// <summary>
        /// Writes the same flag as LockMyComputer, but creates it through RegistryUtil when the key
        /// is missing and turns any exception into a false result.
        /// </summary>
        public bool ChangeLockRegistryValueToLockedState()
        {
            try
            {
                string registryKeyPath = @"SOFTWARE\QUANETO";
                RegistryKey baseKey = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
                var regLoginKey = baseKey.OpenSubKey(registryKeyPath, true);
                if (regLoginKey != null)
                {
                    regLoginKey.SetValue("CyleNoConsoleLockStatus", "1");
                }
                else
                {
                    RegistryUtil.SetValue(RegistryHive.LocalMachine, registryKeyPath, "CyleNoConsoleLockStatus", "1");
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same pattern as the console lock, applied to the separate VTabletLockStatus value.
        /// </summary>
        public bool ChangeVTabletLockRegistryValueToLockedState()
        {
            try
            {
                string registryKeyPath = @"SOFTWARE\QUANETO";
                RegistryKey baseKey = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
                var regLoginKey = baseKey.OpenSubKey(registryKeyPath, true);
                if (regLoginKey != null)
                {
                    regLoginKey.SetValue("VTabletLockStatus", "1");
                }
                else
                {
                    RegistryUtil.SetValue(RegistryHive.LocalMachine, registryKeyPath, "VTabletLockStatus", "1");
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Clears the console lock flag to "0", creating it through RegistryUtil when the key is
        /// missing; unlike the locked-state writers, errors here are not caught.
        /// </summary>
        public bool UnLockMyComputer()
        {
            string registryKeyPath = @"SOFTWARE\QUANETO";
            RegistryKey baseKey = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
            var regLoginKey = baseKey.OpenSubKey(registryKeyPath, true);
            if (regLoginKey != null)
            {
                regLoginKey.SetValue("CyleNoConsoleLockStatus", "0");
            }
            else
            {
                RegistryUtil.SetValue(RegistryHive.LocalMachine, registryKeyPath, "CyleNoConsoleLockStatus", "0");
            }
            return true;
        }

        /// <summary>
        /// Tablet counterpart of UnLockMyComputer: writes "0" to VTabletLockStatus with the same
        /// fallback and no error handling.
        /// </summary>
        public bool UnLockMyComputerByVTablet()
        {
            string registryKeyPath = @"SOFTWARE\QUANETO";
            RegistryKey baseKey = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
            var regLoginKey = baseKey.OpenSubKey(registryKeyPath, true);
            if (regLoginKey != null)
            {
                regLoginKey.SetValue("VTabletLockStatus", "0");
            }
            else
            {
                RegistryUtil.SetValue(RegistryHive.LocalMachine, registryKeyPath, "VTabletLockStatus", "0");
            }
            return true;
        }

        /// <summary>
        /// Builds an AppLocker policy with five NotConfigured rule collections and adds a single
        /// camera rule to the Appx collection, with its action taken from the registry. Saves the
        /// policy as policyRule.xml in a temp subfolder and applies it with DenyApp. Returns the
        /// folder path, or an empty string if building or saving failed; DenyApp's own result is
        /// ignored.
        /// </summary>
        public string SetDefaultCameraRestrictionState()
        {
            var policyRuleXmlPath = "";
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement("AppLockerPolicy"));
                root.SetAttribute("Version", "1");
                XmlElement scriptsXmlElement = (XmlElement)root.AppendChild(doc.CreateElement("RuleCollection"));
                scriptsXmlElement.SetAttribute("Type", "Script");
                scriptsXmlElement.SetAttribute("EnforcementMode", "NotConfigured");
                XmlElement dllXmlElement = (XmlElement)root.AppendChild(doc.CreateElement("RuleCollection"));
                dllXmlElement.SetAttribute("Type", "Dll");
                dllXmlElement.SetAttribute("EnforcementMode", "NotConfigured");
                XmlElement msiXmlElement = (XmlElement)root.AppendChild(doc.CreateElement("RuleCollection"));
                msiXmlElement.SetAttribute("Type", "Msi");
                msiXmlElement.SetAttribute("EnforcementMode", "NotConfigured");
                XmlElement exeXmlElement = (XmlElement)root.AppendChild(doc.CreateElement("RuleCollection"));
                exeXmlElement.SetAttribute("Type", "Exe");
                exeXmlElement.SetAttribute("EnforcementMode", "NotConfigured");
                XmlElement appxXmlElement = (XmlElement)root.AppendChild(doc.CreateElement("RuleCollection"));
                appxXmlElement.SetAttribute("Type", "Appx");
                appxXmlElement.SetAttribute("EnforcementMode", "NotConfigured");

                // A missing key or Camera value leaves the default "1", so the camera is denied
                // unless the value is present and differs from "1"; for example "0" yields Allow.
                // A non-string value makes the cast throw, which ends in the empty-string return.
                var cameraState = "1";
                string registryKeyPath = @"SOFTWARE\QUANETO";
                RegistryKey baseKey = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
                var regLoginKey = baseKey.OpenSubKey(registryKeyPath);
                if (regLoginKey != null)
                {
                    cameraState = (string)regLoginKey.GetValue("Camera", cameraState);
                }
                if (cameraState.Equals("1", StringComparison.InvariantCultureIgnoreCase))
                {
                    cameraState = "Deny";
                }
                else
                {
                    cameraState = "Allow";
                }

                // A fresh GUID on each call gives the rule a new Id every time the policy is
                // written.
                var guid = Guid.NewGuid();
                XmlElement filePublishRuleXmlElement = (XmlElement)appxXmlElement.AppendChild(doc.CreateElement("FilePublisherRule"));
                filePublishRuleXmlElement.SetAttribute("Id", guid.ToString());
                filePublishRuleXmlElement.SetAttribute("Name", "Microsoft.Camera, Microsoft Corporation'den");
                filePublishRuleXmlElement.SetAttribute("Description", "");
                // S-1-1-0 is the well-known Everyone SID, so the rule applies to all users.
                filePublishRuleXmlElement.SetAttribute("UserOrGroupSid", "S-1-1-0");
                filePublishRuleXmlElement.SetAttribute("Action", cameraState);

                XmlElement conditionsXmlElement = (XmlElement)filePublishRuleXmlElement.AppendChild(doc.CreateElement("Conditions"));

                XmlElement filePublisherConditionXmlElement = (XmlElement)conditionsXmlElement.AppendChild(doc.CreateElement("FilePublisherCondition"));
                filePublisherConditionXmlElement.SetAttribute("BinaryName", "*");
                filePublisherConditionXmlElement.SetAttribute("ProductName", "Microsoft.Camera");
                filePublisherConditionXmlElement.SetAttribute("PublisherName", "CN=Microsoft Corporation, O=Microsoft Corporation, L=Redmond, S=Washington, C=US");

                // The wildcard binary name and version range make the condition match any version
                // of the package signed by that publisher.
                XmlElement binaryVersionRangeXmlElement = (XmlElement)filePublisherConditionXmlElement.AppendChild(doc.CreateElement("BinaryVersionRange"));
                binaryVersionRangeXmlElement.SetAttribute("HighSection", "*");
                binaryVersionRangeXmlElement.SetAttribute("LowSection", "*");
                // Uses the temp folder of the account running the service; the subfolder is
                // created on first use, and Save overwrites the file on each call.
                var tempFolder = System.IO.Path.GetTempPath();
                if (!System.IO.Directory.Exists(tempFolder + @"\SEBIT"))
                {
                    System.IO.Directory.CreateDirectory(tempFolder + @"\SEBIT");
                }
                policyRuleXmlPath = tempFolder + @"\SEBIT";
                doc.Save(policyRuleXmlPath + @"\policyRule.xml");
            }
            catch (Exception ex)
            {
                //No need to show to end user.
                return string.Empty;
            }
            // DenyApp runs only after a successful save, because the catch returns before reaching
            // it.
            DenyApp(policyRuleXmlPath);
            return policyRuleXmlPath;
        }

        /// <summary>
        /// Joins all four version parts of the executing assembly, for example 1.2.3.4.
        /// </summary>
        public string GetRControlServiceVersion()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;

            return version.Major + "." + version.Minor + "." + version.Build + "."
                   + version.Revision;
        }

        /// <summary>
        /// Runs w32tm in an in-process PowerShell runspace to rediscover time sources and resync
        /// the clock. Failures go to the Windows event log under the ControlService source rather
        /// than being thrown.
        /// </summary>
        public void UpdateDateTimeFromTimerServer()
        {
            try
            {
                using (Runspace runspace = RunspaceFactory.CreateRunspace())
                {
                    runspace.Open();
                    Pipeline pipeline = runspace.CreatePipeline();
                    string cmdLine = @"Invoke-Command -ScriptBlock {w32tm /resync /rediscover}";
                    pipeline.Commands.AddScript(cmdLine);
                    pipeline.Invoke();
                }
            }
            catch (Exception e)
            {
                EventLog.WriteEntry("ControlService", e.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Applies policyRule.xml from the given folder with Set-AppLockerPolicy, then forces a
        /// user group policy refresh in the same pipeline. On any exception it logs to the event
        /// log and returns false.
        /// </summary>
        public bool DenyApp(string ruleXmlPath)
        {
            try
            {
                using (Runspace runspace = RunspaceFactory.CreateRunspace())
                {
                    runspace.Open();
                    Pipeline pipeline = runspace.CreatePipeline();
                    var setAppLockerPolicy = new Command("Set-AppLockerPolicy");
                    setAppLockerPolicy.Parameters.Add("XmlPolicy", ruleXmlPath + @"\policyRule.xml");
                    pipeline.Commands.Add(setAppLockerPolicy);
                    string gpupdate = @"Invoke-Command -ScriptBlock {gpupdate.exe /target:user /force}";
                    pipeline.Commands.AddScript(gpupdate);
                    pipeline.Invoke();
                }
                return true;
            }
            catch (Exception e)
            {
                EventLog.WriteEntry("ControlService", e.Message, EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Deletes the folder and everything inside it. A folder that does not exist counts as
        /// success, and any error yields false.
        /// </summary>
        public bool DeleteFolder(string path)
        {
            try
            {
                if (System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.Delete(path, true);
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Stores both values under the LocalMachine key through RegistryUtil. Errors are only
        /// logged, so callers cannot tell whether the write failed.
        /// </summary>
        public void UpdatePrincipalNameandToken(string principalName, string accessToken)
        {
            try
            {
                RegistryUtil.SetValue(RegistryHive.LocalMachine, @"Software\QUANETO", "PrincipalName", principalName);
                RegistryUtil.SetValue(RegistryHive.LocalMachine, @"Software\QUANETO", "AccessToken", accessToken);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "UpdatePrincipleNameandToken");
            }
        }

        /// <summary>
        /// Same pattern for the last login user name.
        /// </summary>
        public void SetLastLoginUserName(string principalName)
        {
            try
            {
                RegistryUtil.SetValue(RegistryHive.LocalMachine, @"Software\QUANETO", "LastLoginUserName", principalName);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "SetLastLoginUserName");
            }
        }
    }
}
