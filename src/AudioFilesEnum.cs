/// <summary>
/// 按音效名取 AudioFiles 表中的ID
/// </summary>
public enum AudioFilesEnum
{
    BTN_Qiuxian = 170101,
    SFX_jietu_gaojihu_01 = 170102,
}
