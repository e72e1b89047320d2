/*
 * Moves a stone that homes on the Transform held in an ArrowTarget and deals its stored force on
 * contact. While the target exists the stone steers toward it each frame; once the target is gone
 * it keeps its last heading. It is destroyed on impact, on a zero heading or below height 0.
 */
using UnityEngine;

public class DemolisherStoneComponent : MonoBehaviour {
	private Transform myTransform;
	private ArrowTarget target;
	private float speed;
	private int force;
	private Vector3 direction; 
	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(target.enemy != null){
			myTransform.LookAt(target.enemy);
			direction = (target.enemy.position - myTransform.position).normalized;
			myTransform.position = Vector3.MoveTowards(myTransform.position, target.enemy.position, speed * Time.deltaTime);
			// MoveTowards never overshoots, so the stone reaches the 0.1 threshold instead of
			// circling the target.
			if(Vector3.Distance(target.enemy.position,myTransform.position) < 0.1f){
				AttackInfo ai = new AttackInfo();
				ai.force = force;
				target.enemy.GetComponent<MilitaryObject>().physicalAttacked(ai);
				Destroy(gameObject);
			}
		}else{
			if(direction == Vector3.zero){
				Destroy(gameObject);
			}else{
				myTransform.Translate(direction * speed * Time.deltaTime,Space.World);
			}
		}
		
		//箭头落到地面删除
		if(myTransform.position.y < 0)
		{
			Destroy(gameObject);
		}
	}
	
	public void init(ArrowTarget enemyStruct,float thespeed,int theforce,SimpleRTS.Camp theCamp){
		target = enemyStruct;
		speed = thespeed;
		force = theforce;
		direction = (target.enemy.position - transform.position).normalized;
	}
}
