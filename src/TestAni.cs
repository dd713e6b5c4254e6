/*
 * Draws eight buttons in a row, and each button plays the animation whose key matches its index.
 */
using UnityEngine;

public class TestAni : MonoBehaviour
{
    public MecanimBehaviour m_MecanimBehaviour;

    private void OnGUI()
    {
        for (int i = 0; i < 8; i++)
        {
            if (GUI.Button(new Rect(i * 100, 180, 100, 50), "Hand" + i))
            {
                // The loop index is cast straight to the enum key.
                m_MecanimBehaviour.PlayAnimation((MecanimBehaviour.AnimationKey)i, true, 1f, false);
            }
        }
    }

}
