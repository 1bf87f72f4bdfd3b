// Stands in for the iTween tweening library: MoveTo (position or path), ShakePosition and ColorTo,
// animated each frame over "time" after "delay", then "oncomplete" sent to "oncompletetarget".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutExpo
    }

    public enum LoopType
    {
        none
    }

    private enum Kind
    {
        Move,
        Shake,
        Color
    }

    private Kind m_kind;
    private Hashtable m_args;
    private float m_time = 1f;
    private float m_delay;
    private float m_elapsed;
    private bool m_started;
    private bool m_isLocal;
    private EaseType m_easeType = EaseType.easeOutExpo;

    private Vector3 m_from;
    private Vector3 m_to;
    private Vector3[] m_path;
    private Vector3 m_amount;
    private Renderer m_renderer;
    private Color m_fromColor;
    private Color m_toColor;

    public static Hashtable Hash(params object[] args)
    {
        // An odd count of arguments makes this stub drop the last one. iTween instead logs an
        // error and returns null.
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Move);
    }

    public static void ShakePosition(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Shake);
    }

    public static void ColorTo(GameObject target, Color color, float time)
    {
        Launch(target, Hash("color", color, "time", time), Kind.Color);
    }

    // A new tween replaces a running one of the same kind on the object.
    private static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        foreach (iTween running in target.GetComponents<iTween>())
        {
            if (running.m_kind == kind)
            {
                Destroy(running);
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.m_kind = kind;
        tween.m_args = args;
        if (args.Contains("time"))
        {
            tween.m_time = Convert.ToSingle(args["time"]);
        }
        if (args.Contains("delay"))
        {
            tween.m_delay = Convert.ToSingle(args["delay"]);
        }
        if (args.Contains("islocal"))
        {
            tween.m_isLocal = (bool)args["islocal"];
        }
        if (args.Contains("easetype"))
        {
            tween.m_easeType = (EaseType)args["easetype"];
        }
        else if (kind != Kind.Move)
        {
            // Without an "easetype", this stub makes shakes and colour tweens linear. iTween's
            // default ease, easeOutExpo, still applies to its colour tweens.
            tween.m_easeType = EaseType.linear;
        }
    }

    void Update()
    {
        if (!m_started)
        {
            m_delay -= Time.deltaTime;
            if (m_delay > 0f)
            {
                return;
            }
            Begin();
            m_started = true;
        }
        m_elapsed += Time.deltaTime;
        float percentage = m_time > 0f ? Mathf.Clamp01(m_elapsed / m_time) : 1f;
        Apply(percentage);
        if (percentage >= 1f)
        {
            Complete();
        }
    }

    // Start values are taken when the delay is over.
    private void Begin()
    {
        switch (m_kind)
        {
            case Kind.Move:
                m_from = GetPosition();
                if (m_args.Contains("path"))
                {
                    // the path starts where the object is
                    Vector3[] points = (Vector3[])m_args["path"];
                    if (points[0] == m_from)
                    {
                        m_path = points;
                    }
                    else
                    {
                        m_path = new Vector3[points.Length + 1];
                        m_path[0] = m_from;
                        Array.Copy(points, 0, m_path, 1, points.Length);
                    }
                }
                else
                {
                    m_to = (Vector3)m_args["position"];
                }
                break;
            case Kind.Shake:
                m_from = GetPosition();
                m_amount = (Vector3)m_args["amount"];
                break;
            case Kind.Color:
                // Only this object's own Renderer takes the colour in this stub. iTween's ColorTo
                // by default also tweens the colours of the object's children.
                m_renderer = GetComponent<Renderer>();
                if (m_renderer != null)
                {
                    m_fromColor = m_renderer.material.color;
                }
                m_toColor = (Color)m_args["color"];
                break;
        }
    }

    private void Apply(float percentage)
    {
        float t = Ease(percentage);
        switch (m_kind)
        {
            case Kind.Move:
                SetPosition(m_path != null ? PointOnPath(m_path, t) : Vector3.LerpUnclamped(m_from, m_to, t));
                break;
            case Kind.Shake:
                if (percentage >= 1f)
                {
                    SetPosition(m_from);
                }
                else
                {
                    // the shake dies down over the time
                    Vector3 a = m_amount * (1f - percentage);
                    SetPosition(m_from + new Vector3(UnityEngine.Random.Range(-a.x, a.x), UnityEngine.Random.Range(-a.y, a.y), UnityEngine.Random.Range(-a.z, a.z)));
                }
                break;
            case Kind.Color:
                if (m_renderer != null)
                {
                    m_renderer.material.color = Color.LerpUnclamped(m_fromColor, m_toColor, t);
                }
                break;
        }
    }

    private void Complete()
    {
        string method = m_args["oncomplete"] as string;
        if (!string.IsNullOrEmpty(method))
        {
            GameObject receiver = m_args["oncompletetarget"] as GameObject;
            if (receiver == null)
            {
                receiver = gameObject;
            }
            receiver.SendMessage(method, m_args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
        Destroy(this);
    }

    private float Ease(float percentage)
    {
        if (m_easeType == EaseType.easeOutExpo)
        {
            return percentage >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * percentage);
        }
        return percentage;
    }

    private Vector3 GetPosition()
    {
        return m_isLocal ? transform.localPosition : transform.position;
    }

    private void SetPosition(Vector3 position)
    {
        if (m_isLocal)
        {
            transform.localPosition = position;
        }
        else
        {
            transform.position = position;
        }
    }

    // Catmull-Rom curve through the points, t from 0 to 1 over the whole path.
    private static Vector3 PointOnPath(Vector3[] points, float t)
    {
        int sections = points.Length - 1;
        if (sections < 1)
        {
            return points[0];
        }
        int current = Math.Min((int)Math.Floor(t * sections), sections - 1);
        float u = t * sections - current;
        Vector3 a = current > 0 ? points[current - 1] : points[0] - (points[1] - points[0]);
        Vector3 b = points[current];
        Vector3 c = points[current + 1];
        Vector3 d = current + 2 < points.Length ? points[current + 2] : c + (c - b);
        return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u)
            + (2f * a - 5f * b + 4f * c - d) * (u * u)
            + (-a + c) * u
            + 2f * b);
    }
}
