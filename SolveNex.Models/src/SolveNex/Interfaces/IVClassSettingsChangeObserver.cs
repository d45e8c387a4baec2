/*
 * Callback set through which an implementer receives the new network, internet and CyleNo server
 * availability, and the new CyleNo session status.
 */
using System;
using SolveNex.Models;

namespace SolveNex.Interfaces
{
    public interface IVClassSettingsChangeObserver
    {
        void NetworkAvailabilityChanged(Boolean value);

        void InternetAvailabilityChanged(Boolean value);

        void CyleNoServerAvailabilityChanged(Boolean value);

        void CyleNoStatusChanged(CyleNoStatus status);

    } //.class
}
