/*
 * A dropped pickup that every frame checks whether the hero is closer than 2 units. On contact it
 * plays the pick-up sound, hands its DropItemData to the hero's ItemAddAttack and destroys itself.
 * init has to run before the first Update, which reads info and the cached renderer. In the last
 * two seconds of its d_lifetime the item fades out and then destroys itself.
 */
using UnityEngine;

public class DropAttackItemComponent : MonoBehaviour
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
            heroComponent.ItemAddAttack(info);
            destroy();
        }
        // Fading starts 2 seconds before d_lifetime. With d_lifetime 10 it begins after 8 seconds.
        // disappear drops by half of deltaTime per frame, so it goes from 1 to 0 in 2 more
        // seconds.
        if (currentLiveTime > info.d_lifetime - 2)
        {
            if (disappear >= 0f)
            {
                disappear -= Time.deltaTime / 2f;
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
