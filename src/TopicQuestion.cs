/*
 * One question's text, its audio and bundle name, the isChoose flag and its option list.
 */
using System.Collections.Generic;

/// <summary>
/// 课题问答的一道题和它的选项
/// </summary>
public class TopicQuestion
{
    public string question;
    public string question_audio;
    public string questionAbName;
    public bool isChoose;
    public List<QuestionData> questionList = new List<QuestionData>();
}
