/*
 * Drives one runner along a path in a recording tool and logs, into the controller's RaceModules,
 * the distances at which it hits track markers. Init links the runner to the controller and sets
 * its lane and speed. Trigger events forwarded by RacePlayerBehaviour reach OnTriggerEnter, which
 * pairs each Front or Start marker with the marker after it to record start and end distances.
 * Lane changes slide the model among four lanes. Reaching the End marker stops following and
 * reports completion.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PathCreation;
using UnityEngine;
using UnityEngine.AI;

public class RacePlayerTool : MonoBehaviour
{
    public PlayerFollower m_playerFollower;
    public RacePlayerBehaviour m_racePlayerBehaviour;
    public Transform modelRoot;
    public int playerPos = 0;
    public int index = 0;
    private RaceToolController m_controller;

    /// <summary>
    /// Replaced by the controller's speed in Init; SpeedUp and SlowDown scale this base value.
    /// </summary>
    private float constSpeed = 20;

    // Use this for initialization
    void Start()
    {
        m_playerFollower.speed = 0;
    }

    /// <summary>
    /// index stays fixed as the runner's own slot while playerPos changes with lane moves. Each
    /// runner overwrites RunwayLength with its own path length.
    /// </summary>
    public void Init(RaceToolController controller, int pos)
    {
        m_controller = controller;
        index = pos;
        m_controller.raceModules.RunwayLength = m_playerFollower.pathCreator.path.length;
        // Calling Init again would subscribe the handler a second time.
        m_racePlayerBehaviour.OnTriggerEvent += OnTriggerEnter;
        constSpeed = controller.speed;
        m_playerFollower.speed = constSpeed;
        playerPos = pos;
    }

    /// <summary>
    /// Lanes 0 to 3 map to local X -3, -1, 1 and 3 (2 units apart), reached over 0.4 s with
    /// OutCubic easing; any other value moves to 0.
    /// </summary>
    private void SetPos(int pos)
    {
        playerPos = pos;
        Debug.Log("playerPos ="+playerPos);
        float posX = 0;
        if (playerPos == 0)
        {
            posX = -3.0f;
        }
        else if (playerPos == 1)
        {
            posX = -1.0f;
        }
        else if (playerPos == 2)
        {
            posX = 1f;
        }
        else if (playerPos == 3)
        {
            posX = 3.0f;
        }

        Tween tweenPos = modelRoot.DOLocalMoveX(posX, 0.4f);
        tweenPos.SetEase(Ease.OutCubic);
    }

    /// <summary>
    /// Moves are clamped to lanes 0 to 3, so moving left from lane 0 or right from lane 3 does
    /// nothing.
    /// </summary>
    public void Translation(bool isLeft)
    {
        int pos = playerPos;
        if (isLeft)
        {
            if (pos > 0)
            {
                pos--;
                SetPos(pos);
            }
        }
        else
        {
            if (pos < 3)
            {
                pos++;
                SetPos(pos);
            }
        }
    }

    private Obstacle option;
    private Obstacle obstacle;
    private SpeedUp speedUp;

    private void OnTriggerEnter(Collider collider)
    {
        // The checks use Contains, so their order matters: "ObstacleFront" before "Obstacle",
        // "QuestionFront" before "Question", and "SpeedUpEnd" before "End", which it also
        // contains.
        string name = collider.transform.name;
        if (name.Contains("ObstacleFront"))
        {
            Debug.LogError("ObstacleFront =" + collider.transform.parent.name);
            obstacle = new Obstacle();
            obstacle.FrontDistance = m_playerFollower.distanceTravelled;
            m_controller.raceModules.RunwayList[playerPos].ObstacleList.Add(obstacle);
            // Filled once, with the names of every sibling of the obstacle's parent, each mapped
            // to an empty string.
            if (m_controller.tempDic == null)
            {
                m_controller.tempDic = new Dictionary<string, string>();
                for (int i = 0; i < collider.transform.parent.parent.childCount; i++)
                {
                    Transform child = collider.transform.parent.parent.GetChild(i);
                    m_controller.tempDic.Add(child.name, string.Empty);
                }
            }
        }
        else if (name.Contains("Obstacle"))
        {
            Debug.LogError("Obstacle =" + name);
            SlowDown();
            // Completes the Obstacle created by the last ObstacleFront, so a front marker must be
            // hit first.
            obstacle.Distance = m_playerFollower.distanceTravelled;
        }
        else if (name.Contains("QuestionFront"))
        {
            // Only runner 0 records question gates, so each gate is logged once.
            if (index == 0)
            {
                option = new Obstacle();
                option.FrontDistance = m_playerFollower.distanceTravelled;
                m_controller.raceModules.OptionList.Add(option);
            }
        }
        else if (name.Contains("Question"))
        {
            if (index == 0)
            {
                option.Distance = m_playerFollower.distanceTravelled;
            }

            // At a question gate, a runner whose current lane equals its own index speeds up and
            // the others slow down.
            if (playerPos != index)
            {
                SlowDown();
            }
            else
            {
                SpeedUp();
            }
        }
        else if (name.Contains("SpeedUpStart"))
        {
            Debug.LogError("SpeedUpStart =" + collider.transform.parent.name);
            speedUp = new SpeedUp();
            speedUp.SpeedUpStart = m_playerFollower.distanceTravelled;
            m_controller.raceModules.RunwayList[playerPos].SpeedUpList.Add(speedUp);
        }
        else if (name.Contains("SpeedUpEnd"))
        {
            Debug.LogError("SpeedUpEnd =" + collider.transform.parent.name);
            speedUp.SpeedUpEnd = m_playerFollower.distanceTravelled;
        }
        else if (name.Contains("End"))
        {
            m_controller.raceModules.EndLength = m_playerFollower.distanceTravelled;
            m_playerFollower.enabled = false;
            m_controller.Complete();
        }
    }

    IEnumerator ResetSpeed()
    {
        yield return new WaitForSeconds(5.0f);
        m_playerFollower.speed = constSpeed;
    }

    void SpeedUp()
    {
        // 1.2 times the base speed, so 20 becomes 24; SlowDown uses 0.9, giving 18. ResetSpeed
        // restores the base speed after 5 s.
        m_playerFollower.speed = constSpeed * 1.2f;
        StopCoroutine(ResetSpeed());
        StartCoroutine(ResetSpeed());
    }

    void SlowDown()
    {
        m_playerFollower.speed = constSpeed * 0.9f;
        StopCoroutine(ResetSpeed());
        StartCoroutine(ResetSpeed());
    }
}
