using UnityEngine;

public class CountComponent : MonoBehaviour {

    public TitleTextComponent countText;		// 数量文本

    // Use this for initialization
    private void Start() {

    }

    // Update is called once per frame
    private void Update() {

    }

    /// <summary>
    /// Stops this object taking clicks by disabling its collider, then shows the count as plain
    /// text.
    /// </summary>
    public void updateCount(int count) {
        // 取消点击事件
        Collider collider = GetComponent<Collider>();
        collider.enabled = false;
        // 更新数量
        LanguagePackageComponent.getLanguageComponent().setText(countText, count.ToString());
    }
}
