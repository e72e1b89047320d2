/*
 * Polls twice a second, while the game state is PLAYING, for colliders on the camp A hero layer
 * within the radius of the sibling TriggerComponent. When a check finds exactly one, it fires its
 * TriggerInfo through SceneManager and destroys its own GameObject, but only if the trigger has no
 * wave prerequisite or that wave is finished. init must run before Update reaches a check, since
 * it caches the transform, component and info used there.
 */
using UnityEngine;

public class EnemyTriggerComponent : MonoBehaviour
{
	private Transform myTransform;
    /// <summary>
    /// Countdown in seconds to the next check, reset to 0.5 after every check whether or not the
    /// trigger fired.
    /// </summary>
    private float period = 0.5f;
    private TriggerComponent triggerComponent;
    private TriggerInfo triggerInfo;
	// Use this for initialization
	void Start ()
	{

	}
    public void init(TriggerInfo tmptrigger)
    {
		myTransform = transform;
        triggerComponent = GetComponent<TriggerComponent>();
        triggerInfo = tmptrigger;
    }
	// Update is called once per frame
	void Update ()
	{
	    if (SceneManager.getSceneManager().state == SceneManager.GameState.PLAYING)
	    {
	        period -= Time.deltaTime;
	        if (period <= 0)
	        {
                // Shifting builds a one-layer mask, e.g. layer 9 gives 1 << 9 = 512.
                LayerMask campALayer = 1 << Constrant.CampAHeroLayer;
                
				Collider[] colliders = Physics.OverlapSphere(myTransform.position, triggerComponent.radius,campALayer);

	            // Two or more heroes inside the radius do not count as a match.
	            if ((colliders != null) && (colliders.Length  == 1))
	            {
	                // A t_wave of 0 fires at once without asking SceneManager about any wave.
	                if (triggerInfo.t_wave == 0)
	                {
	                    SceneManager.getSceneManager().TriggerOn(triggerInfo);
                        Destroy(this.gameObject);
	                }
	                else
	                {
	                    if (SceneManager.getSceneManager().isWaveFinished(triggerInfo.t_wave))
	                    {
	                        SceneManager.getSceneManager().TriggerOn(triggerInfo);
	                        Destroy(this.gameObject);
	                    }
	                }
		              
	            }
	            period = 0.5f;
	        }
	        
	    }
	    
	}

    private void destory()
    {
       Destroy(this.gameObject);
    }
}
