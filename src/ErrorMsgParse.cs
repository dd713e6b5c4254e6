using Core;
using ExcelParser;

/// <summary>
/// Text of an error code from the ErrorCode tables in the current language; a code without a
/// row reads as the code itself.
/// </summary>
public static class ErrorMsgParse
{
    public static string GetContent(int code)
    {
        if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
        {
            var bean = DataMgrBase<ErrorCode_zh_CNMgr>.instance.GetDataById(code);
            return bean != null ? bean.Content : code.ToString();
        }
        var enBean = DataMgrBase<ErrorCode_enMgr>.instance.GetDataById(code);
        return enBean != null ? enBean.Content : code.ToString();
    }
}
