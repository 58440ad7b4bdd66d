/*
 * Drives a dragged-item cursor through static members. Start caches this object's transform and
 * canvas in statics and hides the object, so Show, Hide and SetPosition work only after an
 * instance has started. Update keeps the cursor under the mouse while its child image is active,
 * and Show loads an inventory item's texture into that child.
 */
using UnityEngine;

using UnityEngine.UI;

public class InventoryDragCursor : MonoBehaviour {
    RawImage sprite;
    Image image;
    static Transform trans;
    static Canvas canvas;

    public static Object data;

    public static Object Data
    {
        get{ return data;}
        set{data = value;}
    }

    // Use this for initialization
    public void Start() {
        image = GetComponent<Image>();
        sprite = transform.GetChild(0).GetComponent<RawImage>();
        canvas = transform.root.GetComponent<Canvas>();

        image.gameObject.SetActive(false);
        trans = transform;
    }
	
    // Update is called once per frame
    public void Update() {

        if (sprite.gameObject.activeInHierarchy) SetPosition(Input.mousePosition);
    }

    public static void Show(InventoryItem item, Vector2 Position){
        SetPosition(Position);

        if (item == null)
        {
            Debug.Log("item je null iz nekog razloga");
            return;
        }
        // The fresh instance's sprite field starts null, so the RawImage is always fetched from
        // the cached transform's first child.
        InventoryDragCursor cursor = new InventoryDragCursor();
        if (cursor.sprite == null) {
            cursor.sprite = trans.GetChild(0).GetComponent<RawImage>();
        }
        cursor.sprite.texture = item.GetTexture.texture ;
        trans.gameObject.SetActive(true);
    }

    public static void Hide(){
        trans.gameObject.SetActive(false);
    }

    public static void SetPosition(Vector2 position) {
        trans.position = position;
    }

}
