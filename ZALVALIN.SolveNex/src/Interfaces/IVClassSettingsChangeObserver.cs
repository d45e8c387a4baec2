/*
 * Callback contract for objects told when network, internet or CyleNo server availability, or
 * CyleNo status, changes.
 */
using ZALVALIN.SolveNex.Models;

namespace ZALVALIN.SolveNex.Interfaces
{
    public interface IVClassSettingsChangeObserver
    {
        void NetworkAvailabilityChanged(bool value);

        void InternetAvailabilityChanged(bool value);

        void CyleNoServerAvailabilityChanged(bool value);
        void CyleNoStatusChanged(CyleNoStatus status);
    }
}
