/*
 * Holds one combatant's fight stats and drives its on-screen numbers, sliders and stun overlays.
 * Most stat setters clamp their input, usually at zero, and copy the result into a matching
 * ...ForShow field. HP, HPMax and Overload also push their values to text objects and sliders
 * through GlobalFuncs. The five stun counters all go through DizzyFunction, which stores the
 * counter and its flag and, for an exact FightPlayerContainerUnit, recomputes which of four player
 * skill groups can be used. Only that player type animates the full-stun and per-part overlays,
 * and a full stun hides the part overlays until it ends.
 */
using ParadoxNotion;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class FightContainerUnitParent : MyMonoBehaviour
{
    public Transform BackTra;
    public Transform MainTra;
    public Transform FrontTra;
    public Transform EffectTra;

    public GameObject HPTextObj;
    public GameObject HPMaxTextObj;
    public MoveSliderControl HPSlider;
    public GameObject TextNumberHurtObj;
    public GameObject TextNumberCriticalHurtObj;
    public GameObject TextMissObj;
    public GameObject TextNumberHealObj;
    public GameObject GroupInformation;

    public GameObject OverloadTextObj;
    public MoveSliderControl OverloadSlider;

    public Transform TurnEffectListTra;
    /// <summary>
    /// Nothing in this class builds this list; FightEnemyContainerUnit creates it in Awake under
    /// TurnEffectListTra.
    /// </summary>
    public FightContainerTurnEffectList<FightContainerTurnEffectUnitParent> TurnEffectList;

    /// <summary>
    /// These are overlay object and material pairs for the full stun and the four part stuns. The
    /// stun setters touch them only on a FightPlayerContainerUnit, fading them through the material
    /// alpha with DOTween.
    /// </summary>
    public GameObject DizzyAllObj;
    public Material DizzyAllMat;
    public GameObject DizzyHeadObj;
    public Material DizzyHeadMat;
    public GameObject DizzyBodyObj;
    public Material DizzyBodyMat;
    public GameObject DizzyLimbsObj;
    public Material DizzyLimbsMat;
    public GameObject DizzyChipObj;
    public Material DizzyChipMat;

    private int _ID;
    public int ID
    {
        get { return _ID; }
        set
        {
            // Any value of zero or below is stored as 0.
            if (value <= 0)
            {
                _ID = 0;
            }
            else
            {
                _ID = value;
            }
        }
    }

    private int _HPMax = new int();
    /// <summary>
    /// Set this before HP. The HP setter clamps to HPMax, so while HPMax is still 0 every HP
    /// assignment stores 0.
    /// </summary>
    public int HPMax
    {
        get { return _HPMax; }
        set
        {
            if(value <= 0)
            {
                _HPMax = 0;
            }
            else
            {
                _HPMax = value;
            }

            // Lowering the maximum pulls HP down through its own setter, which also refreshes the
            // HP text and slider. For example, with HP at 80, setting HPMax to 50 leaves HP at 50.
            if(HP > HPMax)
            {
                HP = HPMax;
            }

            GlobalFuncs.NumberChange(HPMaxTextObj, _HPMax, false, 0.01f);
            if(HPSlider != null)
            {
                // The slider range is changed before the value is reapplied so the fill matches
                // the new maximum.
                HPSlider.MaxValue = _HPMax;
                HPSlider.SetValue(HP);
            }
        }

    }
    
    private int _HP = new int();
    public int HP
    {
        get { return _HP; }
        set
        {
            // HP is clamped to 0..HPMax, with the maximum checked first, so while HPMax is 0 any
            // input gives 0.
            if (value >= HPMax)
            {
                _HP = HPMax;
            }
            else if (value <= 0)
            {
                _HP = 0;
            }
            else
            {
                _HP = value;
            }
            // The HP text is refreshed on every set, but the slider only when one is assigned.
            GlobalFuncs.NumberChange(HPTextObj, _HP, false, 0.01f);
            if (HPSlider != null)
            {
                HPSlider.SetValue(_HP);
            }
        }
    }

    private int _Power = new int();
    public int Power
    {
        get { return _Power; }
        set
        {
            // Negative input is stored as 0; Digit and Tech below follow the same rule.
            if (value <= 0)
            {
                _Power = 0;
            }
            else
            {
                _Power = value;
            }
        }
    }

    private int _Digit = new int();
    public int Digit
    {
        get { return _Digit; }
        set
        {
            if (value <= 0)
            {
                _Digit = 0;
            }
            else
            {
                _Digit = value;
            }
        }
    }

    private int _Tech = new int();
    public int Tech
    {
        get { return _Tech; }
        set
        {
            if (value <= 0)
            {
                _Tech = 0;
            }
            else
            {
                _Tech = value;
            }
        }
    }

    private int _Atk = new int();
    public int Atk
    {
        get { return _Atk; }
        set
        {
            if (value <= 0)
            {
                _Atk = 0;
            }
            else
            {
                _Atk = value;
            }
            // Every set copies the value into AtkFroShow. Because it is a plain public field, it
            // can later hold a different number without changing Atk; Def and DefForShow work the
            // same way.
            AtkFroShow = _Atk;
        }
    }
    public int AtkFroShow;

    private int _Def = new int();
    public int Def
    {
        get { return _Def; }
        set
        {
            if (value <= 0)
            {
                _Def = 0;
            }
            else
            {
                _Def = value;
            }
            DefForShow = _Def;

        }
    }
    public int DefForShow;

    private int _CriticalRate = new int();
    public int CriticalRate
    {
        get { return _CriticalRate; }
        set
        {
            // The rate stats are stored without clamping, so negative values are kept as given,
            // and each one is mirrored into its ForShow field.
            _CriticalRate = value;
            CriticalRateForShow = _CriticalRate;
        }
    }
    public int CriticalRateForShow;

    private int _HitRate = new int();
    public int HitRate
    {
        get { return _HitRate; }
        set
        {
            _HitRate = value;
            HitRateForShow = _HitRate;
        }
    }
    public int HitRateForShow;

    private int _DodgeRate = new int();
    public int DodgeRate
    {
        get { return _DodgeRate; }
        set
        {
            _DodgeRate = value;
            DodgeRateForShow = _DodgeRate;
        }
    }
    public int DodgeRateForShow;

    private int _Overload = new int();
    public int Overload
    {
        get { return _Overload; }
        set
        {
            // Overload is clamped to 0..100; 100 is the value the delayed step below maps to
            // Overdrive_Full.
            if (value <= 0)
            {
                _Overload = 0;
            }
            else if (value >= 100)
            {
                _Overload = 100;
            }
            else
            {
                _Overload = value;
            }

            // When OverloadTextObj is unassigned, the value is still stored but all text, slider
            // and animation work is skipped.
            if (OverloadTextObj != null)
            {
                GlobalFuncs.NumberChange(OverloadTextObj, _Overload, false, 0.01f);
                if (OverloadSlider != null)
                {
                    // The slider range is fixed at 100 to match the clamp.
                    OverloadSlider.MaxValue = 100;
                    OverloadSlider.SetValue(_Overload);
                }
                // The delta animation group plays at once, but only while the fight scene is
                // active in the hierarchy and the player unit defines that key.
                if (GlobalValues.GameValues.FightManager.FightScene.gameObject.activeInHierarchy == true && GlobalValues.GameValues.FightManager.FightScene.playerUnit.AnimeGroupDict.ContainsKey("Overdrive_delta"))
                {
                    GlobalFuncs.DealAnimeGroupDict(GlobalValues.GameValues.FightManager.FightScene.playerUnit.AnimeGroupDict["Overdrive_delta"]);
                }                
                // This step runs after HP_CHECK_ANIME_DELAY through RunMyCoroutine on this
                // object's GameObject. It reads _Overload when it runs, not when the value was
                // set, so after several quick sets every pending call shows the latest state; for
                // example, it picks Full if the last set reached 100.
                UnityAction runMethod = () =>
                    {
                        var NowOverDriveState = "Overdrive_Normal";
                        if(_Overload == 100)
                        {
                            NowOverDriveState = "Overdrive_Full";
                        }
                        if (GlobalValues.GameValues.FightManager.FightScene.playerUnit.AnimeGroupDict.ContainsKey(NowOverDriveState))
                        {
                            GlobalFuncs.DealAnimeGroupDict(GlobalValues.GameValues.FightManager.FightScene.playerUnit.AnimeGroupDict[NowOverDriveState]);
                        }
                    };
                GlobalFuncs.RunMyCoroutine(CachedGameObject(), runMethod, GlobalValues.FIGHT_PARAMETER.HP_CHECK_ANIME_DELAY);
            }
        }
    }

    private int _AtkDamageIncrease = new int();
    public int AtkDamageIncrease
    {
        get { return _AtkDamageIncrease; }
        set
        {
            // The four damage modifiers are stored without clamping and mirrored into their
            // ForShow fields.
            _AtkDamageIncrease = value;
            AtkDamageIncreaseForShow = _AtkDamageIncrease;
        }
    }
    public int AtkDamageIncreaseForShow;

    private int _AtkDamageReduce = new int();
    public int AtkDamageReduce
    {
        get { return _AtkDamageReduce; }
        set
        {
            _AtkDamageReduce = 0;
            _AtkDamageReduce = value;
            AtkDamageReduceforShow = _AtkDamageReduce;
        }
    }
    public int AtkDamageReduceforShow;

    private int _DefDamageIncrease = new int();
    public int DefDamageIncrease
    {
        get { return _DefDamageIncrease; }
        set
        {

            _DefDamageIncrease = value;
            DefDamageIncreaseForShow = _DefDamageIncrease;
        }
    }
    public int DefDamageIncreaseForShow;

    private int _DefDamageReduce = new int();
    public int DefDamageReduce
    {
        get { return _DefDamageReduce; }
        set
        {
            _DefDamageReduce = value;
            DefDamageReduceForShow = _DefDamageReduce;
        }
    }
    public int DefDamageReduceForShow;

    
    #region 核心：状态  

    public bool IsDizzy;
    /// <summary>
    /// This is the shared indicator for every stun counter. DizzyFunction shows it when any counter
    /// is set positive and hides it when any counter is cleared, in both cases only while HP &gt;
    /// 0.
    /// </summary>
    public GameObject DizzyEffectObj;
    private int _Dizzy = new int();
    public int Dizzy
    {
        get { return _Dizzy; }
        set
        {
            // _Dizzy is passed by ref, so DizzyFunction's own check of _Dizzy already sees the new
            // value.
            DizzyFunction(value, ref _Dizzy,ref IsDizzy);
            DizzyForShow = _Dizzy;
            // This is an exact type test: only FightPlayerContainerUnit itself, not a subclass of
            // it, gets the overlays.
            if (GetType() == typeof(FightPlayerContainerUnit))
            {
                if (Dizzy > 0)
                {
                    // A full stun shows the all-parts overlay and instantly hides every part
                    // overlay whose counter is positive, so the two kinds never show together.
                    DizzyAllObj.SetActive(true);
                    DizzyAllMat.DOFade(1, GlobalValues.FIGHT_PARAMETER.DIZZY_ANIME_FADE_TIME);
                    if (DizzyHead > 0)
                    {
                        DizzyHeadObj.SetActive(false);
                    }
                    if (DizzyBody > 0)
                    {
                        DizzyBodyObj.SetActive(false);
                    }
                    if (DizzyLimbs > 0)
                    {
                        DizzyLimbsObj.SetActive(false);
                    }
                    if (DizzyChip > 0)
                    {
                        DizzyChipObj.SetActive(false);
                    }
                }
                else
                {
                    // When the full stun clears, its overlay fades out and FadeAllFinish
                    // deactivates it once the tween completes. Part overlays whose counters are
                    // still positive return at once at full alpha, because the fade duration is 0.
                    DizzyAllMat.DOFade(0, GlobalValues.FIGHT_PARAMETER.DIZZY_ANIME_FADE_TIME).
                        OnComplete(FadeAllFinish);
                    if (DizzyHead > 0)
                    {
                        DizzyHeadObj.SetActive(true);
                        DizzyHeadMat.DOFade(1, 0);
                    }
                    if (DizzyBody > 0)
                    {
                        DizzyBodyObj.SetActive(true);
                        DizzyBodyMat.DOFade(1, 0);
                    }
                    if (DizzyLimbs > 0)
                    {
                        DizzyLimbsObj.SetActive(true);
                        DizzyLimbsMat.DOFade(1, 0);
                    }
                    if (DizzyChip > 0)
                    {
                        DizzyChipObj.SetActive(true);
                        DizzyChipMat.DOFade(1, 0);
                    }
                }
            }
        }            
    }
    public int DizzyForShow;

    /// <summary>
    /// These tween completion callbacks deactivate each overlay object once its fade-out ends.
    /// </summary>
    private void FadeAllFinish()
    {
        DizzyAllObj.SetActive(false);
    }
    private void FadeHeadFinish()
    {
        DizzyHeadObj.SetActive(false);
    }
    private void FadeBodyFinish()
    {
        DizzyBodyObj.SetActive(false);
    }
    private void FadeLimbsFinish()
    {
        DizzyLimbsObj.SetActive(false);
    }
    private void FadeChipFinish()
    {
        DizzyChipObj.SetActive(false);
    }

    /// <summary>
    /// 无法使用头部、侧装人体
    /// </summary>
    public bool IsDizzyHead;
    private int _DizzyHead = new int();
    public int DizzyHead
    {
        get { return _DizzyHead; }
        set
        {
            DizzyFunction(value, ref _DizzyHead, ref IsDizzyHead);
            DizzyHeadForShow = _DizzyHead;
            if (GetType() == typeof(FightPlayerContainerUnit))
            {
                if (DizzyHead > 0)
                {
                    // A part overlay appears only when no full stun is active. Otherwise it stays
                    // hidden, and the Dizzy setter restores it when the full stun ends.
                    if(Dizzy <= 0)
                    {
                        DizzyHeadObj.SetActive(true);
                        DizzyHeadMat.DOFade(1, GlobalValues.FIGHT_PARAMETER.DIZZY_ANIME_FADE_TIME);
                    }
                }
                else
                {
                    // A counter of zero or below always starts the fade-out, and FadeHeadFinish
                    // then deactivates the object.
                    DizzyHeadMat.DOFade(0, GlobalValues.FIGHT_PARAMETER.DIZZY_ANIME_FADE_TIME).
                        OnComplete(FadeHeadFinish);
                }
            }
        }        
    }
    public int DizzyHeadForShow;

    /// <summary>
    /// 无法使用躯干、胸装外骨骼、生化核心
    /// </summary>
    public bool IsDizzyBody;
    private int _DizzyBody = new int();
    public int DizzyBody
    {
        get { return _DizzyBody; }
        set
        {
            DizzyFunction(value, ref _DizzyBody, ref IsDizzyBody);
            DizzyBodyForShow = _DizzyBody;
            if (GetType() == typeof(FightPlayerContainerUnit))
            {
                // Body, limbs and chip follow the same show-and-fade rules as the head.
                if (DizzyBody > 0)
                {
                    if (Dizzy <= 0)
                    {                    
                        DizzyBodyObj.SetActive(true);
                        DizzyBodyMat.DOFade(1, GlobalValues.FIGHT_PARAMETER.DIZZY_ANIME_FADE_TIME);
                    }
                }
                else
                {
                    DizzyBodyMat.DOFade(0, GlobalValues.FIGHT_PARAMETER.DIZZY_ANIME_FADE_TIME).
                        OnComplete(FadeBodyFinish);
                }
            }
        }
    }
    public int DizzyBodyForShow;

    /// <summary>
    /// 无法使用腕装外骨骼、腿装外骨骼
    /// </summary>
    public bool IsDizzyLimbs;
    private int _DizzyLimbs = new int();
    public int DizzyLimbs
    {
        get { return _DizzyLimbs; }
        set
        {
            DizzyFunction(value, ref _DizzyLimbs, ref IsDizzyLimbs);
            DizzyLimbsForShow = _DizzyLimbs;
            if (GetType() == typeof(FightPlayerContainerUnit))
            {
                if (DizzyLimbs > 0)
                {
                    if (Dizzy <= 0)
                    {                    
                        DizzyLimbsObj.SetActive(true);
                        DizzyLimbsMat.DOFade(1, GlobalValues.FIGHT_PARAMETER.DIZZY_ANIME_FADE_TIME);
                    }
                }
                else
                {
                    DizzyLimbsMat.DOFade(0, GlobalValues.FIGHT_PARAMETER.DIZZY_ANIME_FADE_TIME).
                        OnComplete(FadeLimbsFinish);
                }
            }
        }
    }
    public int DizzyLimbsForShow;

    /// <summary>
    /// 无法使用内装芯片
    /// </summary>
    public bool IsDizzyChip;
    private int _DizzyChip = new int();
    public int DizzyChip
    {
        get { return _DizzyChip; }
        set
        {
            DizzyFunction(value, ref _DizzyChip, ref IsDizzyChip);
            DizzyChipForShow = _DizzyChip;
            if(GetType() == typeof(FightPlayerContainerUnit))
            {
                if (DizzyChip > 0)
                {
                    if (Dizzy <= 0)
                    {                    
                        DizzyChipObj.SetActive(true);
                        DizzyChipMat.DOFade(1, GlobalValues.FIGHT_PARAMETER.DIZZY_ANIME_FADE_TIME);
                    }
                }
                else
                {
                    DizzyChipMat.DOFade(0, GlobalValues.FIGHT_PARAMETER.DIZZY_ANIME_FADE_TIME).
                        OnComplete(FadeChipFinish);
                }
            }
        }
    }
    public int DizzyChipForShow;

    /// <summary>
    /// Stores the value into the given counter and flag, where zero or below means cleared, then
    /// rebuilds player skill availability. For example, clearing Dizzy while DizzyHead is 2 gives
    /// isActive {false, true, true, true}, which locks only the head group.
    /// </summary>
    public void DizzyFunction(int value,ref int oValue,ref bool IsBool)
    {
        if(value <= 0)
        {
            oValue = 0;
            IsBool = false;
            if (DizzyEffectObj != null && HP > 0)
            {
                DizzyEffectObj.SetActive(false);
            }
            if(GetType() == typeof(FightPlayerContainerUnit))
            {
                // Entries go in the order head, body, limbs, chip, and each is true when that
                // group is not stunned.
                bool[] isActive = {
                     !IsDizzyHead,
                     !IsDizzyBody,
                     !IsDizzyLimbs,
                     !IsDizzyChip
                };
                // If a full stun is still in effect, all four groups stay locked when any other
                // stun is cleared.
                if(_Dizzy > 0)
                {
                    isActive[0] = false;
                    isActive[1] = false;
                    isActive[2] = false;
                    isActive[3] = false;
                }
                GlobalValues.GameValues.FightManager.SetAllPlayerSkillActive(isActive);
            }
        }
        else
        {
            oValue = value;
            IsBool = true;
            // When a stun is set, both the effect object and the player skill update happen only
            // if DizzyEffectObj is assigned and HP > 0.
            if (DizzyEffectObj != null && HP > 0)
            {
                DizzyEffectObj.SetActive(true);
                if (GetType() == typeof(FightPlayerContainerUnit))
                {
                    bool[] isActive = {
                         !IsDizzyHead,
                         !IsDizzyBody,
                         !IsDizzyLimbs,
                         !IsDizzyChip
                    };
                    if (_Dizzy > 0)
                    {
                        isActive[0] = false;
                        isActive[1] = false;
                        isActive[2] = false;
                        isActive[3] = false;
                    }
                    GlobalValues.GameValues.FightManager.SetAllPlayerSkillActive(isActive);
                }
            }
        }
    }

    #endregion
}
