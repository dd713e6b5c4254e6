/*
 * Holds a star's root object and its "Image" child.
 */
using UnityEngine;

public class TaskStar {
    public GameObject root;

    public GameObject starIcon;

    public TaskStar(GameObject root) {
        this.root = root;
        starIcon = root.transform.Find("Image").gameObject;
    }
}
