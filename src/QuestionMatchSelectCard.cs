/*
 * One flip card of the quiz match. Init stores the card's index and loads its sprite
 * asynchronously from the name plus ".png". AnswerRequest turns that index back into a creature
 * id. It rebuilds the current question's nonzero creature list in the same order that
 * QuestionMatchParse.GetSpriteList lays out the cards. It then sends the creature id through
 * QuestionMatchProxy. The renderer and the animator are looked up on first use.
 */
using System.Collections.Generic;
using Core;
using ExcelParser;
using proxy;
using UnityEngine;

/// <summary>
/// One flip card of the quiz match. Card index i shows the i-th creature the question offers, and
/// touching it answers with that creature.
/// </summary>
public class QuestionMatchSelectCard : MonoBehaviour
{
    private int m_index;
    private SpriteRenderer m_spriteRenderer;
    private Animator m_animator;

    private SpriteRenderer SpriteRenderer
    {
        get
        {
            if (m_spriteRenderer == null)
            {
                // The card must have a child named "Sprite" that carries the SpriteRenderer.
                m_spriteRenderer = transform.Find("Sprite").GetComponent<SpriteRenderer>();
            }
            return m_spriteRenderer;
        }
    }

    public void Init(int index, string spriteName)
    {
        m_index = index;
        ResourceLoader.ResourceManagerNew.GetInstance().LoadAssetAsync<Sprite>(spriteName + ".png", string.Empty, (res) =>
        {
            // A failed load logs an error and leaves the current sprite in place.
            if (res == null)
            {
                Debug.LogError("资源加载失败：" + spriteName);
                return;
            }
            SpriteRenderer.sprite = res;
        });
    }

    public void UnInit()
    {
        SpriteRenderer.sprite = null;
    }

    public void SetSpriteActive(bool isActive)
    {
        SpriteRenderer.gameObject.SetActive(isActive);
    }

    public void PlayAnimation(string animationName)
    {
        if (m_animator == null)
        {
            m_animator = GetComponent<Animator>();
        }
        m_animator.Play(animationName);
    }

    public void AnswerRequest()
    {
        QuestionMatchProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<QuestionMatchProxy>();
        var bean = DataMgrBase<DeepseaQuestionsMgr>.instance.GetDataById(proxy.m_questionCurID);
        List<int> creatures = new List<int>();
        // Zero slots are skipped so that indices line up with the cards: with creatures 5, 0 and
        // 7, card 1 answers 7.
        foreach (int creatureId in new[] { bean.Creature1, bean.Creature2, bean.Creature3, bean.Creature4 })
        {
            if (creatureId != 0)
            {
                creatures.Add(creatureId);
            }
        }
        // m_index must be below the number of nonzero creatures, or the list lookup throws.
        proxy.AnswerRequest(creatures[m_index]);
    }
}
