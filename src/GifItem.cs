/*
 * Swaps the Image's sprite through the array in order, one frame each time totalDuration seconds
 * of frame time have built up, and wraps back to the first sprite after the last.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.UI;

public class GifItem :MonoBehaviour
{
    public Sprite[] sprites;
    public Image image;
    int index;
    uint timer;
    float totalDeltaTime;
    public float totalDuration = 0.07f;

    private void Update()
    {
        if(sprites.Length == 0){
            return;
        }

        totalDeltaTime += Time.deltaTime;
        if(totalDeltaTime >= totalDuration){
            image.sprite = sprites[index];
            index++;
            if(index == sprites.Length){
                index = 0;
            }
            // Restarting from this frame's delta, not zero, counts the current frame toward the
            // next interval.
            totalDeltaTime = Time.deltaTime;
        }
    }
}
