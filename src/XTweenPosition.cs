using UnityEngine;

/// <summary>
/// While enabled, moves the object's localPosition from `from` to `to` over `duration` seconds
/// along the curve, then disables itself.
/// </summary>
public class XTweenPosition : MonoBehaviour
{
    /// <summary>Setting a new start, even mid-slide, starts the slide over from there.</summary>
    public Vector3 from { get { return start; } set { start = value; elapsed = 0f; } }
    public Vector3 to;
    public float duration = 1f;
    public AnimationCurve animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

    private Vector3 start;
    private float elapsed;

    void OnEnable()
    {
        elapsed = 0f;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        transform.localPosition = Vector3.LerpUnclamped(from, to, animationCurve.Evaluate(t));
        if (t >= 1f)
            enabled = false;
    }
}
