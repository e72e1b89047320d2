/*
 * Base for showing a model's health bar. Unity's OnBecameVisible and OnBecameInvisible callbacks
 * route to the virtual showBlood and hideBlood, which do nothing here, so a subclass can override
 * them.
 */
using UnityEngine;

public class BloodListener : MonoBehaviour {
    Transform targetTransform;
    Vector3 offset;
    
    void Start() {   }

    void Update() {  }

    //显示模型的血条
    void OnBecameVisible() {
        showBlood();
    }

    //隐藏模型的血条
    void OnBecameInvisible()
    {
        hideBlood();
    }
    protected virtual void showBlood() { }

    protected virtual void hideBlood() { }
}
