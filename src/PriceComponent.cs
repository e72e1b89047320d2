/*
 * Shows a price as an icon plus a count. updateValue picks the icon state for the currency type,
 * disables input on the icon, and sets the count text directly without a key lookup.
 */
using UnityEngine;

public class PriceComponent : MonoBehaviour {

    /// <summary>
    /// Each value equals the icon button state it selects, so Gold shows state 1 and Doller shows
    /// state 6.
    /// </summary>
    public enum TYPE {
        None = 0,
        Gold = 1,
        Diamond = 2,
        Stone1 = 3,
        Stone2 = 4,
        Stone3 = 5,
        Doller = 6
    }

    public UIStateToggleBtn iconBtn;
    public TitleTextComponent countText;	// 数量文本

    // Use this for initialization
    private void Start() {

    }

    // Update is called once per frame
    private void Update() {

    }

    public void updateValue(PriceComponent.TYPE type, string text) {
        switch (type) {
            case PriceComponent.TYPE.None:
                iconBtn.SetState(0);
                break;
            case PriceComponent.TYPE.Gold:
                iconBtn.SetState(1);
                break;
            case PriceComponent.TYPE.Diamond:
                iconBtn.SetState(2);
                break;
            case PriceComponent.TYPE.Stone1:
                iconBtn.SetState(3);
                break;
            case PriceComponent.TYPE.Stone2:
                iconBtn.SetState(4);
                break;
            case PriceComponent.TYPE.Stone3:
                iconBtn.SetState(5);
                break;
            case PriceComponent.TYPE.Doller:
                iconBtn.SetState(6);
                break;
        }
        // Disables both the control and its BoxCollider, when there is one, so the icon does not
        // react to taps. A value outside the enum leaves the state unchanged.
        iconBtn.controlIsEnabled = false;
        if (iconBtn.gameObject.GetComponent<BoxCollider>() != null) {
            iconBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        // setText shows the string as given, for example "100", without any language-key lookup.
        LanguagePackageComponent.getLanguageComponent().setText(countText, text);
    }
}
