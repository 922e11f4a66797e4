/*
 * Declares an empty subclass of FightActionUnitParent, adding no members or behaviour of its own.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FightPlayerActionUnit : FightActionUnitParent
{
}
