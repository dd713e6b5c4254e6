/*
 * Sets up and animates the question-match answer cards. Init collects up to six
 * QuestionMatchSelectCard components, from cards_flip_1 to cards_flip_6, with their sprites
 * hidden. RefreshCardSprite takes a topic's sprite list, uses that many cards from the start of
 * the list, and hands them the sprites in shuffled order. Card-group clip names are prefixed with
 * the number of cards in use. On the boss's turn, either every card or two random ones flip,
 * depending on the proxy's anger flag.
 */
using proxy;
using System.Collections.Generic;
using UnityEngine;
using Core;

public class QuestionCardAnimationKey
{
    public const string Merge = "card_merge";         // 03合并
    public const string Disperse = "card_disperse";   // 04发散
}
public class QuestionCardFilpAnimationState
{
    public const string Front = "front";                  // 02表面
    public const string Reverse = "reverse";              // 01反面
    public const string FrontFilp = "front_filp";         // 翻盘 正面
    public const string ReverseFilp = "reverse_filp";     // 翻盘 反面
}
public class QuestionCardController
{
    /// <summary>
    /// Number of cards in use for the current topic, set by RefreshCardSprite. It prefixes
    /// card-group clip names and bounds the random picks.
    /// </summary>
    private int m_targetCardNum;
    private Transform m_cardTrans;
    private Animator m_cardAnimator;
    private QuestionMatchProxy m_proxy;
    /// <summary>
    /// Physical card slots in name order. This order never changes; only the position and sprite
    /// each card is given do.
    /// </summary>
    private List<QuestionMatchSelectCard> m_matchSelectCards = new List<QuestionMatchSelectCard>();
    public void Init()
    {
        m_cardTrans = GameObject.Find("QuestionMatch").transform.Find("cards");
        m_proxy= TSingleton<ProxyManager>.GetInstance().GetProxyByType<QuestionMatchProxy>();
        if (m_cardTrans)
        {
            m_cardAnimator = m_cardTrans.GetComponent<Animator>();
            // Missing cards are skipped, so the list can hold fewer than six, and
            // RefreshCardSprite needs a sprite list no longer than it.
            for (int i = 0; i < 6; i++)
            {
                Transform spriteCard = m_cardTrans.Find("cards_flip_" + (i + 1));
                if (spriteCard)
                {
                    QuestionMatchSelectCard selectCard = spriteCard.gameObject.GetComponent<QuestionMatchSelectCard>();
                    if (selectCard == null)
                    {
                        selectCard = spriteCard.gameObject.AddComponent<QuestionMatchSelectCard>();
                    }
                    selectCard.SetSpriteActive(false);
                    m_matchSelectCards.Add(selectCard);
                }
            }
        }
    }
    public void UnInit()
    {
        if (null != m_matchSelectCards)
        {
            for (int i = 0; i < m_matchSelectCards.Count; i++)
            {
                m_matchSelectCards[i].UnInit();
            }
            m_matchSelectCards.Clear();
            // Because the list is set to null, UnInit has to be the last call on this instance.
            m_matchSelectCards = null;
        }
    }
    public void RefreshCardSprite(int topicId)
    {
        // 1.配置转换
        List<string> spritList = QuestionMatchParse.GetSpriteList(topicId);
        // Shuffles the first m_targetCardNum slots, then gives card i of the shuffled list
        // position i and sprite i. For example, with three sprites shuffled into slots 2, 0, 1,
        // slot 2 shows the first sprite.
        m_targetCardNum = spritList.Count;

        // 2.牌面混淆
        List<QuestionMatchSelectCard> result = new List<QuestionMatchSelectCard>();
        for (int i = 0; i < m_targetCardNum; i++)
        {
            result.Add(m_matchSelectCards[i]);
        }
        // A new generator is made on each call. Each position i swaps with a random position from
        // i to the end, a Fisher-Yates shuffle.
        System.Random rd = new System.Random();
        for (int i = 0; i < result.Count; i++)
        {
            // Next's upper bound is exclusive, so every remaining card can be picked as a swap target.
            int index = rd.Next(i, result.Count);
            if (index != i)
            {
                var temp = result[i];
                result[i] = result[index];
                result[index] = temp;
            }
        }
        for (int i = 0; i < result.Count; i++)
        {
            QuestionMatchSelectCard card = result[i];
            if (card != null) 
            {
		        card.Init(i, spritList[i]);
            }
	    }
    }
    // 0：0张牌 2：2张牌 3：3张牌 4：4张牌 6：6张牌
    public void PlayCardAnimation(string animatorName)
    {
        // For example, four cards in use with Merge plays the state 4card_merge.
        m_cardAnimator.Play(m_targetCardNum + animatorName);
    }
    public void PlayBossCardAnimation()
    {
        if (m_proxy.IsBossAngry())
        {
            // When angry, every card in the list, used or not, flips to its back and has its
            // sprite hidden.
            PlayCardFilpAnimation(QuestionCardFilpAnimationState.ReverseFilp);
        }
        else
        {
            int maxCount = 2;
            //随机取2又不同的数
            List<int> nRd = new List<int>();
            // Loops until two distinct indexes are drawn. With fewer than two cards in use it never ends.
            while (true)
            {
                int num = UnityEngine.Random.Range(0, m_targetCardNum);
                if (!nRd.Contains(num))
                {
                    nRd.Add(num);
                    if (nRd.Count >= maxCount) break;
                }
            }

            //翻转选中的2张牌
            for (int i = 0; i < maxCount; i++)
            {
                // These indexes are slots, not shuffled positions, so the two flipped cards are
                // random among the first m_targetCardNum slots.
                int index = nRd[i];

                m_matchSelectCards[index].SetSpriteActive(false);
                PlayFilpAnimation(index, QuestionCardFilpAnimationState.ReverseFilp);
            }
        }
    }
    private void PlayCardFilpAnimation(string animationName, bool isActive=false)
    {
        for (int i = 0; i < m_matchSelectCards.Count; i++)
        {
            PlayFilpAnimation(i, animationName);
            // Sprite visibility is set after the flip clip starts; it defaults to hidden.
            m_matchSelectCards[i].SetSpriteActive(isActive);
        }
    }

    private void PlayFilpAnimation(int index, string animationName)
    {
        m_matchSelectCards[index].PlayAnimation(animationName);
    }
}
