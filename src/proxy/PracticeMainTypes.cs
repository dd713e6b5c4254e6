/*
 * Shared practice data: a reward id and count pair, plus event-name strings that PracticeMainProxy
 * and PlaneGamePanel raise through EventDispatcher.
 */
using ExcelParser;
using Newtonsoft.Json;
using UnityEngine;

namespace proxy
{
    public class PracticeRewardClass
    {
        public int RewardID;
        public int RewardNum;
    }

    public class PracticeMainEventType
    {
        public const string MsgPracticeItemStateChange = "PracticeMainEventType.OnPracticeItemStateChange";
        public const string MsgPracticeInterludeOver = "PracticeMainEventType.MsgPracticeInterludeOver";

        public const string TopicNotficNextGame = "PracticeMainEventType.TopicNotficNextGame";
    }


}
