/*
 * Event keys passed to EventDispatcher by the ocean encyclopedia items.
 */
using UnityEngine;

namespace UI
{
    public class OceanSystemEventsType
    {
        public const string ShowContent = "ShowContent";
        public const string DownloadUpdate = "DownloadUpdate";
    }
}
