/*
 * A button spawns an object at (0, 2, 10). It gets its model name from one OceanCreatureMgr row
 * and its idle animation set to Swimming, then a UnitAnimation plays that clip at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestRenderMeshLOD : MonoBehaviour
{
    List<GameObject> list = new List<GameObject>();
    void Start()
    {


    }

    private void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width / 2, Screen.height / 2 - 200, 100, 80), "实例对象"))
        {
            // The name suffix comes from the list count.
            GameObject obj = new GameObject("player" + list.Count);
            obj.transform.position = new Vector3(0, 2, 10);
            UnitAnimationType anime = obj.AddComponent<UnitAnimationType>();
            // The record is fetched by a fixed id, and its Model field names the model to load.
            OceanCreatureBean bean = ExcelParser.DataMgrBase<OceanCreatureMgr>.instance.GetDataById(10180061);
            anime.modelName = bean.Model;
            anime.idleAnimation = new UnitAnim();
            anime.idleAnimation.animationName = "Swimming";

            UnitAnimation unitAnime = obj.AddComponent<UnitAnimation>();
            unitAnime.animName = "Swimming";
            unitAnime.PlayAnimation(unitAnime.animName);
        }
    }

    void Update()
    {

    }

}
