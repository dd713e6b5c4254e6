using Core;
using UI;

/// <summary>
/// Opens the dialog and notice screens. The DialogPanel gets data { title, content, DialogAction }
/// (a DialogAction without buttons gets the confirm button 100001); the NoticePanel gets
/// data { text }.
/// </summary>
public class DialogSystem : TSingleton<DialogSystem>
{
    private const string ConfirmButtonId = "100001";

    public void ShowNoticePanel(string msg)
    {
        UIData uiData = new UIData();
        uiData.data = new object[] { msg };
        EventDispatcher.TriggerEvent<PanelType, UIData>(UIEventsType.ShowUIPanel, PanelType.NoticePanel, uiData);
    }

    public void ShowErrorNoticePanel(int errorCode)
    {
        ShowNoticePanel(ErrorMsgParse.GetContent(errorCode));
    }

    /// <summary>
    /// Dialog with the text of an error code; param fills the {0} of that text.
    /// </summary>
    public void ShowErrorDialogPanel(int errorCode, DialogAction dialogAction = null, string title = null, object param = null)
    {
        string content = ErrorMsgParse.GetContent(errorCode);
        if (param != null)
        {
            content = string.Format(content, param);
        }
        if (dialogAction == null)
        {
            dialogAction = new DialogAction();
        }
        if (dialogAction.ButtonIds.Count == 0)
        {
            dialogAction.Add(ConfirmButtonId, null);
        }
        UIData uiData = new UIData();
        uiData.data = new object[] { title, content, dialogAction };
        EventDispatcher.TriggerEvent<PanelType, UIData>(UIEventsType.ShowUIPanel, PanelType.DialogPanel, uiData);
    }
}
