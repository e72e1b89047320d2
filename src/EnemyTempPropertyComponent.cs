/*
 * Holds a set of integer stat values plus a name on a game object. init fills them all at once,
 * and getPropertyName returns the stored name.
 */
using UnityEngine;

public class EnemyTempPropertyComponent : MonoBehaviour
{

    public int defense;
    public int force;
    public int Attackspeed;
    public int MoveSpeed;
    public int dorgerate;
    public int vampire;
    public string mPropertyName;

	void Start () {
	
	}

	void Update () {
	
	}

    /// <summary>
    /// Callers must pass move speed before attack speed, in that order; init stores them in
    /// MoveSpeed and Attackspeed.
    /// </summary>
    public void init(int thedefense,int theforce,int themovespeed,int theattackspeed,int thedorgerate,string propertyname)
    {
        defense = thedefense;
        force = theforce;
        Attackspeed = theattackspeed;
        MoveSpeed = themovespeed;
        dorgerate = thedorgerate;
        mPropertyName = propertyname;
    }

    public string getPropertyName()
    {
        return mPropertyName;
    }

}
