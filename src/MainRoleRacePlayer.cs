/*
 * Sets up the player's own racer: marks it as the main role, stores its position index on the race
 * manager, then parents the race camera to its model, behind and above it.
 */
using RACE;
using UnityEngine;
public class MainRoleRacePlayer : RacePlayer
{
    public void Init(RACE.RacePlayer racePlayer, int pos, bool isRobot = false)
    {
        isMainRole = true;
        RaceMgr.GetInstance().mainRoleIndex = pos;
        base.Init(racePlayer, pos, false);

        //镜头
        Transform trans = RaceMgr.GetInstance().GetCameraController().m_cameraTrans;
        trans.SetParent(modelRoot);
        trans.localScale = Vector3.one;
        trans.localEulerAngles = new Vector3(0, 0, 0);
        trans.localPosition = new Vector3(0, 1.16f, -3f);
    }


}
