using UnityEngine;

/// <summary>
/// Adds nothing to AssistComponent.
/// </summary>
public class DragAssistComponent : AssistComponent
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
