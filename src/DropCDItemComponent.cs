/*
 * A dropped pickup that each frame checks whether the hero is closer than 2 units. On contact it
 * plays the pick-up sound, gives its DropItemData to ItemReduceSkillTime and destroys itself. init
 * must run before the first Update, which reads info and the renderer init caches. Near the end of
 * d_lifetime it fades its material's _Alpha to zero over 2 seconds and then destroys itself.
 */
using UnityEngine;

public class DropCDItemComponent : MonoBehaviour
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
            heroComponent.ItemReduceSkillTime(info);
            destroy();
        }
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
        // The hero is cached after the first successful lookup. FindObjectOfType runs again only
        // while none has been found, for example before a hero exists in the scene.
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
