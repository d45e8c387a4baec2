using ZALVALIN.SolveNex.Interfaces;
using ZALVALIN.SolveNex.Models.Config;

namespace ZALVALIN.SolveNex.Models.Settings
{
    /// <summary>
    /// Current state of the service. Setting one of the watched values to a different value
    /// calls the observer's matching callback; setting the same value again calls nothing.
    /// </summary>
    public class CyleNoSettings
    {
        /// <summary>
        /// observer must be non-null: the setters call it on the first real change without
        /// checking.
        /// </summary>
        private readonly IVClassSettingsChangeObserver observer;
        private bool isNetworkAvailable;
        private bool isInternetAvailable;
        private bool isCyleNoServerAvailable;
        /// <summary>
        /// Fields start at false and CyleNoNotAvailable (0). Setting false or Closed first
        /// therefore raises no callback.
        /// </summary>
        private CyleNoStatus cyleNoStatus;

        public CyleNoSettings(IVClassSettingsChangeObserver observer)
        {
            this.observer = observer;
        }

        /// <summary>
        /// Config and ProcessorType are plain properties; changing them notifies no one.
        /// </summary>
        public ConfigModel Config { get; set; }

        public ProcessorType ProcessorType { get; set; }

        public bool IsNetworkAvailable
        {
            get { return isNetworkAvailable; }
            set
            {
                if (isNetworkAvailable == value)
                    return;
                isNetworkAvailable = value;
                // The field is stored before the callback, so the observer sees the new value
                // through the getter.
                observer.NetworkAvailabilityChanged(value);
            }
        }

        public bool IsInternetAvailable
        {
            get { return isInternetAvailable; }
            set
            {
                if (isInternetAvailable == value)
                    return;
                isInternetAvailable = value;
                observer.InternetAvailabilityChanged(value);
            }
        }

        public bool IsCyleNoServerAvailable
        {
            get { return isCyleNoServerAvailable; }
            set
            {
                if (isCyleNoServerAvailable == value)
                    return;
                isCyleNoServerAvailable = value;
                observer.CyleNoServerAvailabilityChanged(value);
            }
        }

        public CyleNoStatus CyleNoStatus
        {
            get { return cyleNoStatus; }
            set
            {
                if (cyleNoStatus == value)
                    return;
                cyleNoStatus = value;
                observer.CyleNoStatusChanged(value);
            }
        }
    }
}
