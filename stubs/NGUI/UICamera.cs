// Stand-in for NGUI's UICamera: turns the Player's clicks and typed text into NGUI's event messages.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public GameObject current;
        public GameObject pressed;
    }

    static readonly List<UICamera> list = new List<UICamera>();
    static readonly Dictionary<int, MouseOrTouch> mTouches = new Dictionary<int, MouseOrTouch>();
    static GameObject mSelected;

    public static int currentTouchID = -100;
    public static MouseOrTouch currentTouch;
    public static UICamera current;
    public static Camera currentCamera;
    public static GameObject hoveredObject;
    public static GameObject fallThrough;
    public static bool isDragging;

    public LayerMask eventReceiverMask = -1;

    public Camera cachedCamera { get { return GetComponent<Camera>(); } }

    // NGUI tells the old selection OnSelect(false) and the new one OnSelect(true).
    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            GameObject old = mSelected;
            mSelected = value;
            if (old != null && old.activeInHierarchy) old.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
            if (value != null && value.activeInHierarchy) value.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnEnable() { list.Add(this); }

    void OnDisable() { list.Remove(this); }

    public static MouseOrTouch GetTouch(int id)
    {
        MouseOrTouch touch;
        if (!mTouches.TryGetValue(id, out touch))
        {
            touch = new MouseOrTouch();
            mTouches[id] = touch;
        }
        return touch;
    }

    public static UICamera FindCameraForLayer(int layer)
    {
        int layerMask = 1 << layer;
        foreach (UICamera cam in list)
        {
            Camera uc = cam.cachedCamera;
            if (uc != null && (uc.cullingMask & layerMask) != 0) return cam;
        }
        return null;
    }

    // A touch on target, as the Player's `click` gives it: press, release and click, as NGUI sends them.
    // screen: where on the screen (default the target's centre).
    public static void SimulateClick(GameObject target, Vector2? screen = null)
    {
        if (SimulatePress(target, screen)) SimulateRelease(true);
    }

    // A touch pressed and held on target, as the Player's `press` gives it: OnPress(true); false where it gets none.
    // The touch is at screen (default the target's centre), and so is the device's mouse position.
    public static bool SimulatePress(GameObject target, Vector2? screen = null)
    {
        if (target == null || !target.activeInHierarchy) return false;
        // NGUI's ray hits only an enabled collider: a button whose collider the game turned off gets no touch.
        Collider collider = target.GetComponent<Collider>();
        if (collider != null && !collider.enabled) return false;

        SetCurrent(target);
        currentTouch.pos = screen ?? (currentCamera != null ? (Vector2)currentCamera.WorldToScreenPoint(target.transform.position) : Vector2.zero);
        EngineHost.SetMouse(currentTouch.pos, Input.GetMouseButton(0));
        currentTouch.pressed = target;
        isDragging = false;
        target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        selectedObject = target;
        SetCurrent(null);
        return true;
    }

    // The held touch moved by delta pixels (the Player's `press <path> <dx> <dy>`), and the mouse position with it.
    public static void SimulateDrag(Vector2 delta)
    {
        MouseOrTouch touch = GetTouch(0);
        if (touch.pressed == null) return;
        touch.pos += delta;
        EngineHost.SetMouse(touch.pos, Input.GetMouseButton(0));
    }

    // The held touch let go, as the Player's `release` gives it: OnPress(false), then OnClick where click.
    public static void SimulateRelease(bool click)
    {
        GameObject target = GetTouch(0).pressed;
        if (target == null) return;
        SetCurrent(target);
        if (target.activeInHierarchy)
            target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        if (click && target.activeInHierarchy)
            target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        currentTouch.pressed = null;
        SetCurrent(null);
    }

    // NGUI's current camera and touch (id 0) while it sends a touch's messages on target; none (null) between them.
    static void SetCurrent(GameObject target)
    {
        current = target != null ? FindCameraForLayer(target.layer) : null;
        currentCamera = current != null ? current.cachedCamera : null;
        currentTouchID = target != null ? 0 : -100;
        currentTouch = target != null ? GetTouch(0) : null;
        if (target == null) return;
        currentTouch.current = target;
        hoveredObject = target;
    }

    // Text typed into the input on target, as the Player's `type` gives it: the value changes, then it is submitted.
    public static void SimulateSubmit(GameObject target, string text)
    {
        if (target == null || !target.activeInHierarchy) return;
        UIInput input = target.GetComponent<UIInput>();
        if (input == null) return;
        selectedObject = target;
        input.value = text;
        input.Submit();
    }
}
