/*
 * Static helpers built around a 960x640 design resolution, plus small math, lookup, sound and
 * hierarchy utilities. The scale factors are computed from the Screen size once, when the class
 * initializes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


class Util
{
    //とりあえず960*640で考えとこう
    public static float SCR_CX = 960f;
    /// <summary>
    /// Static initializers run in text order, so these design sizes must stay above the rates
    /// computed from them.
    /// </summary>
    public static float SCR_CY = 640f;
    /// <summary>
    /// Read once at class initialization; a later change of Screen size does not update these
    /// values.
    /// </summary>
    public static float SCR_X_RATE = Screen.width / SCR_CX;
    public static float SCR_Y_RATE = Screen.height / SCR_CY;
    //iphone x座標の全てのサイズ
    public static float IPHONE_SCR_CX = Screen.width / SCR_Y_RATE;
    /// <summary>
    /// For example, a 1136x640 screen gives a Y rate of 1, so IPHONE_SCR_CX is 1136 and this ratio
    /// is about 1.18.
    /// </summary>
    public static float SCR_CX_RATE = IPHONE_SCR_CX / SCR_CX;


    static Rect ConvertAs4G(Rect _rect)
    {
        Rect r = _rect;

        r.x *= SCR_X_RATE;
        r.y *= SCR_Y_RATE;
        r.width *= SCR_X_RATE;
        r.height *= SCR_Y_RATE;

        return r;
    }

    public static bool FloatEqual(float a, float b)
    {
        return Mathf.Approximately(a, b);
    }

    /// <summary>
    /// Only one 360-degree wrap is applied: -400 becomes -40 before clamping, but -800 only reaches
    /// -440.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }

    public static int GetIndex(string[] _arr, string _val)
    {
        int n = -1;

        foreach (string s in _arr)
        {
            n++;
            if (s == _val) return n;
        }

        return -1;
    }
    public static float Smooth(float x)
    {
        // An ease-in-out curve: 0 maps to 0, 0.5 to 0.5 and 1 to 1.
        return (Mathf.Sin(x * Mathf.PI - Mathf.PI / 2.0f) + 1.0f) / 2.0f;
    }

    

    public static GameObject PlaySound(String _snd, bool _repeat, float _vol)
    {
        AudioClip snd = Resources.Load("Sfx/" + _snd) as AudioClip;
        GameObject obj = new GameObject("_auto_play_sound");
        AudioSource src = obj.AddComponent(typeof(AudioSource)) as AudioSource;

        src.clip = snd;
        src.volume = _vol;
        src.loop = _repeat;
        src.Play();

        // A one-shot sound destroys its object after the clip length and returns null; a looping
        // sound's object is returned for the caller to destroy.
        if (!_repeat)
        {
            GameObject.Destroy(obj, snd.length);
            return null;
        }
        return obj;
    }

    public static void SafeAddToHashtable(System.Collections.Hashtable _hs, UnityEngine.Object _key, UnityEngine.Object _val)
    {
        // Hashtable.Add throws on an existing key, so the old entry is removed first to allow
        // overwriting.
        if (_hs.ContainsKey(_key)) _hs.Remove(_key);
        _hs.Add(_key, _val);
    }

    public static float GetAngleFromRightToVector(Vector2 v)
    {
        float f = Vector2.Angle(v, Vector2.right);

        if (v.y >= 0) return f;

        // Vector2.Angle is unsigned (0 to 180), so below the x axis it is mirrored to give 0 to
        // 360 counterclockwise; for example, (0,-1) gives 90, which becomes 270.
        return 180.0f + (180.0f - f);
    }

    public static GameObject FindChild(GameObject _parent, String _name, bool _recursive)
    {
        if (_parent == null) return null;

        Transform t = _parent.transform.Find(_name);
        if (t != null) return t.gameObject;

        // This is a depth-first search that returns the first match found among the children, in
        // order.
        if (_recursive)
        {
            GameObject o = null;
            for (int i = 0, n = _parent.transform.GetChildCount(); i < n; i++)
            {
                o = Util.FindChild(_parent.transform.GetChild(i).gameObject, _name, _recursive);
                if (o != null) return o;
            }
        }

        return null;
    }
}
