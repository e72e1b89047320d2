/*
 * A dropped pickup that checks each frame whether the hero is closer than 2 units. On contact it
 * plays the pick-up sound, passes its DropItemData to ItemAddMagic and destroys itself. init has
 * to be called before the first Update, which reads info.d_lifetime and the cached renderer. In
 * the final 2 seconds of its lifetime it fades out and then destroys itself.
 */
using UnityEngine;

public class DropMagicItemComponent : MonoBehaviour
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
            heroComponent.ItemAddMagic(info);
            destroy();
        }
        if (currentLiveTime > info.d_lifetime - 2)
        {
            if (disappear >= 0f)
            {
                disappear -= Time.deltaTime / 2f;
                // A negative alpha is never written. The frame that drives disappear below zero
                // skips the write, and the following frame destroys the item through the else
                // branch.
                if (disappear > 0f)
                {
                    skinMeshRenderer.sharedMaterial.SetFloat("_Alpha", disappear);
                }
            }
            else
            {
                destroy();
            }
            return;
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
