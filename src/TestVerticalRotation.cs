using UnityEngine;

public class TestVerticalRotation : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Debug.LogError("点击屏幕");
        }

        Vector3 rotEul = this.transform.rotation.eulerAngles;
        rotEul += Vector3.left * 80 * Time.deltaTime;
        // Turns 80 degrees per second about the local x axis, in the negative direction.
        this.transform.Rotate(Vector3.left * 80 * Time.deltaTime);
    }
}
