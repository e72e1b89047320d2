using UnityEngine;

public class BaseCampComponent : BuildComponent {

	// Use this for initialization
	void Start () {
        myTransform = base.transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The base camp only subtracts health; it never destroys itself here, and the bar is hidden by
    /// LateUpdate once health reaches 0.
    /// </summary>
    public override AttackResult physicalAttacked(AttackInfo objectInfo)
    {
        AttackResult tmpResult = new AttackResult();

        needUpdateBlood = true;
        blood -= objectInfo.force;
        tmpResult.demage = objectInfo.force;

        return tmpResult;
    }
}
