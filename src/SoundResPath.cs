using UnityEngine;

/// <summary>
/// 声音资源加载路径（StreamingAssets目录之后的路径）
/// </summary>
public class SoundResPath
{
    /// <summary>
    /// 公共声音资源包的加载路径
    /// </summary>
    public const string Common = "audio_overall";

    /// <summary>
    /// 竞答（小乌龟内容包）声音资源包的加载路径
    /// </summary>
    public const string QuestionMatch = "audio_questionmatch";

    /// <summary>
    /// 问海声音资源包的加载路径
    /// </summary>
    public const string Ocean = "audio_ocean";

    /// <summary>
    /// 手册（瓶子）声音资源包的加载路径
    /// </summary>
    public const string Handbook = "audio_handbook";

    /// <summary>
    /// UI声音资源包的加载路径
    /// </summary>
    public const string UI = "audio_ui";

    /// <summary>
    /// 背景音乐声音资源包的加载路径
    /// </summary>
    public const string Background = "audio_background";
}
