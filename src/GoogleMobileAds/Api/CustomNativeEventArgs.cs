/*
 * Event argument that carries a CustomNativeTemplateAd in its settable nativeAd property.
 */
namespace GoogleMobileAds.Api
{
    using System;

    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
