/*
 * A dropped pickup that every frame tests whether the hero is within 2 units. On contact it plays
 * the pick-up sound, hands its DropItemData to ItemAddDefense and destroys itself. Call init
 * before the first Update, because Update reads info and the renderer that init caches. During the
 * last 2 seconds of d_lifetime the item fades out, then destroys itself.
 */
using UnityEngine;

public class DropDefenseItemComponent : MonoBehaviour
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
            heroComponent.ItemAddDefense(info);
            destroy();
        }
        // With d_lifetime 6 the fade begins after 4 seconds and, at half of deltaTime per frame,
        // reaches zero at about 6.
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
            // The pickup radius is a strict 2 units, measured in 3D between the two transforms'
            // positions.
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
