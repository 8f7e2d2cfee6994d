using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While enabled, blinks the alpha of the object's Image (and its children's when includeChildren)
/// between `from` and `to`, once a second; disabling it restores `from`.
/// </summary>
public class XTweenBlink : MonoBehaviour
{
    public float from = 1f;
    public float to = 0f;
    public bool deactivateWhenDone;
    public bool includeChildren;

    private float elapsed;

    void OnEnable()
    {
        elapsed = 0f;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float phase = (elapsed * 2f) % 2f;
        SetAlpha(Mathf.Lerp(from, to, phase < 1f ? phase : 2f - phase));
    }

    void OnDisable()
    {
        SetAlpha(from);
    }

    void SetAlpha(float alpha)
    {
        Image[] Images = includeChildren ? GetComponentsInChildren<Image>(true) : new Image[] { GetComponent<Image>() };
        foreach (Image I in Images)
        {
            if (I != null)
            {
                Color c = I.color;
                c.a = alpha;
                I.color = c;
            }
        }
    }
}
