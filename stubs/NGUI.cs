// Plain stand-in for NGUI: only what the game calls.
using UnityEngine;

public class UILabel : MonoBehaviour { public string text; }
public class UISprite : MonoBehaviour { public float alpha = 1f, fillAmount; }
public class UIRoot : MonoBehaviour { public int manualHeight = 640; public int GetFixedWidth() => manualHeight * Screen.width / Screen.height; }

public static class UICamera {
    public static bool IsVisible(ref RaycastHit hit) => hit.collider.GetComponent<UISprite>()?.alpha != 0f;
}

public static class NGUITools {
    /// <summary>
    /// Ignores the layer, unlike NGUI, which matches a camera's culling mask.
    /// </summary>
    public static Camera FindCameraForLayer(int layer) => Object.FindObjectsOfType<Camera>()[0];
    public static GameObject GetRoot(GameObject go) => go == null || go.GetComponent<UIRoot>() != null ? go : GetRoot(go.transform.parent?.gameObject);
}
