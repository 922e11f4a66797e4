/*
 * Serializable inspector record naming an Animator, a state name and a layer.
 */
using System;
using UnityEngine;


[Serializable]
public class AnimeGroup
{

    [Tooltip("動畫控制器")]public Animator AnimeCtrl;
    [Tooltip("指定查詢的動畫名")]public string StateName;
    [Tooltip("動畫層")]public int Layer;
}
