/*
 * Stores a width and a height and has no behaviour of its own.
 */
using UnityEngine;

public class PositionMarkComponent : MonoBehaviour {

    public float width;
    public float height;
}
