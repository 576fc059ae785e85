// Stand-in for the GoKit tween extension: it sets the end scale at once instead of tweening.
using UnityEngine;

public static class GoKitTweenExtensions
{
    public static void scaleTo(this Transform transform, float duration, float endValue, bool isRelative)
    {
        Vector3 scale = transform.localScale;
        transform.localScale = isRelative
            ? new Vector3(scale.x + endValue, scale.y + endValue, scale.z + endValue)
            : new Vector3(endValue, endValue, endValue);
    }
}
