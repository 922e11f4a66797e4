/*
 * Serializable data for explore nodes: conditions a node checks, results a node applies, objects
 * placed along a line, and small records for player-data changes and info messages.
 * ExploreNodeConditionUnitParent holds one field group per NodeCondition value. Each field carries
 * a ShowIf tied to NodeCondition, so the editor shows only the group for the chosen condition.
 * ExploreNodeResultDataUnit does the same, keyed on NodeResult. These classes only store values;
 * nothing in them reads or checks them.
 */
using ParadoxNotion.Design;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ExploreNodeUnlockConditionUnit:ExploreNodeConditionUnitParent
{
	#region ExploreInfo
	/// <summary>
	/// Key for an explore info message, stored next to the inherited condition fields. It starts
	/// empty.
	/// </summary>
	public string ExploreInfoKey = "";
	#endregion

}
/// <summary>
/// Adds no members. It is a separate serializable type that carries the same condition fields as
/// its parent.
/// </summary>
[System.Serializable]
public class ExploreNodeChosenConditionUnit:ExploreNodeConditionUnitParent
{

}
[System.Serializable]
public class ExploreNodeConditionUnitParent
{
	/// <summary>
	/// Selects which field group below applies. ShowIf is given the enum cast to int, so the groups
	/// follow the enum's numeric values.
	/// </summary>
	public GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM NodeCondition;

	#region StoryText
	/// <summary>
	/// Most condition kinds come in a positive and a negative variant, such as HAS_/NO_. Each
	/// variant has its own string field, so the two never share a value.
	/// </summary>
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.HAS_STORY_TEXT)]
	public string HasAVGStr = "";
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_STORY_TEXT)]
	public string NoAVGStr = "";
	#endregion

	#region PlayerItem
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.EQUIP_NOW)]
	public string EquipNowStr = "";
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_EQUIP_NOW)]
	public string NoEquipNowStr = "";

	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.HAS_BACKPACK_ITEM)]
	public string HasBackPackItemStr = "";
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_BACKPACK_ITEM)]
	public string NoBackPackItemStr = "";

	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.HAS_EQUIPMENT)]
	public string HasEquipmentStr = "";
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_EQUIPMENT)]
	public string NoEquipmentStr = "";

	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.HAS_CHIP)]
	public string HasChipStr = "";
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_CHIP)]
	public string NoChipStr = "";
	#endregion

	#region PlayerData

	/// <summary>
	/// PLAYER_DATA_INT uses three fields together: which player integer to read, the comparison
	/// kind, and the value to compare against.
	/// </summary>
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.PLAYER_DATA_INT)]
	public GlobalValues.GAME_PARAMETER.PLAYER_DATA_INT_ENUM PlayerDataIntKind;
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.PLAYER_DATA_INT)]
	public GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2 PlayerDataIntMoreOrLess;
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.PLAYER_DATA_INT)]
	public int PlayerDataValue;
	#endregion

	#region PlayerJob

	/// <summary>
	/// JOB_G0OD_TIME groups a job ID, a comparison kind and a threshold held in JobGoodTime.
	/// </summary>
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.JOB_G0OD_TIME)]
	public int JobID;
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.JOB_G0OD_TIME)]
	public GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2 JobMoreOrLess;
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.JOB_G0OD_TIME)]
	public int JobGoodTime;
	#endregion

	#region PlayerSkill

	/// <summary>
	/// Unlike the other string fields here, HasSkillValue and NoSkillValue have no initializer, so
	/// they start null on a plain new.
	/// </summary>
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.HAS_SKILL)]
	public string HasSkillValue;

	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_SKILL)]
	public string NoSkillValue;
	#endregion

	#region Explore


	/// <summary>
	/// There are two explore-count variants. ..._NODE_NOW uses ExploreID with its own type,
	/// comparison and value. ..._NODE uses the _2 fields plus NodeID and NodeIndex. The suffixes
	/// keep the two groups separate, so editing one does not change the other.
	/// </summary>
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.EXPLORE_TIMES_TYPE_VALUE_NODE_NOW)]
	public int ExploreID;
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.EXPLORE_TIMES_TYPE_VALUE_NODE_NOW)]
	public GlobalValues.EXPLORE_PARAMETER.EXPLORE_CONDITION_TYPE ExploreType;
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.EXPLORE_TIMES_TYPE_VALUE_NODE_NOW)]
	public GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2 ExploreMoreOrLess;
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.EXPLORE_TIMES_TYPE_VALUE_NODE_NOW)]
	public int ExploreKindValue;
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.EXPLORE_TIMES_TYPE_VALUE_NODE)]
	public int ExploreID_2;
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.EXPLORE_TIMES_TYPE_VALUE_NODE)]
	public int NodeID; 
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.EXPLORE_TIMES_TYPE_VALUE_NODE)]
	public int NodeIndex; 
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.EXPLORE_TIMES_TYPE_VALUE_NODE)]
	public GlobalValues.EXPLORE_PARAMETER.EXPLORE_CONDITION_TYPE ExploreType_2;
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.EXPLORE_TIMES_TYPE_VALUE_NODE)]
	public GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2 MoreOrLess_2;
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.EXPLORE_TIMES_TYPE_VALUE_NODE)]
	public int KindValue_2;
	#endregion

	#region Record
	/// <summary>
	/// RECORD__FIGHT_RESULT pairs a fight ID and a record type with a comparison and a value.
	/// </summary>
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.RECORD__FIGHT_RESULT)]
	public int FightID;
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.RECORD__FIGHT_RESULT)]
	public GlobalValues.EXPLORE_PARAMETER.FIGHT_CONDITION_TYPE FightType;
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.RECORD__FIGHT_RESULT)]
	public GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2 FightMoreOrLess;
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.RECORD__FIGHT_RESULT)]
	public int FightKindValue;
	#endregion

    #region TeamMemberExist
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.HAS_TEAM_MEMBER)]
	public string HasTeamMemberStr = "";
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_TEAM_MEMBER)]
	public string NoTeamMemberStr = "";
    #endregion

    #region Date
    /// <summary>
    /// Day and time conditions keep their settings as strings in WeekStr, NoWeekStr, TimeNowStr and
    /// NoTimeNowStr. These classes do not parse them.
    /// </summary>
    [ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.WEEK_OR_EVEN_ODD)]
	public string WeekStr = "";
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_WEEK_OR_EVEN_ODD)]
	public string NoWeekStr = "";
	#endregion

    #region Time
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.TIME_NOW)]
	public string TimeNowStr = "";
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_TIME_NOW)]
	public string NoTimeNowStr = "";

    #endregion

    #region RoleLove
    /// <summary>
    /// ROLE_LOVE pairs RoleID with a comparison kind and the value RoleLoveValue.
    /// </summary>
    [ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.ROLE_LOVE)]
	public int RoleID;
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.ROLE_LOVE)]
	public GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2 RoleLoveMoreOrLess;
	[ShowIf("NodeCondition", (int)GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.ROLE_LOVE)]
	public int RoleLoveValue;
    #endregion

}
[System.Serializable]
public class ExploreNodeResultDataUnit
{
	/// <summary>
	/// Selects the result kind. The lists below start empty rather than null, so they can be
	/// appended to right after construction.
	/// </summary>
	public GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM NodeResult;

	#region PlayerData

	/// <summary>
	/// Each entry names a settable player integer and an amount.
	/// </summary>
	[ShowIf("NodeResult", (int)GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.PLAYER_DATA_INT)]
	public List<ExploreNodeResultPlayerDataIntUnit> PlayerDataIntList = new List<ExploreNodeResultPlayerDataIntUnit>();
	#endregion

	#region PlayerItem
	[ShowIf("NodeResult", (int)GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.GET_BACKPACK_ITEM)]
	public List<int> GetBackPackItemList = new List<int>();

	[ShowIf("NodeResult", (int)GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.GET_EQUIPMENT)]
	public List<int> GetEquipmentList = new List<int>();

	[ShowIf("NodeResult", (int)GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.GET_CHIP)]
	public List<int> GetChipList = new List<int>();
	#endregion

	#region PlayerItem2
	[ShowIf("NodeResult", (int)GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.REMOVE_BACKPACK_ITEM)]
	public List<int> RemoveBackPackItemList = new List<int>();
	#endregion
	
	#region StoryText

	/// <summary>
	/// AVG_COUNT_DOWN uses two fields: this ID and TurnsCountDown further down.
	/// </summary>
	[ShowIf("NodeResult", (int)GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.AVG_COUNT_DOWN)]
	public int AVGIDCountDown;

	/// <summary>
	/// FightID is shown for STORY_TEXT4WAR, and AVGID for OPEN_STORY_TEXT.
	/// </summary>
	[ShowIf("NodeResult", (int)GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.STORY_TEXT4WAR)]
	public int FightID;
	[ShowIf("NodeResult", (int)GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.OPEN_STORY_TEXT)]
	public int AVGID;
	#endregion

	#region Job
	[ShowIf("NodeResult", (int)GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.OPEN_JOB)]
	public List<int> OpenJobIDList = new List<int>();
    #endregion
    [ShowIf("NodeResult", (int)GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.OPEN_ADVENTURE)]
    public List<int> OpenAdventureIDList= new List<int>();

	/// <summary>
	/// Second field of the AVG_COUNT_DOWN group, declared apart from AVGIDCountDown. It starts at
	/// 1.
	/// </summary>
	[ShowIf("NodeResult", (int)GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.AVG_COUNT_DOWN)]
	public int TurnsCountDown=1;
	[ShowIf("NodeResult", (int)GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.REMOVE_MARKED_NODE)]
	public int RemoveMarkedNodeID;
	[ShowIf("NodeResult", (int)GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.AP_DELTA)]
	public int APDelta;

}
[System.Serializable]
public class ExploreLineCreateObjUnit
{
	public GameObject CreateObj;
	public bool HasDirectPosition;
	/// <summary>
	/// ShowIf with 1 shows DirectPosition only while HasDirectPosition is true.
	/// </summary>
	[ShowIf("HasDirectPosition", 1)]
	public Vector2 DirectPosition;
	/// <summary>
	/// Range keeps the inspector value between 0 and 1. The default is the midpoint, 0.5.
	/// </summary>
	[Range(0f,1f)]
	public float LinePercent=.5f;
}
[System.Serializable]
public class ExploreNodeResultPlayerDataIntUnit
{
	/// <summary>
	/// Pairs a settable player integer kind with an amount.
	/// </summary>
	public GlobalValues.GAME_PARAMETER.PLAYER_DATA_INT_FOR_SET_ENUM PlayerDataIntKind;
	public int PlayerDataAddValue;
}
[System.Serializable]
public class ExploreNodeResultMSGUnit
{
	/// <summary>
	/// An info key plus a list of parameters, both starting empty.
	/// </summary>
	public string ExploreInfoKey = "";
	public List<string> ParameterList = new List<string>();
}
