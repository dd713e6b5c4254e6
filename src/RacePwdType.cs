/// <summary>
/// 家长验证的来源；免费解锁竞速走商店流程，验证通过后执行传入的回调
/// </summary>
public enum RacePwdType
{
    FreeUnlock = (int)UI.PanelType.ShopPanel,
}
