using UnityEngine.Events;
using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Modification of the ColorChangedEvent so its serializable
/// </summary>
[Serializable]
public class ColorChangedEvent : UnityEvent<Color>
{
}

/// <summary>
/// Carries three floats, where ColorChangedEvent carries one Color.
/// </summary>
public class HSVChangedEvent : UnityEvent<float, float, float>
{
}
