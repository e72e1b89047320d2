/*
 * Resizes a UI element to the screen in Awake, in edit mode as well as play. FULL either scales
 * the transform by screen size over a reference size, or resizes the sprite or the scroll-list
 * area. WIDTHFULL and HEIGHTFUL set a single dimension to the screen's width or height. The
 * reference size defaults to the sprite's own size for any field left at zero. Nothing happens
 * when either enum is NONE.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScreenAdaptation : MonoBehaviour {

    public enum AdaptationType {
        NONE,
        FULL,			// 全屏
        WIDTHFULL,	// 屏幕宽度全屏
        HEIGHTFUL,	// 设备高度全屏	
    };

    public enum UIType {
        NONE,
        UIBUTTON,
        SIMPLESPRITE,
        UISCROLLLIST
    };

    public AdaptationType adaptationType;
    public float width;
    public float height;
    /// <summary>
    /// With FULL, true scales the whole transform so children stretch too; false changes only the
    /// element's own size.
    /// </summary>
    public bool includeChildren;	// 是否缩放子对象
    public UIType uiType = UIType.NONE;

    /// <summary>
    /// Awake this instance.	
    /// </summary>
    private void Awake() {
        // A SpriteRoot must be on the object whenever both enums are set, because its size seeds
        // the reference size.
        if (adaptationType != AdaptationType.NONE && uiType != UIType.NONE) {
            SpriteRoot myRoot = GetComponent<SpriteRoot>();
            initStandardSize(myRoot.width, myRoot.height);
            switch (adaptationType) {
                case AdaptationType.FULL:
                    if (uiType == UIType.UIBUTTON) {
                        if (includeChildren) {
                            // Scale is screen size over reference size. A 960x640 reference on a
                            // 1136x640 screen gives about 1.183 by 1.
                            myRoot.transform.localScale = new Vector3(Constrant.SCREEN_WIDTH / width, Constrant.SCREEN_HEIGHT / height, 1f);
                        } else {
                            myRoot.SetSize(Constrant.SCREEN_WIDTH, Constrant.SCREEN_HEIGHT);
                        }
                    } else if (uiType == UIType.SIMPLESPRITE) {
                        if (includeChildren) {
                            myRoot.transform.localScale = new Vector3(Constrant.SCREEN_WIDTH / width, Constrant.SCREEN_HEIGHT / height, 1f);
                        } else {
                            myRoot.SetSize(Constrant.SCREEN_WIDTH, Constrant.SCREEN_HEIGHT);
                        }
                    } else if (uiType == UIType.UISCROLLLIST) {
                        UIScrollList list = GetComponent<UIScrollList>();
                        if (includeChildren) {
                            myRoot.transform.localScale = new Vector3(Constrant.SCREEN_WIDTH / width, Constrant.SCREEN_HEIGHT / height, 1f);
                        } else if (Application.isPlaying) {
                            // The viewable area keeps its share of the reference size. An area 480
                            // wide against a 960 reference on a 1136-wide screen becomes 568.
                            float w = list.viewableArea.x / width * Constrant.SCREEN_WIDTH;
                            float h = list.viewableArea.y / height * Constrant.SCREEN_HEIGHT;
                            list.viewableArea = new Vector2(w, h);
                        }
                    }
                    break;
                // The width and height modes change one dimension only and ignore includeChildren
                // and the reference size. Each fetches the component matching uiType, so that
                // component must be on the object.
                case AdaptationType.HEIGHTFUL:
                    if (uiType == UIType.UIBUTTON) {
                        UIButton btn = GetComponent<UIButton>();
                        btn.height = Constrant.SCREEN_HEIGHT;
                    } else if (uiType == UIType.SIMPLESPRITE) {
                        SimpleSprite sprite = GetComponent<SimpleSprite>();
                        sprite.height = Constrant.SCREEN_HEIGHT;
                    } else if (uiType == UIType.UISCROLLLIST) {
                        UIScrollList list = GetComponent<UIScrollList>();
                        list.viewableArea.y = Constrant.SCREEN_HEIGHT;
                    }
                    break;
                case AdaptationType.WIDTHFULL:
                    if (uiType == UIType.UIBUTTON) {
                        UIButton btn = GetComponent<UIButton>();
                        btn.width = Constrant.SCREEN_WIDTH;
                    } else if (uiType == UIType.SIMPLESPRITE) {
                        SimpleSprite sprite = GetComponent<SimpleSprite>();
                        sprite.width = Constrant.SCREEN_WIDTH;
                    } else if (uiType == UIType.UISCROLLLIST) {
                        UIScrollList list = GetComponent<UIScrollList>();
                        list.viewableArea.x = Constrant.SCREEN_WIDTH;
                    }
                    break;
            }
        }
    }

    // Use this for initialization
    private void Start() {

    }

    // Update is called once per frame
    private void Update() {

    }

    /// <summary>
    /// Fills only fields that are zero, so a reference size set in the inspector takes precedence
    /// over the sprite's size.
    /// </summary>
    private void initStandardSize(float w, float h) {
        if (this.width == 0) {
            this.width = w;
        }
        if (this.height == 0) {
            this.height = h;
        }
    }
}
