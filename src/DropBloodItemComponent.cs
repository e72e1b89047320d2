/*
 * A dropped pickup that tests each frame whether the hero is within 2 units. On contact it plays
 * the pick-up sound, passes its DropItemData to ItemAddBlood and destroys itself. init must be
 * called first, since Update reads info.d_lifetime and the renderer that init caches. Otherwise it
 * fades out over the final 2 seconds of its lifetime and then removes itself.
 */
using UnityEngine;

public class DropBloodItemComponent : MonoBehaviour
{
    DropItemData info;
    Transform myTransform;
    Transform targetTransform;

    HeroComponent heroComponent;

    float currentLiveTime;

    MeshRenderer skinMeshRenderer;
    protected float disappear = 1f;

    // Use this for initialization
    void Start()
    {
        myTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        currentLiveTime += Time.deltaTime;
        if (findHeroAround())
        {
            AudioManager.getAudioManager().playSoundEffect(AudioManager.PickItemAudio);
            heroComponent.ItemAddBlood(info);
            destroy();
        }
        if (currentLiveTime > info.d_lifetime - 2)
        {
            if (disappear >= 0f)
            {
                disappear -= Time.deltaTime / 2f;
                // Alpha is written only while disappear is positive. The frame that pushes
                // disappear below zero skips the write, and the next frame takes the else branch
                // and destroys the item. The value goes to sharedMaterial, so other renderers
                // using that material change with it.
                if (disappear > 0f)
                {
                    skinMeshRenderer.sharedMaterial.SetFloat("_Alpha", disappear);
                }
            }
            else
            {
                destroy();
            }
        }
    }

    public void init(DropItemData item)
    {
        myTransform = transform;
        heroComponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
        info = item;
        skinMeshRenderer = GetComponentInChildren<MeshRenderer>();
    }

    bool findHeroAround()
    {
        if (heroComponent == null)
        {
            heroComponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
        }
        if (heroComponent != null)
        {
            if (Vector3.Distance(myTransform.position, heroComponent.transform.position) < 2)
            {
                return true;
            }
        }
        return false;
    }

    private void destroy()
    {
        Destroy(gameObject);
    }
}
