/// <summary>
/// 课题问答的一个选项
/// </summary>
public class QuestionData
{
    public string panel;
    public string panel_pic;
    public string panel_picAbName;
    public string plane_audio_01;
    public string plane_audioAbName_01;
    public string plane_audio_02;
    public string plane_audioAbName_02;
    /// <summary>
    /// True when choosing this option is the correct answer.
    /// </summary>
    public bool isRight;
}
