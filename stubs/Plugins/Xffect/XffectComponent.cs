// Replaces Xffect's XffectComponent: the component at the root of an Xffect effect object.
using UnityEngine;

public class XffectComponent : MonoBehaviour
{
}
