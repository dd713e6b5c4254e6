/*
 * Holds the event names for TV remote key-down, long-press and key-up input.
 */
using UnityEngine;
using UnityEngine.UI;

public class TvInputEventType
{
    public const string TvInputKeyDown = "TvInputKeyDown";
    public const string TvInputKeyLongPress = "TvInputKeyLongPress";
    public const string TvInputKeyUp = "TvInputKeyUp";
}
