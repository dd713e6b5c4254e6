using System;
using System.Collections.Generic;

/// <summary>
/// The buttons of a dialog, each a Msg id of its label, in the order added, with the action
/// the button runs before the dialog closes.
/// </summary>
public class DialogAction
{
    private List<string> m_buttonIds = new List<string>();
    private Dictionary<string, Action> m_actions = new Dictionary<string, Action>();

    public List<string> ButtonIds
    {
        get { return m_buttonIds; }
    }

    public void Add(string buttonId, Action action)
    {
        if (!m_actions.ContainsKey(buttonId))
        {
            m_buttonIds.Add(buttonId);
        }
        m_actions[buttonId] = action;
    }

    public void Invoke(string buttonId)
    {
        Action action;
        if (m_actions.TryGetValue(buttonId, out action) && action != null)
        {
            action();
        }
    }
}
