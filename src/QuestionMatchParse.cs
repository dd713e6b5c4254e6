using System.Collections.Generic;
using ExcelParser;

/// <summary>
/// Card sprites of a quiz question: the cards of the creatures the DeepseaQuestions row offers.
/// An answer is a creature id.
/// </summary>
public static class QuestionMatchParse
{
    public static List<string> GetSpriteList(int topicId)
    {
        var result = new List<string>();
        var bean = DataMgrBase<DeepseaQuestionsMgr>.instance.GetDataById(topicId);
        if (bean == null)
        {
            return result;
        }
        foreach (int creatureId in new[] { bean.Creature1, bean.Creature2, bean.Creature3, bean.Creature4 })
        {
            if (creatureId != 0)
            {
                result.Add(CreatureParse.GetCard(creatureId));
            }
        }
        return result;
    }

    public static string GetSprite(int topicId, int answer)
    {
        return CreatureParse.GetCard(answer);
    }
}
