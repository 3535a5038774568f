/*
 * Event arguments that carry the message from a failed ad load.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs() {
        }
        public string Message { get; set; }
    }
}
