using UnityEngine;

/// <summary>
/// Holds no behaviour; only its presence on an object can matter.
/// </summary>
public class WaveLockComponent : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
