/*
 * Declares the WCF service contract for the maintenance service. Every method carries
 * [OperationContract], so each one is callable by clients. The contract fixes only the parameter
 * and return types; the behaviour belongs to the implementing class.
 */
using System.ServiceModel;

namespace ZALVALIN.WCFMaintenanceService
{
    [ServiceContract]
    public interface IMaintenanceService
    {
        [OperationContract]
        bool KillProcess(string processName);

        [OperationContract]
        void CheckForUpdates();

        [OperationContract]
        bool DenyApp(string path);

        [OperationContract]
        bool ChangeLockRegistryValueToLockedState();

        [OperationContract]
        bool ChangeVTabletLockRegistryValueToLockedState();

        [OperationContract]
        bool UnLockMyComputer();

        [OperationContract]
        bool UnLockMyComputerByVTablet();

        [OperationContract]
        string GetRControlServiceVersion();

        [OperationContract]
        void UpdateDateTimeFromTimerServer();

        [OperationContract]
        bool DeleteFolder(string path);

        [OperationContract]
        void UpdatePrincipalNameandToken(string principalName, string accessToken);

        [OperationContract]
        void SetLastLoginUserName(string principalName);
    }
}
