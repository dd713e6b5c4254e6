/*
 * Holds string constants, each equal to its own name, used as event type keys.
 */
using UnityEngine;

public class UmengDataType {
    public const string DownloadError = "DownloadError";
    public const string Guide = "Guide";
    public const string Topic = "Topic";
    public const string GetStar = "GetStar";
    public const string ConsumeType = "ConsumeType";
    public const string BuyClothes = "BuyClothes";
    public const string WatchCreature = "WatchCreature";
    public const string TopicSuccess = "TopicSuccess";
    public const string TopicFail = "TopicFail";
}
