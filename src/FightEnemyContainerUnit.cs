/*
 * Enemy combatant that adds an info panel, name text, an action list container and its turn skill
 * names. Awake builds TurnEffectList from the fight scene's enemy prefab, so
 * FightManager.FightScene must exist first.
 */
using System.Collections.Generic;
using Doozy.Engine.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FightEnemyContainerUnit : FightContainerUnitParent
{
    public UIView GroupInformationUIView;    
    public TextMeshProUGUI TextName;

    public Transform GroupActionListTra;
    public GameObject CreatActionListUnitObj;

    private int _ActSkillChosenIndex = new int();
    public int ActSkillChosenIndex
    {
        get { return _ActSkillChosenIndex; }
        set
        {
            // The value is clamped at 0 from below, with no upper bound against ActSkillList
            // applied here.
            if (value <= 0)
            {
                _ActSkillChosenIndex = 0;
            }
            else
            {
                _ActSkillChosenIndex = value;
            }
        }
    }

    //敌人回合的技能
    public List<string> ActSkillList = new List<string>();

    private void Awake()
    {
        
        TurnEffectList = new FightContainerTurnEffectList<FightContainerTurnEffectUnitParent>
            (TurnEffectListTra, GlobalValues.GameValues.FightManager.FightScene.EnemyEffectTurnPrefabObj);
        
    }
    //测试-敌人第一位技能是不是敌人数据中的技能
    public bool IsIndex0ActionListWouldbeEnemyData = true;
}
