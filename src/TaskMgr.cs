using System;
using ExcelParser;

/// <summary>
/// Loads Task.txt as TaskBean rows and returns one by id.
/// </summary>
public class TaskMgr : DataMgrBase<TaskMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "Task.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(TaskBean);
    }

    /// <summary>
    /// 根据id获取TaskBean
    /// </summary>
    public TaskBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (TaskBean)bean;

        return null;
    }
}
