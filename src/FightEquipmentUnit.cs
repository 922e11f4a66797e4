/*
 * Fight equipment entry that pairs a name text object with its skill toggles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FightEquipmentUnit : MyMonoBehaviour
{
    public GameObject TextEquipmentNameObj;
    public List<ToggleFightSkillUnit> ToggleFightSkillList;
}
