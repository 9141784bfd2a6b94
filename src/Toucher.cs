/*
 * Merges mouse button 0 and the first active device touch into one static touch state, refreshed
 * at most once per frame. Every query calls Update first, so callers can ask in any order. The
 * edge flags for a press or a release hold for the whole frame in which they were set. Positions
 * are divided by Util.SCR_X_RATE on both axes, and Y is flipped so it counts down from the top of
 * the screen.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// タッチ入力をとるhelperクラス
/// 逐次呼んでいるわけではないので、毎フレームUpdateを呼ぶようにしてください
/// </summary>
class Toucher
{
    static Vector2 m_oldPos;
    static Vector2 m_newPos;
    static bool m_untouched = false;
    static bool m_touched = false;
    static bool m_touching = false;

    static int m_lastFrame = 0;
    static bool m_phoneTouched = false;     //携帯でのタッチ
    static Vector3 m_phoneTouchPos;         //携帯でのタッチ位置

    //タッチ中か
    public static bool IsTouching()
    {
        Update();
        return m_touching;
    }

    //特定のエリアでタッチしているか
    public static bool IsTouching(Rect rc)
    {
        Update();
        return m_touching && rc.Contains(m_newPos);
    }

    //タッチ直後か
    public static bool IsTouched()
    {
        Update();
        return m_touched;
    }

    //タッチを離した直後か
    public static bool IsUntouched()
    {
        Update();
        return m_untouched;
    }

    //タッチ座標
    public static Vector2 GetPos()
    {
        Update();
        return m_newPos;
    }

    //直前のタッチ座標
    public static Vector2 GetOldPos()
    {
        Update();
        return m_oldPos;
    }

    //差分
    public static Vector2 GetDelta()
    {
        Update();
        return m_newPos-m_oldPos;
    }

    //フレーム毎にupdateを呼んでください
    public static void Update()
    {
        // Because of this early return, a second call in the same frame cannot clear m_touched or
        // m_untouched before other callers read them.
        if ( m_lastFrame == Time.frameCount ) return;
        m_lastFrame = Time.frameCount;
        m_touched = m_untouched = false;

        //携帯タッチ判定
        UpdatePhoneTouch();

        bool pressed = Input.GetMouseButton( 0 ) || m_phoneTouched;

        if ( pressed )
        {
            m_oldPos = m_newPos;
            //携帯のタッチしてる座標
            Vector3 tmpPos = m_phoneTouchPos;
            // An active device touch takes priority; the mouse position is read only when there is
            // no such touch.
            bool isPc = !m_phoneTouched;
            if(isPc)
            {
                tmpPos = Input.mousePosition;
            }
            
            m_newPos.x = tmpPos.x / Util.SCR_X_RATE;
            m_newPos.y = (Screen.height - tmpPos.y ) / Util.SCR_X_RATE;
            
            
            // On the first pressed frame the old position equals the new one, so GetDelta returns
            // zero instead of jumping from where the last touch ended.
            if( !m_touching)
            {
                m_oldPos = m_newPos;
                m_touched = true;
            }
        }
        else if (m_touching)
        {
            // On the release frame the positions keep their last pressed values.
            m_untouched = true;
        }
        m_touching = pressed;
    }

    /// <summary>
    /// 携帯のタッチを取得する
    /// 携帯の場合この関数を新しいタッチ操作が来るたんびに呼び出してあげると正確なタッチがとれる
    /// </summary>
    private static void UpdatePhoneTouch()
    {
        m_phoneTouched = false;
        
        Touch[] tc = Input.touches;
        
        foreach (Touch t in tc)
        {
            // Ended and canceled touches are skipped, and the break means only the first remaining
            // finger is used.
            if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
            {
                continue;
            }
            m_phoneTouched = true;
            m_phoneTouchPos = t.position;
            break;
        }
    }
}
