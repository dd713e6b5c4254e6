/*
 * Drives one seal in a whack-a-mole hole: it rises with a word, waits, and sinks back. Its
 * position and CurrentStatus form a small state machine. MoveUp brings the seal into Stand and
 * arms a random stay timer that later calls MoveDown; Shake and CancelShake pause and re-arm that
 * timer. OnClick accepts a hit only in Stand or Shake, judges it by comparing wordID with
 * correntID, swaps the seal face, plays a burst effect and sounds, and raises the correct or wrong
 * event with the item itself. The four effect objects are looked up under the parent, so items in
 * the same parent share them.
 */
using ExcelParser;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Core;
using Common;
using UI;

public class WhacAMoleItem
{
    Text m_word;
    Image m_image;
    Button m_clickBtn;
    /// <summary>
    /// CurrentStatus is the only gate on input. OnClick reacts only in Stand or Shake, and Shake
    /// and ShakeHead do nothing in Idle.
    /// </summary>
    public enum SealStatus
    {
        Idle,
        Active,
        Move,
        Stand,
        Correct,
        Wrong,
        Shake,
        ShakeHead

    }
    /// <summary>
    /// Hidden position below the hole; MoveDown returns the seal here and Idle is set when that
    /// move ends.
    /// </summary>
    private Vector3 m_orginPos = new Vector3(0, -300, 0);
    /// <summary>
    /// Handle of the pending automatic move-down. Any path that keeps the seal up or sends it down
    /// deletes it.
    /// </summary>
    uint m_stayTimerId;
    /// <summary>
    /// Used as the tween duration in seconds for both rising and sinking.
    /// </summary>
    float m_moveSpeed = 0.5f;
    uint m_stayTime = 5000;

    public SealStatus CurrentStatus = SealStatus.Idle;
    public int wordID;
    /// <summary>
    /// Word id that counts as the right answer. It is set from QuestionWord1 in SetData and
    /// switched to QuestionWord2 by ChangeData.
    /// </summary>
    public int correntID;
    public bool isCorrent;
    DOTweenAnimation shakeTween;
    DOTweenAnimation headTween;

    public Transform transform;
    public Transform hand;
    /// <summary>
    /// When set before MoveUp finishes, the seal starts shaking as soon as it stands. MoveDown
    /// clears it.
    /// </summary>
    public bool willShake;
    /// <summary>
    /// Marks that the face was changed by a click, so the next MoveUp restores the idle face.
    /// </summary>
    private bool m_hasClick = false;
    Word_WhacAMoleBean bean;

    GameObject m_idleSeal;
    GameObject m_correctSeal;
    GameObject m_wrongSeal;

    /// <summary>
    /// When true, a finished MoveUp leaves the seal standing with no auto move-down and no shake.
    /// </summary>
    public bool IsEnd = false;

    WordBean wordBean;

    GameObject m_effect1, m_effect2, m_effect3, m_effect4;

    public int GetHoleIdx()
    {
        return m_iHoleIdx;
    }
    int m_iHoleIdx = 0;

    /// <summary>
    /// Places the seal at the hidden position at normal scale. It expects children "hands",
    /// "hands/Text", "head" and the three faces under "head", plus an "effect(Clone)" object under
    /// the parent.
    /// </summary>
    public void Init(Transform _transform, int idx)
    {
        m_iHoleIdx = idx;
        transform = _transform;
        transform.localPosition = m_orginPos;
        transform.localScale = Vector3.one;

        m_word = transform.Find("hands/Text").GetComponent<Text>();
        m_clickBtn = transform.GetComponentInChildren<Button>();
        shakeTween = transform.Find("hands").GetComponent<DOTweenAnimation>();
        hand = transform.Find("hands");
        headTween = transform.Find("head").GetComponent<DOTweenAnimation>();
        m_clickBtn.onClick.AddListener(OnClick);

        m_idleSeal = transform.Find("head/idle").gameObject;
        m_correctSeal = transform.Find("head/correct").gameObject;
        m_wrongSeal = transform.Find("head/wrong").gameObject;

        m_effect1 = transform.parent.Find("effect(Clone)/effect1").gameObject;
        m_effect2 = transform.parent.Find("effect(Clone)/effect2").gameObject;
        m_effect3 = transform.parent.Find("effect(Clone)/effect3").gameObject;
        m_effect4 = transform.parent.Find("effect(Clone)/effect4").gameObject;
    }


    /// <summary>
    /// Stores the question row; the first question word becomes the right answer.
    /// </summary>
    public void SetData(Word_WhacAMoleBean data)
    {
        bean = data;
        correntID = data.QuestionWord1;
    }

    public void ChangeData()
    {
        correntID = bean.QuestionWord2;
    }

    /// <summary>
    /// Decides correctness when the word is assigned. A later ChangeData does not update isCorrent
    /// for a word that is already set.
    /// </summary>
    public void SetWord(int id)
    {
        wordID = id;
        isCorrent = wordID == correntID;

        SetText(WordMgr.instance.GetDataById(wordID).WordText);
        wordBean = WordMgr.instance.GetDataById(wordID);
        ChangeStatus(SealStatus.Active);
    }

    /// <summary>
    /// The hand grows from zero to full size while the seal rises over the same 0.5 s. Stand is set
    /// only when the move completes, so clicks during the rise are ignored.
    /// </summary>
    public void MoveUp()
    {
        ChangeStatus(SealStatus.Move);
        if (m_hasClick)
        {
            m_hasClick = false;
            ResetSealSprite();
        }

        hand.localScale = Vector3.zero;
        hand.DOScale(Vector3.one, m_moveSpeed);
        transform.DOLocalMove(Vector3.zero, m_moveSpeed, snapping: false).OnComplete(() =>
        {
            ChangeStatus(SealStatus.Stand);
            if (IsEnd)
                return;
            SealAutoMoveDown();
            if (willShake)
                Shake();
        });
    }

    /// <summary>
    /// Cancels the stay timer and pauses both tweens, so a shaking seal stops. The seal then
    /// reaches Idle once the 0.5 s move completes.
    /// </summary>
    public void MoveDown(bool playSound = true)
    {
        ChangeStatus(SealStatus.Move);


        if (playSound)
        {
            AudioFilesBean audioFilesBean_whack = AudioFilesMgr.instance.GetDataById((int)AUDIO_INDEX.WHACK);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", Utils.GetAssetName(audioFilesBean_whack.AudioName, AssetSuffixEnum.ogg), audioFilesBean_whack.AbName);
        }

        transform.DOLocalMove(m_orginPos, m_moveSpeed, snapping: false).OnComplete(() =>
        {
            ChangeStatus(SealStatus.Idle);
        });
        hand.localScale = Vector3.one;
        TimerHeap.DelTimer(m_stayTimerId);
        shakeTween.DOPause();
        headTween.DOPause();
        willShake = false;
    }

    public void SetText(string str)
    {
        m_word.text = str;
    }

    private void ChangeStatus(SealStatus status)
    {
        CurrentStatus = status;
    }
    /// <summary>
    /// A hit cancels the stay timer and moves the status out of Stand and Shake, so later clicks
    /// are ignored and the seal stays up until MoveDown is called.
    /// </summary>
    public void OnClick()
    {
        if (CurrentStatus != SealStatus.Stand && CurrentStatus != SealStatus.Shake)
            return;

        TimerHeap.DelTimer(m_stayTimerId);
        // For a wrong answer, SetSealSprite calls ShakeHead, which sets ShakeHead. The
        // ChangeStatus(Wrong) just below then overrides it, so the final status is Wrong.
        SetSealSprite(isCorrent);
        if (isCorrent)
        {
            ChangeStatus(SealStatus.Correct);
            EventDispatcher.TriggerEvent(WhacAMoleEventsType.OnAnswerCorrect, this);
            AudioFilesBean audioFilesBean_success = AudioFilesMgr.instance.GetDataById((int)AUDIO_INDEX.SUCCESS);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(audioFilesBean_success.AudioName, AssetSuffixEnum.ogg), audioFilesBean_success.AbName);
        }
        else
        {
            ChangeStatus(SealStatus.Wrong);
            EventDispatcher.TriggerEvent<WhacAMoleItem>(WhacAMoleEventsType.OnAnswerWrong, this);
            AudioFilesBean audioFilesBean_wrong = AudioFilesMgr.instance.GetDataById((int)AUDIO_INDEX.WRONG);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", Utils.GetAssetName(audioFilesBean_wrong.AudioName, AssetSuffixEnum.ogg), audioFilesBean_wrong.AbName);
        }
        // The word is spoken 200 ms after the hit, after the success or wrong sound has started.
        TimerHeap.AddTimer(200, 0, () =>
        {
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(wordBean.WordVoice, AssetSuffixEnum.ogg), wordBean.Voice_Abname);
        });
        // isCorrent is reset, so the answer counts as correct only until the next SetWord.
        isCorrent = false;
        m_hasClick = true;
    }

    public void CleanData()
    {
        TimerHeap.DelTimer(m_stayTimerId);
    }

    /// <summary>
    /// Correct shows the correct face with effect 1; wrong shows the wrong face with effect 3 and a
    /// head shake.
    /// </summary>
    void SetSealSprite(bool isCorrent)
    {
        m_idleSeal.SetActive(false);
        if (!isCorrent)
        {
            PlayEffect(3);
            ShakeHead();
            m_wrongSeal.SetActive(!isCorrent);
        }
        else
        {
            PlayEffect(1);
            m_correctSeal.SetActive(isCorrent);
        }

    }

    void ResetSealSprite()
    {
        m_idleSeal.SetActive(true);
        m_correctSeal.SetActive(false);
        m_wrongSeal.SetActive(false);
        shakeTween.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Random.Next(30, 60) returns 30 to 59, so the seal stays up for 3000 to 5900 ms; for example,
    /// 42 gives a 4200 ms stay.
    /// </summary>
    void SealAutoMoveDown()
    {
        System.Random rd = new System.Random();
        int rdv = rd.Next(30, 60);
        m_stayTimerId = TimerHeap.AddTimer((uint)(rdv * 100), 0, () =>
        {
            MoveDown();
        });
    }

    /// <summary>
    /// The stay timer is cancelled, so a shaking seal stays up until CancelShake re-arms it or
    /// MoveDown runs.
    /// </summary>
    public void Shake()
    {
        if (CurrentStatus == SealStatus.Idle)
            return;

        ChangeStatus(SealStatus.Shake);
        shakeTween.DORestart();
        shakeTween.DOPlay();
        TimerHeap.DelTimer(m_stayTimerId);
    }

    public void ShakeHead()
    {
        if (CurrentStatus == SealStatus.Idle)
            return;
        ChangeStatus(SealStatus.ShakeHead);
        headTween.DORestart();
        headTween.DOPlay();
    }

    /// <summary>
    /// Returns a shaking seal to Stand, re-arms a fresh random stay timer and plays the OK sound.
    /// </summary>
    public void CancelShake()
    {
        ChangeStatus(SealStatus.Stand);
        shakeTween.DOPause();
        SealAutoMoveDown();
        AudioFilesBean audioFilesBean_ok = AudioFilesMgr.instance.GetDataById((int)AUDIO_INDEX.OK);
        EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(audioFilesBean_ok.AudioName, AssetSuffixEnum.ogg), audioFilesBean_ok.AbName);
    }

    public void SetClickAble(bool flag)
    {
        m_clickBtn.interactable = flag;
    }

    /// <summary>
    /// Turning the effect off and on again restarts it even if it is still active. Numbers other
    /// than 1 to 4 do nothing.
    /// </summary>
    public void PlayEffect(int num)
    {
        switch (num)
        {
            case 1:
                m_effect1.SetActive(false);
                m_effect1.SetActive(true);
                break;
            case 2:
                m_effect2.SetActive(false);
                m_effect2.SetActive(true);
                break;
            case 3:
                m_effect3.SetActive(false);
                m_effect3.SetActive(true);
                break;
            case 4:
                m_effect4.SetActive(false);
                m_effect4.SetActive(true);
                break;
            default:
                break;
        }
    }

    public void CleanEffect()
    {
        m_effect1.SetActive(false);
        m_effect2.SetActive(false);
        m_effect3.SetActive(false);
        m_effect4.SetActive(false);
    }

    /// <summary>
    /// Shows the correct face without changing status or playing effects.
    /// </summary>
    public void ShowSealEndFace()
    {
        m_idleSeal.SetActive(false);
        m_correctSeal.SetActive(true);
    }
}
