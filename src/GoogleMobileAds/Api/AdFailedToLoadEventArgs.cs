#if !UNITY_CHROMEOS_USE_IA
namespace GoogleMobileAds.Api
{
    using System;

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
#endif // UNITY_CHROMEOS_USE_IA
