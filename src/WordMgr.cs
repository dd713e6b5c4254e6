/// <summary>
/// Ties WordBean and the Word.txt table to the shared manager base, with a typed lookup by id.
/// </summary>
public class WordMgr : ExcelParser.DataMgrBase<WordMgr> {
    protected override string GetXlsxPath() {
        return "Word.txt";
    }
    protected override System.Type GetBeanType() {
        return typeof(WordBean);
    }
    /// <summary>
    /// 若数据结构体，数据管理构类名过长，IDE无法推荐函数名,就自己添加获取数据函数
    /// 方便IDE推荐
    /// </summary>
    public WordBean GetDataById(object id) {
        var bean = _GetDataById(id);
        // A missing entry stays null; any other result is cast to WordBean.
        return (WordBean)(bean == null ? null : bean);
    }
}
