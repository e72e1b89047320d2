/*
 * Exposes one persistent text helper through a static accessor: Awake stores the instance and
 * keeps its object across scene loads, and the setText methods pass text or lookup keys on to the
 * assigned titleComponent.
 */
using UnityEngine;

public class LanguagePackageComponent : MonoBehaviour {

    private  static LanguagePackageComponent manager;

    public TitleLanguageComponent titleComponent;


    public struct NormalLanguage
    {
        public string name;
        public NormalLanguageComponent component;
       
    }

    
    public static LanguagePackageComponent getLanguageComponent()
    {
        return manager;
    }

    void Awake()
    {
        // The last instance to wake replaces the stored one, and getLanguageComponent returns null
        // until some instance has woken.
        manager = this;
        DontDestroyOnLoad(this.gameObject);

    }

    public void setText(TitleTextComponent textComponent, string text)
    {
        // Null text is not passed on.
        if(text != null)
        titleComponent.setTitleText(textComponent, text);

    }

    public void setTextWithKey(TitleTextComponent textComponent, string key)
    {
        titleComponent.setTitleTextWithKey(textComponent, key);

    }

    public void setTextWithKey(TitleTextComponent textComponent, string key,params string[] parameters)
    {
        titleComponent.setTitleTextWithKey(textComponent, key,parameters);

    }


   public void destory()
    {
        Destroy(this.gameObject);
        Destroy(this);
    }


}
