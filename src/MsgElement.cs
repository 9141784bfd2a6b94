/*
 * Holds one delayed message: the receiving object, the method name, an optional argument and a
 * delay, with startTm stamped from Time.time at construction.
 */
using System;
using UnityEngine;


public class MsgElement
{
    public GameObject dst;          //Message を受け取る対象
    public String msg;              //関数のcallするときの名前
    public System.Object param;     //引数
    public float delayTm;           //タイムが来てから message を送るまで時間
    public float startTm;           // message を送った時間

    public MsgElement(float _delay, GameObject _dst, String _msg, System.Object _param = null)
    {
        delayTm = _delay;
        dst = _dst;
        msg = _msg;
        param = _param;
        startTm = Time.time;
    }
}
