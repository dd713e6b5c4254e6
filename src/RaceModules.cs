/*
 * Plain data classes for a race course: after Init, a module holds four runways, and each runway
 * keeps its own obstacles and speed-up spans.
 */
using System.Collections.Generic;
public class RaceModules
{
    public float RunwayLength  ;
    public float EndLength;
    public List<Runway> RunwayList=new List<Runway>();
    public List<Obstacle> OptionList = new List<Obstacle>();


    /// <summary>
    /// Init appends four empty runways without clearing the list, so a second call leaves eight.
    /// </summary>
    public void Init()
    {
        for(int i = 0; i < 4; i++)
        {
            Runway runway = new Runway();
            RunwayList.Add(runway);
        }
    }


}

public class Runway
{
    public List<Obstacle> ObstacleList = new List<Obstacle>();
    public List<SpeedUp> SpeedUpList = new List<SpeedUp>();

}

public class Obstacle
{
    public float Distance ;
    public float FrontDistance = 0f;
}

public class SpeedUp
{
    public float SpeedUpStart;//加速开始
    public float SpeedUpEnd;//加速结束
}
