using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While enabled, fades the alpha of the object's Image and Text from `from` to `to` over
/// `duration` seconds, then disables itself.
/// </summary>
public class XTweenAlpha : MonoBehaviour
{
    public float from = 1f;
    public float to = 0f;
    public float duration = 1f;

    private float elapsed;

    void OnEnable()
    {
        elapsed = 0f;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        float alpha = Mathf.Lerp(from, to, t);
        foreach (Graphic G in new Graphic[] { GetComponent<Image>(), GetComponent<Text>() })
        {
            if (G != null)
            {
                Color c = G.color;
                c.a = alpha;
                G.color = c;
            }
        }
        if (t >= 1f)
            enabled = false;
    }
}
