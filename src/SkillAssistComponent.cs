using UnityEngine;

/// <summary>
/// Both methods have empty bodies and change nothing.
/// </summary>
public class SkillAssistComponent : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void realSkillDrag(Skill skill, Vector3 fromPos, Vector3 endPos)
    {
       
    }


    void simulateSkillDrag(Vector3 fromPos, Vector3 endPos)
    {
       
    }
}
