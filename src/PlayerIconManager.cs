/*
 * Builds a player's avatar sprite from appearance data. The job picks a boy or girl prefix, the
 * hair id is appended, and the lowercased name is loaded asynchronously from the player icon
 * bundle; the default icon is used when the sprite is missing.
 */
using System;
using Common.SecurityUtil;
using Core;
using ResourceLoader;
using UnityEngine;

/// <summary>
/// 玩家图标管理器
/// </summary>
public class PlayerIconManager
{
    public PlayerIconManager()
    {

    }

    /// <summary>
    /// 通过玩家外观生成图标
    /// </summary>
    public static void GenerateSprite(COMMON.Surface surface, Action<Sprite> callbackFun)
    {
        if (surface == null)
        {
            Debug.LogError("surface value null");
            return;
        }
        string abName = "girl_";
        // Only job 1 gives the boy prefix; any other value, including 0, gives girl. Example: job
        // 1 with hair 11010001 gives boy_11010001.
        if (surface.Job == 1)
        {
            abName = "boy_";
        }
        GenerateIcon(abName + surface.Hair, callbackFun);
    }
    private static void GenerateIcon(string spriteName, Action<Sprite> callbackFun)
    {
        var resId = spriteName.ToLower();
        var iconName = Common.Utils.GetAssetName(resId, AssetSuffixEnum.png);
        var resourceMgr = TSingleton<ResourceManagerNew>.GetInstance();
        resourceMgr.LoadAssetAsync<Sprite>(iconName, "maps_tropic01_icon_playericon", s => {
            if (s == null)
            {
                GenerateIcon("default", callbackFun);
            }
            else
            {
                callbackFun(s);
            }
        });
    }
}
