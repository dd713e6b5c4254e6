/// <summary>
/// POD Class
/// </summary>
public class HandbookInfo
{
    private int m_handbookId = 0;
    private bool m_isStudyHandbook = false;

    /// <summary>
    /// isStudyHandbook defaults to false, so an entry counts as unstudied unless the caller says
    /// otherwise; Clone passes the current flag back through here.
    /// </summary>
    public HandbookInfo(int handbookId, bool isStudyHandbook = false)
    {
        m_handbookId = handbookId;
        m_isStudyHandbook = isStudyHandbook;
    }

    /// <summary>
    /// The flag only moves from false to true; nothing in this class clears it again.
    /// </summary>
    public void StudyHandbook()
    {
        m_isStudyHandbook = true;
    }

    public int GetHandbookId()
    {
        return m_handbookId;
    }

    public bool IsStudyHandbook()
    {
        return m_isStudyHandbook;
    }

    public bool IsExistHandbook(int handbookId)
    {
        return m_handbookId == handbookId;
    }

    public HandbookInfo Clone()
    {
        return new HandbookInfo(m_handbookId, m_isStudyHandbook);
    }
}
