/*
 * Sets up a game scene at start: the component receives scene objects through public inspector
 * fields and, in Awake, copies each one into the static GlobalValues holders so other code can
 * reach them without a reference to this component. Along the way it caches often-used components,
 * sets dialogue and typewriter text speeds, and reconciles the BGM player and loading panel with
 * ones already stored in the statics. It then shows the loading cover and builds the camera-effect
 * name list and robot face-expression table used for dressing. Several lookups read globals
 * assigned just before them, so the order of steps inside Awake matters.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Rendering;
using Spine;
using System.Linq;
using Spine.Unity;
using System.Collections.Generic;

using Animator = UnityEngine.Animator;
using Slider = UnityEngine.UI.Slider;
using Toggle = UnityEngine.UI.Toggle;
using Text = UnityEngine.UI.Text;
using ScrollRect = UnityEngine.UI.ScrollRect;
using Doozy.Engine.UI;
using System;
using Doozy.Engine;
using PixelCrushers.DialogueSystem;
using DG.Tweening;
using ParadoxNotion;
using Object = UnityEngine.Object;


public partial class GameInit : MyMonoBehaviour
{
    //視框物件紀錄區
    public TmpDictClass tmpDict;
    /// <summary>
    /// Array of return-to-main-panel settings, handed to GlobalValues unchanged in Awake.
    /// </summary>
    public GlobalValues.GameObjs.ReturnMainPanelClass[] ReturnMainPanelValueArr;
    //---------------
    //遊戲主程式BGM物件
    public GameObject AudioPlayerObj;

    //攝影機效果所有物件 (View.SCPE_Volume.<More>)
    public GlobalValues.GameObjs.CameraEffectObjsDictClass CameraEffectObjsDict;

    //時間動畫所有物件 (AnimePanelObjsDict.TimeActionPanel.AnimatorObj.<More>)
    public GlobalValues.GameObjs.TimeAnimeDictClass TimeAnimeDict;

    //AVG panel所有物件
    public GlobalValues.GameObjs.AVGPanelObjsDictClass AVGPanelObjsDict;

    //圖片資源
    public GlobalValues.GameObjs.ImageResourceDictClass ImageResourceDict;
    
    //所有UI文字用物件
    public GlobalValues.GameObjs.UITextObjsDictClass UITextObjsDict;

    //所有MainPanel
    public GlobalValues.GameObjs.MainPanelObjsDictClass MainPanelObjsDict;

    //所有機器人相關
    public GlobalValues.GameObjs.RobotObjsDictClass RobotObjsDict;
    
    //所有工作panel
    public GlobalValues.GameObjs.JobPanelObjsDictClass JobPanelObjsDict;

    //所有裝備panel
    public GlobalValues.GameObjs.EquipmentPanelObjsDictClass EquipmentPanelObjsDict;

    //所有發明panel
    public GlobalValues.GameObjs.InventionPanelObjsDictClass InventionPanelObjsDict;

    //所有冒險panel
    public GlobalValues.GameObjs.AdventurePanelObjsDictClass AdventurePanelObjsDict;

    //所有商店panel
    public GlobalValues.GameObjs.ShopPanelObjsDictClass ShopPanelObjsDict;

    //所有背包panel
    public GlobalValues.GameObjs.BackpackPanelObjsDictClass BackpackPanelObjsDict;

    //所有存檔panel
    public GlobalValues.GameObjs.SavePanelObjsDictClass SavePanelObjsDict;
    //所有讀檔panel
    public GlobalValues.GameObjs.LoadPanelObjsDictClass LoadPanelObjsDict;
    //所有SetActive panel
    public GlobalValues.GameObjs.SetActivePanelObjsDictClass SetActivePanelObjsDict; 
    //所有成就SetActive panel
    public GlobalValues.GameObjs.AchievementSetActivePanelObjsDictClass AchievementSetActivePanelObjsDict;
    //所有動畫 panel
    public GlobalValues.GameObjs.AnimePanelObjsDictClass AnimePanelObjsDict;
    //所有單純文字 panel
    public GlobalValues.GameObjs.MainTextObjsDictClass MainTextObjsDict;
    //所有MsgBox panel
    public GlobalValues.GameObjs.MsgBoxObjsDictClass MsgBoxObjsDict;
    //所有設定 panel
    public GlobalValues.GameObjs.SettingPanelObjsDictClass SettingPanelObjsDict;
    //遊戲內設定 panel
    public GlobalValues.GameObjs.InGameSettingObjsDictClass InGameSettingObjsDict;
    //相簿 panel
    public GlobalValues.GameObjs.AlbumObjsDictClass AlbumObjsDict;
    //任務panel
    public GlobalValues.GameObjs.QuestPanelObjsDictClass QuestPanelObjsDict;

    //教學panel

    public GlobalValues.GameObjs.TutorialObjsDictClass TutorialObjsDict;
    

    //打扮panel
    public GlobalValues.GameObjs.DressingObjsDictClass DressingObjsDict;
    //探索panel
    public GlobalValues.GameObjs.ExploreObjsDictClass ExploreObjsDict;
    //打鬥panel
    public GlobalValues.GameObjs.FightObjsDictClass FightObjsDict;
    //一日結算panel
    public GlobalValues.GameObjs.DayResultObjsDictClass DayResultObjsDict;

    //遊戲存檔管理器
    public DataManager dataManager;

    //開發者模式人物件
    public GameObject GodModeObj;

    //系統訊息TMP人物件
    public GameObject SystemMsgTextObj;

   
    public GameObject PlayerDataTextObj;
    

    //系統訊息ScrollView物件
    public GameObject SystemMsgScrollViewObj;

    //玩家數值ScrollView物件
    public GameObject PlayerDataScrollViewObj;
    //玩家禁用管理物件
    public GameObject PlayerActionMenuBtnUnlockManagerObj;
    //確認訊息用物件
    public GameObject MsgCheckOKObj;

    public GameObject DialogueSystemObj;
    public GameObject DoozyMainGameCtrlObj;
    /// <summary>
    /// Published to GlobalValues as the first step of Awake.
    /// </summary>
    public Canvas MainCanvas;


    /// <summary>
    /// Any lookup into a GlobalValues dictionary has to come after that dictionary is assigned. For
    /// example, moving the VideoPlayer lookup above the MainPanelObjsDict assignment would make it
    /// read whatever the static held before.
    /// </summary>
    private void Awake()
    {
        GlobalValues.GameObjs.MainCanvas = MainCanvas;

        GlobalValues.GameObjs.ReturnMainPanelValueArr = ReturnMainPanelValueArr;
        GlobalValues.GameObjs.ImageResourceDict = ImageResourceDict;
        GlobalValues.GameObjs.MainPanelObjsDict = MainPanelObjsDict;


        // Caches the VideoPlayer found on the VideoPlayer panel or its children and calls Prepare
        // immediately. The UIView under the same panel is cached for showing and hiding it.
        GlobalValues.GameValues.VideoPlayer = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.VideoPlayer].GetComponentInChildren<UnityEngine.Video.VideoPlayer>();
        GlobalValues.GameValues.VideoPlayer.Prepare();
        GlobalValues.GameValues.VideoPlayerUIView = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.VideoPlayer].GetComponentInChildren<UIView>();


        GlobalValues.GameObjs.UITextObjsDict = UITextObjsDict;

        GlobalValues.GameObjs.GodModeObj = GodModeObj;
        GlobalValues.GameObjs.SystemMsgScrollViewObj = SystemMsgScrollViewObj;
        GlobalValues.GameObjs.PlayerDataScrollViewObj = PlayerDataScrollViewObj;
        GlobalValues.GameObjs.PlayerActionMenuBtnUnlockManagerObj = PlayerActionMenuBtnUnlockManagerObj;

        // The static AudioValues slot is not tied to this scene object. The first GameInit to run
        // stores its BGM object. A later one finds the slot filled and deactivates its own copy,
        // so the stored player stays in use.
        if (GlobalValues.AudioValues.AudioPlayerObj == null)
        {
            GlobalValues.AudioValues.AudioPlayerObj = AudioPlayerObj;

        }
        else
        {
            AudioPlayerObj.SetActive(false);
        }

        GlobalValues.GameObjs.DialogueSystemObj = DialogueSystemObj;
        
        // Subtitle speed is the base characters-per-second multiplied by a per-language factor,
        // looked up with the current language setting string. For example, a base of 20 with a
        // factor of 1.5 gives 30 characters per second.
        DialogueManager.displaySettings.subtitleSettings.subtitleCharsPerSecond = GlobalValues.GameValues.AVGCharactersPerSecond * 
            GlobalValues.SETTING_PARAMETER.MODIFIED_TALK_SPEED_ARR[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];

        GlobalValues.GameObjs.CameraEffectObjsDict = CameraEffectObjsDict;
        GlobalValues.GameObjs.AlbumObjsDict = AlbumObjsDict;
        GlobalValues.GameObjs.TimeAnimeDict = TimeAnimeDict;

        GlobalValues.GameObjs.AVGPanelObjsDict = AVGPanelObjsDict;

        // The talk-text typewriter gets the base rate without the language factor, so its speed
        // and the subtitle speed differ whenever that factor is not 1.
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponent<TextMeshProTypewriterEffect>().charactersPerSecond =
            GlobalValues.GameValues.AVGCharactersPerSecond;
        GlobalValues.GameObjs.RobotObjsDict = RobotObjsDict;
        GlobalValues.GameObjs.TutorialObjsDict = TutorialObjsDict;
        GlobalValues.GameObjs.JobPanelObjsDict = JobPanelObjsDict;
        GlobalValues.GameObjs.EquipmentPanelObjsDict = EquipmentPanelObjsDict;
        GlobalValues.GameObjs.InventionPanelObjsDict = InventionPanelObjsDict;
        GlobalValues.GameObjs.AdventurePanelObjsDict = AdventurePanelObjsDict;
        GlobalValues.GameObjs.ShopPanelObjsDict = ShopPanelObjsDict;
        GlobalValues.GameObjs.BackpackPanelObjsDict = BackpackPanelObjsDict;
        GlobalValues.GameObjs.QuestPanelObjsDict = QuestPanelObjsDict;
        GlobalValues.GameObjs.MsgCheckOKObj = MsgCheckOKObj;
        GlobalValues.GameObjs.SavePanelObjsDict = SavePanelObjsDict;
        GlobalValues.GameObjs.LoadPanelObjsDict = LoadPanelObjsDict;
        GlobalValues.GameObjs.SetActivePanelObjsDict = SetActivePanelObjsDict;
        GlobalValues.GameObjs.AchievementSetActivePanelObjsDict = AchievementSetActivePanelObjsDict;
        GlobalValues.GameObjs.AnimePanelObjsDict = AnimePanelObjsDict;
        // Both the UIView and the Animator for the time animation are taken from the
        // TimeActionPanel entry, so AnimePanelObjsDict must already be stored.
        GlobalValues.GameValues.TimeAnimeUiview = GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].GetComponentInChildren<UIView>();
        GlobalValues.GameValues.TimeAnimeAnime = GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].GetComponentInChildren<Animator>();
        GlobalValues.GameObjs.MainTextObjsDict = MainTextObjsDict;
        GlobalValues.GameObjs.InGameSettingObjsDict = InGameSettingObjsDict;
        GlobalValues.GameObjs.DressingObjsDict = DressingObjsDict;
        GlobalValues.GameObjs.ExploreObjsDict = ExploreObjsDict;
        GlobalValues.GameObjs.FightObjsDict = FightObjsDict;
        // Reads this component's own ExploreObjsDict field, which is the same dictionary just
        // stored globally.
        GlobalValues.GameValues.ExploreManager = ExploreObjsDict[GlobalValues.GameObjs.ExploreObjsDict_ENUM.AllObjsGroup1].GetComponent<ExploreHandle>();

        GlobalValues.GameValues.Tip = GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.Tip].GetComponentInChildren<TextMeshProUGUI>();
        GlobalValues.GameValues.TipUIView = GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.Tip].GetComponentInChildren<UIView>();
        GlobalValues.GameObjs.MsgBoxObjsDict = MsgBoxObjsDict;
        GlobalValues.GameObjs.SettingPanelObjsDict = SettingPanelObjsDict;
        GlobalValues.GameObjs.DayResultObjsDict = DayResultObjsDict;

        // Keeps a single loading panel in the statics. If one is already stored, it replaces this
        // scene's dictionary entry; otherwise this scene's panel becomes the stored one. Either
        // way, the dictionary entry and the global then refer to the same object, which the
        // activation below relies on.
        if (GlobalValues.GameObjs.AllSceneLoadingPanel != null)
        {
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Loading] = GlobalValues.GameObjs.AllSceneLoadingPanel;
        }
        else
        {
            GlobalValues.GameObjs.AllSceneLoadingPanel = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Loading];

        }

        //確保讀取畫面可存在
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.OPBlock].SetActive(true);
        // While the blocking layer and loading panel are switched on, both settings buttons are
        // hidden.
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Loading].SetActive(true);

        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(false);
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSettingAVG].SetActive(false);

        //取得所有效果
        foreach (VolumeComponent item in GlobalValues.GameObjs.CameraEffectObjsDict[GlobalValues.GameObjs.CameraEffectObjsDict_ENUM.SCPE_Volume].GetComponent<Volume>().profile.components)
        {

            // Adds each component of the SCPE_Volume profile by name, in profile order, to
            // DressingEFList. The list is appended to rather than cleared first.
            string tmpKeyName = item.name;

            GlobalValues.GameValues.DressingEFList.Add(tmpKeyName);
        }


        // Rebuilt empty on each Awake. It maps an animation clip name to a generated eye or mouth
        // label.
        GlobalValues.GameValues.DressingFaceDict = new Dictionary<string, string>();

        // Looks under the Robot object for the Animator whose controller name matches the face
        // controller name. Every Animator found must have a controller assigned, or reading its
        // name throws.
        Animator[] tmpAnimerArr = GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.Robot].GetComponentsInChildren<Animator>();
        for (int i = 0; i < tmpAnimerArr.Length; i++)
        {
            if (tmpAnimerArr[i].runtimeAnimatorController.name == GlobalValues.DRESSING_PARAMETER.RobotFaceAnimtorCtrlName)
            {
                // Eye and mouth labels are numbered independently, each starting at 1.
                int tmpEyeIndex = 1;
                int tmpMouthIndex = 1;

                // Clips are scanned in array order. A name containing the eye marker gets the eye
                // prefix plus the next eye number. Otherwise, a name containing the mouth marker
                // gets the mouth prefix plus the next mouth number; a name containing both counts
                // as an eye. With clips P (eye), Q (mouth), P again and R (eye), the result is P
                // to eye prefix 1, Q to mouth prefix 1 and R to eye prefix 2. The repeated P is
                // skipped without using up a number.
                for (int j = 0; j < tmpAnimerArr[i].runtimeAnimatorController.animationClips.Length; j++)
                {
                    //眼睛的存入
                    if (tmpAnimerArr[i].runtimeAnimatorController.animationClips[j].name.Contains(GlobalValues.DRESSING_PARAMETER.RobotFaceEyeAnimeStateStr))
                    {
                        if (!GlobalValues.GameValues.DressingFaceDict.ContainsKey(tmpAnimerArr[i].runtimeAnimatorController.animationClips[j].name))
                        {
                            GlobalValues.GameValues.DressingFaceDict.Add(tmpAnimerArr[i].runtimeAnimatorController.animationClips[j].name,
                                GlobalValues.DRESSING_PARAMETER.RobotFaceEyeStr + tmpEyeIndex);
                            tmpEyeIndex++;
                        }

                    }
                    //嘴巴的存入
                    else if (tmpAnimerArr[i].runtimeAnimatorController.animationClips[j].name.Contains(GlobalValues.DRESSING_PARAMETER.RobotFaceMouthAnimeStateStr))
                    {
                        if (!GlobalValues.GameValues.DressingFaceDict.ContainsKey(tmpAnimerArr[i].runtimeAnimatorController.animationClips[j].name))
                        {
                            GlobalValues.GameValues.DressingFaceDict.Add(tmpAnimerArr[i].runtimeAnimatorController.animationClips[j].name,
                                GlobalValues.DRESSING_PARAMETER.RobotFaceMouthStr + tmpMouthIndex);
                            tmpMouthIndex++;
                        }
                    }
                }

                // Only the first matching Animator is read. Returning here ends Awake, so any step
                // placed after the loop would run only when no face controller is found.
                return;
            }
        }


    }
}
