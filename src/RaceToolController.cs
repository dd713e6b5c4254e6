/*
 * Runs the recording tool. An OnGUI button builds RaceModules and initialises the first four
 * children as runners in lanes 0 to 3. Update moves runner 0 with A and D. Each runner calls
 * Complete when it reaches the end, and after four completions a save button writes RaceModules as
 * JSON to roadblock.json.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using PathCreation;
using UnityEngine;

public class RaceToolController : MonoBehaviour
{
    public List<RacePlayerTool> playerList;
    public RaceModules raceModules;
    public GameObject roadObj;

    public float speed = 10;
    int completeCount = 0;
    bool isStart = false;
    public Dictionary<string, string> tempDic;

    /// <summary>
    /// Needs at least four children with a RacePlayerTool; child i starts in lane i.
    /// </summary>
    void __StartGame()
    {
        clickTime = 0;
        raceModules = new RaceModules();
        raceModules.Init();
        playerList = new List<RacePlayerTool>();
        for (int i = 0; i < 4; i++)
        {
            RacePlayerTool tool = transform.GetChild(i).GetComponent<RacePlayerTool>();
            playerList.Add(tool);
            tool.Init(this, i);
        }

        isStart = true;
    }

    public void Awake()
    {
    }

    private float clickTime = 0;

    // Update is called once per frame
    void Update()
    {
        // Input is read at most once every 0.1 s, so a held key moves one lane per 0.1 s.
        if (Time.time - clickTime < 0.1f)
        {
            return;
        }

        clickTime = Time.time;
        if (Input.GetKey(KeyCode.A))
        {
            playerList[0].Translation(true);
        }

        if (Input.GetKey(KeyCode.D))
        {
            playerList[0].Translation(false);
        }
    }

    public void Complete()
    {
        completeCount++;
    }

    void OnGUI()
    {
        // The save button appears only when the count is exactly 4. The start button is shown only
        // until the game starts.
        if (completeCount == 4)
        {
            if (GUI.Button(new Rect(Screen.width / 2, Screen.height / 2, 200, 100), "保存数据"))
            {
                __SaveData();
            }
        }
        
        if (!isStart)
        {
            if (GUI.Button(new Rect(Screen.width / 2, Screen.height / 2, 200, 100), "开始游戏"))
            {
                __StartGame();

            }
        }
    }

    private void __SaveData()
    {
        string path = string.Empty;
        // Keeps dataPath up to its last '/', then adds "/" and the file name, so "C:/Game/Assets"
        // gives "C:/Game//roadblock.json".
        int index = Application.dataPath.LastIndexOf('/');
        path = Application.dataPath.Substring(0, index + 1) + "/";
        path += "roadblock.json";
        Debug.Log("path =" + path);
        string data = JsonConvert.SerializeObject(raceModules);
        // Deleting first makes the Append stream write a fresh file instead of adding to the old
        // data.
        if (File.Exists(path))
        {
            File.Delete(path);
        }

        using (FileStream sw = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
        {
            using (StreamWriter st = new StreamWriter(sw))
            {
                string json = data;

                st.Write(json);
                st.Flush();
                st.Dispose();
                st.Close();
            }

            sw.Close();
        }
    }
}
