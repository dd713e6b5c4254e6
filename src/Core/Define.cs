/*
 * Shared enumerations for the core layer: asset bundle categories, file and file name kinds, a
 * bit-flag log level, and a change-notification delegate.
 */
using System;
using LitJson;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using Google.Protobuf;

namespace Core
{
    public enum AssetBundleType
    {
        UI = 0,
        Icon = 1,
        AI = 2,
        Model = 3,
        Effect = 4,
        Audio = 5,
    }

    public enum CopyFileType
    {
        TerrainDataConfig = 0,
    }

    /// <summary>
    /// The delegate takes no parameters, so subscribers learn only that data changed, not what
    /// changed.
    /// </summary>
    public delegate void DOnDataEditChanged();

    public enum FileType
    {
        OT_NONE = 0,
        /// <summary>
        /// OT_PREFABS and the members after it take values 1 to 5 from declaration order, so
        /// inserting a member shifts the values of every member after it.
        /// </summary>
        OT_PREFABS,
        /// <summary>
        /// 脚本文件
        /// </summary>
        OT_MONO_SCRIPT,
        /// <summary>
        /// 音频文件
        /// </summary>
        OT_AUDIO_CLIP,
        /// <summary>
        /// 图片
        /// </summary>
        OT_PNG,
        /// <summary>
        /// FMOD资源文件
        /// </summary>
        OT_FMOD_EVENT
    }

    public enum FileNameType
    {
        NONE = 0,

        RESOURCE_NAME = 1

    }


    /// <summary>
    /// 日志简易级别定义
    /// </summary>
    [Flags]
    public enum LogLevel
    {
        /// <summary>
        /// Each level is a separate bit, so levels combine with |. For example, DEBUG | ERROR is
        /// 0x0009, and NONE is the empty mask.
        /// </summary>
        NONE = 0x0,
        DEBUG = 0x0001,
        INFO = 0x0002,
        WARNING = 0x0004,
        ERROR = 0x0008,
        EXCEPT = 0x0010,
        CRITICAL = 0x0020
    }
}
