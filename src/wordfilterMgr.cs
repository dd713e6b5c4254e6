/// <summary>
/// Ties wordfilterBean and the wordfilter.txt table to the shared manager base, with a typed lookup
/// by id.
/// </summary>
public class wordfilterMgr : ExcelParser.DataMgrBase<wordfilterMgr> {
    protected override string GetXlsxPath() {
        return "wordfilter.txt";
    }
    protected override System.Type GetBeanType() {
        return typeof(wordfilterBean);
    }
    /// <summary>
    /// 若数据结构体，数据管理构类名过长，IDE无法推荐函数名,就自己添加获取数据函数
    /// 方便IDE推荐
    /// </summary>
    public wordfilterBean GetDataById(object id) {
        var bean = _GetDataById(id);
        // A missing entry stays null; any other result is cast to wordfilterBean.
        return (wordfilterBean)(bean == null ? null : bean);
    }
}
