/*
 * Holds plankton scale lookups keyed by handbook id. Each lookup returns the same value in both
 * branches (0.35 uniform scale, 0.3 and 0.2), so ids 550001 to 550004 get no different result, and
 * the two public setters have empty bodies.
 */
using Core;
using UI;
using UnityEngine;

public class FoodPlanktonComp : MonoBehaviour
{
    private ParticleSystem[] particals;
    void Awake()
    {
    }

    private Vector3 GetScale(int handbookId)
    {
        // Both bounds are exclusive, so 550000 and 550005 fall outside the range.
        if (handbookId > 550000 && handbookId < 550005)
        {
            return Vector3.one * 0.35f;
        }
        else
        {
            return Vector3.one * 0.35f;
        }
    }

    private float GetFoodFloatScale(int handbookId)
    {
        if (handbookId > 550000 && handbookId < 550005)
        {
            return 0.3f;
        }
        else
        {
            return 0.3f;
        }
    }

    private float GetBubbleFloatScale(int handbookId)
    {
        if (handbookId > 550000 && handbookId < 550005)
        {
            return 0.2f;
        }
        else
        {
            return 0.2f;
        }
    }

	public void SetFoodScale(int handbookId)
	{
    }

    public void SetBubbleFoodScale(int handbookId)
    {
    }
}
