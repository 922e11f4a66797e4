/*
 * Uses MouseClickEventUpdate's click handling without changes.
 */
using UnityEngine;
using GlobalValues;
public class NormalSettingMouseClickEventUpdate : MouseClickEventUpdate
{
}
