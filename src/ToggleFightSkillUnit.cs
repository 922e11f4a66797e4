/*
 * Runs one selectable skill slot in the fight screen, plus the hover tip that goes with it.
 * ToggleFightSkillUnit tracks ammo, cooldown and a 1-based chain position for a skill that is
 * either equipment-bound (IsEquipSkill) or a chip. Selecting a slot adds its ActionUnitData to the
 * shared GameValues.NowFightPlayerGroupActionList, and deselecting removes the entry keyed by
 * OriginSkillUnit; both renumber every entry. When ammo runs out, an equipment skill joins
 * GameValues.SkillNewCoolDownList, while a chip skill writes the count back to the player's
 * HasChipList, is removed there and hides its slot. FightSkillUnitMouseOverTipEvent fills the
 * shared description panel on hover and marks enemy actions this skill could interrupt.
 */
using System.Collections.Generic;
using UnityEngine;
using Doozy.Engine.UI;
using TMPro;
using UnityEngine.UI;
using static GlobalValues.SYSTEM_PARAMETER;
using static GlobalValues.FIGHT_PARAMETER;
using GlobalValues;
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using static GlobalValues.GAME_PARAMETER;

public class FightSkillUnitMouseOverTipEvent : MyMonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Every handler below reads this slot, so it must be assigned before any pointer event fires.
    /// </summary>
    public ToggleFightSkillUnit SkillUnit;
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Passing true lights the interrupt loop on matching enemy actions while the tip is open.
        CheckSkillCouldInterruptAndPlayAnime(true);
        // The lookup key is the SkillID plus "_name" (or "_description" below), read from the
        // "skillinfo" table in the current language setting.
        GlobalFuncs.SetText(GameValues.FightManager.FightScene.Text_SkillDesName.gameObject, GameObjs.TextTableResLoadDic["SkillInfo".ToLower()].GetFieldTextForLanguage(SkillUnit.ActionUnitData.SkillID.ToString() + "_name", GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        GlobalFuncs.SetText(GameValues.FightManager.FightScene.Text_SkillDesContent.gameObject, GameObjs.TextTableResLoadDic["SkillInfo".ToLower()].GetFieldTextForLanguage(SkillUnit.ActionUnitData.SkillID.ToString() + "_description", GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        // Equipment skills show their cooldown length and chip skills show their remaining ammo,
        // and only one of the two rows is visible.
        if (SkillUnit.IsEquipSkill)
        {
            GameValues.FightManager.FightScene.Text_SkillColdDown.text = SkillUnit.CoolDownInit.ToString();
            GameValues.FightManager.FightScene.SkillDesColdDownObj.SetActive(true);
            GameValues.FightManager.FightScene.SkillDesAmmoObj.SetActive(false);
        }
        else
        {
            GameValues.FightManager.FightScene.Text_SkillAmmo.text = SkillUnit.Ammo.ToString();
            GameValues.FightManager.FightScene.SkillDesColdDownObj.SetActive(false);
            GameValues.FightManager.FightScene.SkillDesAmmoObj.SetActive(true);
        }
        // The overload-gain row is hidden once the player's Overload is 100 or more, and otherwise
        // shows this skill's OverloadGain.
        if (GameValues.FightManager.FightScene.playerUnit.Overload >= 100)
        {
            GameValues.FightManager.FightScene.SkillDesOverDriveObj.SetActive(false);
        }
        else
        {
            GameValues.FightManager.FightScene.SkillDesOverDriveObj.SetActive(true);
            GameValues.FightManager.FightScene.Text_SkillOverDrive.text = SkillUnit.UnitSkillData.OverloadGain.ToString();
        }
        GameValues.FightManager.FightScene.SkillDescriptionObj.SetActive(true);
        GameValues.FightManager.FightScene.SkillDescriptionUIView.Show();
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        CancleTip();
        CheckSkillCouldInterruptAndPlayAnime(false);
    }

    public void CancleTip()
    {
        // Hiding only runs while the view is active in the hierarchy, and the container is
        // switched off in the hide callback, so it stays visible until the hide animation ends.
        if (GameValues.FightManager.FightScene.SkillDescriptionUIView != null && GameValues.FightManager.FightScene.SkillDescriptionUIView.gameObject.activeInHierarchy)
        {
            // Assigning the callback replaces any earlier one rather than adding to it.
            GameValues.FightManager.FightScene.SkillDescriptionUIView.HideBehavior.OnFinished.Action =
                                (GameObject obj) =>
                                {
                                    GameValues.FightManager.FightScene.SkillDescriptionObj.SetActive(false);
                                };
            GameValues.FightManager.FightScene.SkillDescriptionUIView.Hide();
        }
    }

    /// <summary>
    /// For each action of this skill, every enemy action in the scene is checked: true only
    /// switches loops on and false switches them all off, so during hover an enemy action stays lit
    /// if any one of this skill's actions matches it.
    /// </summary>
    public void CheckSkillCouldInterruptAndPlayAnime(bool isSetLoopAnimeOff)
    {
        for (int i = 0; i < SkillUnit.ActionUnitData.ActionList.Count; i++)
        {
            //抓出執行skill的ab檔名
            SKILL_EFFECT_KIND_ENUM skillEffectKind = SKILL_EFFECT_KIND_ENUM.DAMAGE_POWER;
            // Expected form is kind^n^n^n^file; fields 1 to 3 are parsed only to prove they are
            // numeric, and fewer than five fields also throws and is caught.
            string[] skillEffectSplit = SkillUnit.ActionUnitData.ActionList[i].SkillDataEffectStr.Split('^');
            try
            {//格式填錯會報錯
                // If a later field fails, skillEffectKind keeps the value parsed here; if this
                // field fails, it stays DAMAGE_POWER.
                skillEffectKind = (SKILL_EFFECT_KIND_ENUM)int.Parse(skillEffectSplit[0]);
                int.Parse(skillEffectSplit[1]);
                int.Parse(skillEffectSplit[2]);
                int.Parse(skillEffectSplit[3]);
                // The global effect file name ends up holding the value from the last action that
                // parsed.
                GameValues.TargetNowEffectFile = skillEffectSplit[4];
            }
            catch (Exception ex)
            {
                string msg = ex.ToString() + "\n" + "SkillData裡ID[" + SkillUnit.ActionUnitData.ActionList[i].SkillData.ID.ToString() + "]skillEffect結果為[" + SkillUnit.ActionUnitData.ActionList[i].SkillDataEffectStr + "]的格式打錯了,可能是非數字的字串";
                GlobalFuncs.SystemMsgAddWords(msg, SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(msg);
            }
            int enemyunitCount = GameValues.FightManager.FightScene.GroupEnemyTra.childCount;
            for (int j = 0; j < enemyunitCount; j++)
            {
                FightEnemyContainerUnit EnemyContainerUnit = GameValues.FightManager.FightScene.GroupEnemyTra.GetChild(j).GetComponent<FightEnemyContainerUnit>();
                for (int m = 0; m < EnemyContainerUnit.GroupActionListTra.childCount; m++)
                {
                    EnemyFightActionListUnit EnemyActionList = EnemyContainerUnit.GroupActionListTra.GetChild(m).GetComponent<EnemyFightActionListUnit>();
                    // IsDefined tests the raw integer, so an undefined attribute is reported, but
                    // the interrupt check below still runs with it.
                    if (!Enum.IsDefined(typeof(FIGHT_ATTR), (FIGHT_ATTR)EnemyActionList.SkillData.TargetAttr))
                    {
                        string msg = "SkillData裡ID[" + EnemyActionList.SkillData.ID.ToString() + "]AttrTarget屬性icon為[" + EnemyActionList.SkillData.TargetAttr.ToString() + "]的格式打錯了,他不符合1,2,3,4,5這幾種戰鬥用屬性";
                        GlobalFuncs.SystemMsgAddWords(msg, SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(msg);
                    }
                    //這裡確認是否被打擾，但敵人謙讓的技能，不打擾
                    if (isSetLoopAnimeOff && ATTR_INTERRUPT_DICT.ContainsKey(skillEffectKind) && ATTR_INTERRUPT_DICT[skillEffectKind].Contains((FIGHT_ATTR)EnemyActionList.SkillData.TargetAttr) && EnemyActionList.FightGroupActionUnit.InterruptTime < INTERUPT_NOT_EXECUTE_TIME && !EnemyActionList.FightGroupActionUnit.IsCahnge)
                    {
                        EnemyActionList.LoopInterruptObj.SetActive(true);
                    }
                    else if (!isSetLoopAnimeOff)
                    {
                        EnemyActionList.LoopInterruptObj.SetActive(false);
                    }
                }
            }
        }
    }

    private void OnDisable()
    {
        GameValues.FightManager.FightScene.SkillDescriptionObj.SetActive(false);
        // Disabling the slot switches the panel off at once, without the hide animation, and
        // clears any loops it lit.
        CheckSkillCouldInterruptAndPlayAnime(false);
    }
}

public class JustForTagFightEffectBack : MyMonoBehaviour
{
    public int SortingOrderNumber;
}
public class JustForTagFightEffectFront : MyMonoBehaviour
{
    public int SortingOrderNumber;
}
public class ToggleFightSkillUnit : MyMonoBehaviour
{
    public Image ImageIcon;
    public GameObject TextNameObj;
    public SkillData UnitSkillData;
    public GameObject GroupCoolDownObj;
    int _CoolDownInit = 0;
    /// <summary>
    /// Negative values clamp to 0, and a cooldown of 0 makes an emptied equipment skill refill at
    /// once instead of cooling down.
    /// </summary>
    public int CoolDownInit { get { return _CoolDownInit; } set { if (value < 0) { _CoolDownInit = 0; } else { _CoolDownInit = value; } } }
    public GameObject ChosenObj;
    [SerializeField]
    UIView ToggleLoopUiview = null;
    public TextMeshProUGUI TextAmmo = null;
    /// <summary>
    /// Stays -1 until set; chip skills use it to find their entry in HasChipList by InsertIndex.
    /// </summary>
    public int ChipInsertIndex = -1;
    int _AmmoInit = 1;
    /// <summary>
    /// Clamped to 0 or more; this is the refill amount used when the cooldown ends or when a
    /// zero-cooldown skill empties.
    /// </summary>
    public int AmmoInit { get { return _AmmoInit; } set { if (value < 0) { _AmmoInit = 0; } else { _AmmoInit = value; } } }
    int _Ammo;
    public int Ammo
    {
        get { return _Ammo; }
        set
        {
            // Example: with CoolDownInit 2, setting 0 disables the toggle and queues the slot for
            // cooldown. With CoolDownInit 0 and AmmoInit 3, it recurses with 3 and takes the
            // positive branch, so the slot never stays empty. With AmmoInit 0 it stays at 0.
            if (value <= 0)
            {
                _Ammo = 0;
                if (IsEquipSkill)
                {
                    if (CoolDownInit != 0)
                    {
                        SetToggleInteractable(false);
                        GameValues.SkillNewCoolDownList.Add(this);
                    }
                    else
                    { //避免WaitSec更新不到仍然為0但equipType為wait的技能
                        if (AmmoInit > 0)
                        {
                            Ammo = AmmoInit;
                        }
                    }
                }
            }
            else
            {
                _Ammo = value;
                if (IsEquipSkill)
                {
                    SetToggleInteractable(true);
                    GroupCoolDownObj.SetActive(false);
                }
            }
            // In the refill recursion, the inner call writes the text first, and this line then
            // rewrites it with the already refilled _Ammo.
            TextAmmo.text = _Ammo.ToString();
            // Chip skills mirror every change into player data, including a value clamped to 0.
            if (!IsEquipSkill)
            {
                //找到chip在playerdata裡的位置
                PlayerHasChipUnit chipdata = GameValues.PlayerData.HasChipList.Find(x => x.InsertIndex == ChipInsertIndex);
                if (chipdata == null)
                {
                    string msg = "玩家資料HasChipList裡沒有裝備晶片的Index[" + ChipInsertIndex.ToString() + "]";
                    GlobalFuncs.SystemMsgAddWords(msg, SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(msg);
                    // Returning here leaves the label updated but skips the write-back and the
                    // removal.
                    return;
                }
                chipdata.Ammo = _Ammo;
                if (chipdata.Ammo <= 0)
                {
                    //從HasChipList[InsertIndex]裡移除,刪除了InsertIndex那一格就更正了
                    if (GameValues.PlayerData.HasChipList.Contains(chipdata))
                    {
                        // The chip is removed from the player data and its item attributes are
                        // adjusted with MINUS, as a pair.
                        new UpdatePlayerChip().Remove(ref GameValues.PlayerData, chipdata.ID);
                        new ItemSetAttr().SetItemAttr(GameValues.PlayerData, ItemDataType_ENUM.CHIP, chipdata.ID, GeneralValues.ValueSet_ENUM.MINUS);
                    }
                    UnityAction removeunit = () => {
                        CachedGameObject().SetActive(false);
                    };
                    // The slot is hidden after 0.1 seconds; hiding runs this object's OnDisable,
                    // which sets Toggle.isOn to false.
                    GlobalFuncs.RunMyCoroutine(CachedGameObject(), removeunit, 0.1f);
                }
            }
        }
    }
    /// <summary>
    /// Starts at 1 and stays at 0 or more.
    /// </summary>
    int _NowCoolDown = 1;
    public int NowCoolDown
    {
        get
        {
            return _NowCoolDown;
        }
        set
        {
            if (value < 0)
            {
                _NowCoolDown = 0;
            }
            else
            {
                _NowCoolDown = value;
            }
            // Example: with CoolDownInit 3, the counter shows 3, 2, 1, and setting 0 resets it to
            // 3, refills Ammo to AmmoInit and re-enables the toggle, subject to the stun check.
            if (_NowCoolDown <= 0 && IsEquipSkill)
            {
                _NowCoolDown = CoolDownInit;
                Ammo = AmmoInit;
                GroupCoolDownObj.SetActive(false);
                SetToggleInteractable(true);
            }
            if (IsEquipSkill)
            {
                TextNowCoolDown.text = _NowCoolDown.ToString();
            }
        }
    }
    public bool IsEquipSkill = true;
    /// <summary>
    /// OnBtn adds this same object to the shared list, so fields set on it, such as
    /// OriginSkillUnit, are seen through the list entry.
    /// </summary>
    public FightPlayerGroupActionUnit ActionUnitData = new FightPlayerGroupActionUnit();
    public TextMeshProUGUI TextNowCoolDown = null;
    public TextMeshProUGUI TextActionIndex = null;
    int _ActionIndex;
    /// <summary>
    /// This is the 1-based position in the player's action chain, written by SetActionindex;
    /// negative values clamp to 0.
    /// </summary>
    public int ActionIndex
    {
        get
        {
            return _ActionIndex;
        }
        set
        {
            if (value < 0)
            {
                _ActionIndex = 0;
            }
            else
            {
                _ActionIndex = value;
            }
            TextActionIndex.text = _ActionIndex.ToString();
        }
    }
    public GameObject FrameObj;
    [SerializeField]
    ToggleFightSkillUnit OriginSkillUnit = null;
    public Toggle Toggle = null;
    [SerializeField]
    FightSkillUnitMouseOverTipEvent mouseTipEvent = null;
    void Awake()
    {
        // The equip type is the parent FightEquipmentUnit's sibling index (0 head, 1 body, 2 limbs
        // in the stun check), and it stays 0 when there is no such parent.
        FightEquipmentUnit fightEquipment = CachedGameObject().GetComponentInParent<FightEquipmentUnit>();
        if (fightEquipment != null)
        {
            thisEquipType = fightEquipment.transform.GetSiblingIndex();
        }
        FrameObj.SetActive(false);
        TextActionIndex.gameObject.SetActive(false);
        if (GroupCoolDownObj != null)
        {
            GroupCoolDownObj.SetActive(false);
        }
    }
    /// <summary>
    /// A request to disable is always applied. A request to enable hides the cooldown group first,
    /// then is vetoed for equipment skills while the shared stun or this part's stun is above 0;
    /// chip skills skip the stun check.
    /// </summary>
    public void SetToggleInteractable(bool isactive)
    {
        if (isactive)
        {
            GroupCoolDownObj.SetActive(false);
            //眩暈判斷
            bool resetactive = false;
            if (IsEquipSkill)
            {
                //共用眩暈
                if (GameValues.FightManager.FightScene.playerUnit.Dizzy > 0)
                {
                    resetactive = true;
                }
                //部位眩暈
                if (thisEquipType == 0)//頭部
                {
                    if (GameValues.FightManager.FightScene.playerUnit.DizzyHead > 0)
                    {
                        resetactive = true;
                    }
                }
                else if (thisEquipType == 1)//身體
                {
                    if (GameValues.FightManager.FightScene.playerUnit.DizzyBody > 0)
                    {
                        resetactive = true;
                    }
                }
                else if (thisEquipType == 2)//肢體
                {
                    if (GameValues.FightManager.FightScene.playerUnit.DizzyLimbs > 0)
                    {
                        resetactive = true;
                    }
                }
                if (resetactive)
                {
                    isactive = false;
                }
            }
        }

        Toggle.interactable = isactive;
    }
    FightPlayerGroupActionUnit CreateActionlData;
    int thisEquipType = 0;
    void OnDisable()
    {
        // Leaving the toggle off when the slot is disabled means it comes back unselected.
        Toggle.isOn = false;
    }

    public Animator ToggleAnimeCtrl;

    public void OnBtn(bool isOn)
    {
        // Selecting stamps OriginSkillUnit onto the action data before adding it, because
        // deselection and renumbering both rely on that reference.
        if (isOn)
        {
            //把UI單位的內容放到玩家連鎖組
            ActionUnitData.OriginSkillUnit = OriginSkillUnit;
            CreateActionlData = ActionUnitData;
            if (CreateActionlData.ActionList.Count == 0)
            {//正式版應該不可能發生
                GlobalFuncs.ErrorLog("SkillData ID[" + CreateActionlData.SkillID.ToString() + "] effectList count can't be 0");
            }
            GameValues.NowFightPlayerGroupActionList.Add(CreateActionlData);
            FrameObj.SetActive(true);
            TextActionIndex.gameObject.SetActive(true);
            // Both selection animations play on animator layer 1.
            ToggleAnimeCtrl.Play("SkillSelected", 1);
            SetActionindex();
        }
        else
        {
            TextActionIndex.gameObject.SetActive(false);
            FrameObj.SetActive(false);
            // Playing the animation is skipped while the animator's object is inactive in the
            // hierarchy.
            if (ToggleAnimeCtrl.gameObject.activeInHierarchy)
            {
                ToggleAnimeCtrl.Play("SkillNormal", 1);
            }
            // The entry is looked up by OriginSkillUnit rather than through CreateActionlData.
            FightPlayerGroupActionUnit findactionlist = GameValues.NowFightPlayerGroupActionList.Find(x => x.OriginSkillUnit == OriginSkillUnit);
            if (findactionlist != null)
            {
                if (GameValues.NowFightPlayerGroupActionList.Contains(findactionlist))
                {
                    GameValues.NowFightPlayerGroupActionList.Remove(findactionlist);
                }
                // Example: with A, B and C at 1, 2 and 3, deselecting B leaves A at 1 and C at 2;
                // B keeps its old number, but its label is hidden.
                SetActionindex();
            }
        }
    }
    public void SetActionindex()
    {
        // Positions are rewritten as list index plus 1, so the labels always follow the order in
        // which skills were selected.
        for (int i = 0; i < GameValues.NowFightPlayerGroupActionList.Count; i++)
        {
            GameValues.NowFightPlayerGroupActionList[i].OriginSkillUnit.ActionIndex = i + 1;
        }
    }
}
