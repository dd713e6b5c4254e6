/*
 * Once at start, collects the direct children that carry a DOTweenPath. Every seventh frame it
 * shows the children within 80 units of the player and hides the rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestFish : MonoBehaviour
{
    public GameObject player;
    const float distance = 80;
    public List<GameObject> list = new List<GameObject>();
    private void Start()
    {
        foreach (var item in this.transform)
        {
            var path = (item as Transform).GetComponent<DG.Tweening.DOTweenPath>();
            if (path != null)
            {
                list.Add((item as Transform).gameObject);
            }
        }
    }
    void Update()
    {
        // The distance check runs only on frames divisible by 7, so a fish can stay visible or
        // hidden for up to six frames after crossing the range.
        if (Time.frameCount % 7 == 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Inactive children stay in the list, so they can be shown again later.
                if ((list[i].transform.position - player.transform.position).magnitude <= distance)
                {
                    list[i].SetActive(true);
                }
                else
                {
                    list[i].SetActive(false);
                }
            }
        }

    }
}
