// Stand-in for the NGUI widgets that src/ uses: each holds what is set on it; TweenAlpha fades
// its object's alpha over the duration, then calls onFinished.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
}

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public string selection;
}

public class UICheckbox : MonoBehaviour
{
    public bool isChecked;
}

public class UISlider : MonoBehaviour
{
    public float sliderValue = 1f;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}

public class UICamera : MonoBehaviour
{
    /// <summary>The touch of the event being sent: -1 left button, -2 right, -3 middle.</summary>
    public static int currentTouchID = -1;
}

public abstract class UITweener : MonoBehaviour
{
    public delegate void OnFinished(UITweener tween);
    public OnFinished onFinished;
    public float duration = 1f;
    protected float factor = 1f;

    protected abstract void OnUpdate(float f);

    protected void Update()
    {
        factor = duration > 0f ? Mathf.Clamp01(factor + Time.deltaTime / duration) : 1f;
        OnUpdate(factor);
        if (factor >= 1f)
        {
            enabled = false;
            if (onFinished != null) onFinished(this);
        }
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    public float alpha = 1f;

    protected override void OnUpdate(float f)
    {
        alpha = Mathf.Lerp(from, to, f);
        var panel = GetComponent<UIPanel>();
        if (panel != null) panel.alpha = alpha;
    }

    /// <summary>Starts fading go's alpha from where it stands to the given value.</summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        var tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
        tween.from = tween.alpha;
        tween.to = alpha;
        tween.duration = duration;
        tween.factor = 0f;
        tween.enabled = true;
        if (duration <= 0f) tween.Update();
        return tween;
    }
}
