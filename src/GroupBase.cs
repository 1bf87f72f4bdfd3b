/*
 * Describes a group element and turns its tweens into data. For each NGUI-style position, rotation
 * or scale tween on the GameObject, it copies the endpoints, delay, duration, curve, style and
 * trigger group into an ElementData. The Write methods then serialize that data with JsonUtility
 * for the level data. An object with no matching tween yields null from the getters and an empty
 * string from the writers.
 */
using UnityEngine;

public class GroupBase : ElementObject
{
    public override ElementObjectType GetElementType()
    {
        return ElementObjectType.Group;
    }

    public override int GetSubType()
    {
        return 0;

    }

    /// <summary>
    /// The rotation, position and scale getters copy the same seven fields. Only the tween
    /// component type they look up differs.
    /// </summary>
    public ElementData GetRotateData()
    {
        ElementData _data = null;
        TweenRotation tween = GetComponent<TweenRotation>();
        if (tween != null)
        {
            _data = new ElementData();
            _data.from = tween.from;
            _data.to = tween.to;
            _data.delay = tween.delay;
            _data.time = tween.duration;
            _data.curve = tween.animationCurve;
            _data.style = tween.style;
            // triggerGroup from the tween is stored as GroupIndex, so whatever reads the JSON can
            // link this motion to its trigger group.
            _data.GroupIndex = tween.triggerGroup;
        }
        return _data;
    }

    public ElementData GetMobileData()
    {
        ElementData _data = null;
        TweenPosition tween = GetComponent<TweenPosition>();
        if (tween != null)
        {
            _data = new ElementData();
            _data.from = tween.from;
            _data.to = tween.to;
            _data.delay = tween.delay;
            _data.time = tween.duration;
            _data.curve = tween.animationCurve;
            _data.style = tween.style;
            _data.GroupIndex = tween.triggerGroup;
        }
        return _data;
    }

    public ElementData GetScaleData()
    {
        ElementData _data = null;
        TweenScale tween = GetComponent<TweenScale>();
        if (tween != null)
        {
            _data = new ElementData();
            _data.from = tween.from;
            _data.to = tween.to;
            _data.delay = tween.delay;
            _data.time = tween.duration;
            _data.curve = tween.animationCurve;
            _data.style = tween.style;
            _data.GroupIndex = tween.triggerGroup;
        }
        return _data;
    }

    /// <summary>
    /// Returns "" rather than "{}" when the object has no TweenPosition. Readers therefore see an
    /// empty string for "no motion".
    /// </summary>
    public override string WritePosition()
    {
        ElementData _data = GetMobileData();
        if (_data != null)
        {
            return JsonUtility.ToJson(_data);
        }
        return string.Empty;
    }
    public override string WriteRotation()
    {
        ElementData _data = GetRotateData();
        if (_data != null)
        {
            return JsonUtility.ToJson(_data);
        }
        return string.Empty;
    }
    public override string WriteScale()
    {
        ElementData _data = GetScaleData();
        if (_data != null)
        {
            return JsonUtility.ToJson(_data);
        }
        return string.Empty;
    }

}
