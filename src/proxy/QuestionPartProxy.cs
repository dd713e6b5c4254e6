namespace proxy
{
    /// <summary>
    /// Proxy slot of the question-part screen; the panel keeps its own state.
    /// </summary>
    public class QuestionPartProxy : ProxyBase
    {
    }
}
