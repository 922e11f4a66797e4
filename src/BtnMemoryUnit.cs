/*
 * Button for one album memory or spine entry; pressing it starts that entry's conversation. OnBtn
 * maps the button to an entry index and queues Addressable loads for any asset groups the
 * conversation lists that are not yet in AnimeResLoadDic. If nothing was queued, the conversation
 * starts at once. Otherwise the loading panel is shown and Bootstrap runs on it, polling the
 * shared LoadTaskList every frame and publishing the combined progress. When all tasks are done,
 * Bootstrap fades the panel out and starts the conversation stored in thisLodingAVG. Hovering over
 * a locked button shows a localized unlock-condition tip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;
using System;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.ResourceLocations;
using System.Linq;
using DG.Tweening;

public class BtnMemoryUnit : MouseOverTipEvent
{
    private BtnCommonFunc btnCommonFunc = new BtnCommonFunc();

    /// <summary>
    /// True uses the memory panel and AlbumMemoryDataArr. False uses the spine panel and
    /// AllAlbumSpineList, and sets IsAlbumSpine when pressed.
    /// </summary>
    public bool isAVG = true;
    public bool isFromStartMenu = false;
    private int thisBtnIndex;
    private int onePageNumber = 1;
    private int pageBtnIndex;
    private AlbumMemoryPanel Panel;
    private Button thisBtn;
    private UIView panelUIView;
    private void Start()
    {
        thisBtn = this.CachedGameObject().GetComponent<Button>();

        if (isAVG)
        {
            Panel = GlobalValues.GameObjs.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.PanelMemory].GetComponent<AlbumMemoryPanel>();
        }
        else
        {
            Panel = GlobalValues.GameObjs.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.PanelSpine].GetComponent<AlbumMemoryPanel>();
        }
        panelUIView = GlobalValues.GameObjs.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.PanelAlbum].GetComponent<UIView>();

        if (Panel.is_custom && Panel.is_page)
        {
            pageBtnIndex = System.Array.IndexOf<GameObject>(Panel.custom_create_units, this.CachedGameObject());
        }
    }

    /// <summary>
    /// Runs on the loading panel's MarkToGetGroupObj rather than on this button, so it does not
    /// depend on this button's GameObject staying active.
    /// </summary>
    IEnumerator Bootstrap()
    {
        // 延遲一點點執行協程，避免剛掛上的那一幀 MonoBehaviour 尚未完全準備好
        yield return new WaitForSeconds(0.001f);

        // Addressable檢測 and 繼續動畫
        bool start = false;
        // percent is the product of every task's completion and is reset to 1 at the first task of
        // each pass. For example, two tasks at 0.5 and 0.8 give 0.4.
        float percent = 1f;

        while (!start)
        {
            if (GlobalValues.GameObjs.LoadTaskList.Count != 0)
            {
                bool[] check = new bool[GlobalValues.GameObjs.LoadTaskList.Count];
                for (int i = 0; i < GlobalValues.GameObjs.LoadTaskList.Count; i++)
                {
                    if (i == 0)
                    {
                        percent = 1f;
                    }

                    percent *= GlobalFuncs.CalculatePercentComplete(GlobalValues.GameObjs.LoadTaskList[i]);

                    if (GlobalValues.GameObjs.LoadTaskList[i].IsDone)
                    {
                        check[i] = true;
                    }
                    else
                    {
                        check[i] = false;
                    }
                }
                GlobalValues.GameValues.LoadingPercent = percent;

                // Loading finishes only when the scan reaches the last entry with every entry
                // done. Any unfinished task breaks the scan, and the loop waits one frame before
                // checking again.
                for (int i = 0; i < check.Length; i++)
                {
                    if (!check[i])
                    {
                        break;
                    }

                    if (i == check.Length - 1)
                    {
                        if (check[i])
                        {
                            start = true;
                            loadResCompleted();
                        }
                    }
                }
            }
            else
            {
                // An empty task list counts as already loaded.
                start = true;
                loadResCompleted();
            }
            yield return null;
        }
    }

    void loadResCompleted()
    {
        // The fade's callback deactivates the panel after 0.2 s. The conversation starts right
        // away and does not wait for the fade.
        GlobalValues.GameObjs.AllSceneLoadingPanel.GetComponent<CanvasGroup>().DOFade(0, 0.2f).OnComplete(FadeCompleted);
        // 開始播放
        DialogueManager.StartConversation(thisLodingAVG);
    }
    private void FadeCompleted()
    {
        GlobalValues.GameObjs.AllSceneLoadingPanel.SetActive(false);
    }

    public void OnBtn()
    {
        if (Panel.is_custom && Panel.is_page)
        {
            thisBtnIndex = pageBtnIndex + Panel.custom_create_units.Length * (Panel.GetNowPage() - 1);
        }
        else
        {
            thisBtnIndex = this.CachedTransform().GetSiblingIndex();
        }
        string avgID = GlobalValues.GameValues.AlbumMemoryDataArr[thisBtnIndex].AVGID.ToString();
        // In spine mode the conversation key is the spine name instead of the memory AVGID.
        if (!isAVG)
        {
            avgID = GlobalValues.GameValues.AllAlbumSpineList[thisBtnIndex];
            // spine模式
            GlobalValues.GameValues.IsAlbumSpine = true;
        }

        // 一次最多要先載入的資源
        bool isOver = false;
        // Replaces the shared task lists that Bootstrap polls, dropping the handles from earlier
        // presses.
        GlobalValues.GameObjs.LoadTaskList = new List<UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationHandle>();
        GlobalValues.GameObjs.LoadTasHandleList = new List<UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationHandle<IList<IResourceLocation>>>();

        for (int i = 0; i < GlobalValues.GameValues.AVGNotLoadInStartDataArr.Length; i++)
        {
            // Queues a group only if its AVGList names this conversation and its lowercased
            // Addressable name is not yet a key in AnimeResLoadDic.
            if (GlobalValues.GameValues.AVGNotLoadInStartDataArr[i].AVGList.Contains(avgID) && !GlobalValues.GameObjs.AnimeResLoadDic.ContainsKey(GlobalValues.GameValues.AVGNotLoadInStartDataArr[i].AddressableName.ToLower()))
            {
                GlobalFuncs.LoadAddressableListRes<GameObject>(GlobalValues.GameObjs.AnimeResLoadDic, GlobalValues.GameValues.AVGNotLoadInStartDataArr[i].AddressableName, false);
                // isOver records that at least one load was queued. It decides between the loading
                // path and starting the conversation directly.
                isOver = true;
            }
        }

        GlobalValues.GameValues.IsInAVG = true;

        if (isOver)
        {
            // Right-click cancel stays off while loading.
            GlobalValues.GameValues.isCouldRightClick = false;
            GlobalValues.GameObjs.AllSceneLoadingPanel.SetActive(true);
            GlobalValues.GameObjs.AllSceneLoadingPanel.GetComponentInChildren<Animator>().Play("FadeInLoadingDot");
            GlobalValues.GameObjs.AllSceneLoadingPanel.GetComponent<CanvasGroup>().DOFade(1, 0.2f);
            MarkToGetGroupObj markToGetGroupObj = GlobalValues.GameObjs.AllSceneLoadingPanel.GetComponent<MarkToGetGroupObj>();
            // 防止在很奇妙的過程中還是會同時Coroutine
            markToGetGroupObj.StopAllCoroutines();
            markToGetGroupObj.StartCoroutine(Bootstrap());
            // This is assigned after StartCoroutine but before Bootstrap can read it, because the
            // coroutine's first step is a wait.
            thisLodingAVG = GlobalValues.GameValues.ConversationTileDict[avgID];
        }
        else
        {
            // ConversationTileDict maps the memory ID or spine name to the conversation title that
            // is started.
            DialogueManager.StartConversation(GlobalValues.GameValues.ConversationTileDict[avgID]);
        }

        // 藏到找不到為止
        GlobalValues.GameObjs.StartMenuObj.SetActive(false);
    }

    public override void OnMouseEnter()
    {
        // Shows a tip only for locked buttons, and only while the album view is neither hiding nor
        // hidden and the panel is active.
        if (!thisBtn.interactable && !panelUIView.IsHiding && !panelUIView.IsHidden && Panel.gameObject.activeInHierarchy)
        {
            if (Panel.is_custom && Panel.is_page)
            {
                thisBtnIndex = pageBtnIndex + Panel.custom_create_units.Length * (Panel.GetNowPage() - 1);
            }
            else
            {
                thisBtnIndex = this.CachedTransform().GetSiblingIndex();
            }



            // The memory tip key is AlbumAVG_Condition_ plus the entry ID. In spine mode it is
            // replaced by AlbumSpine_Condition_ plus the spine name.
            content = GlobalFuncs.GetLangText("AlbumInfo", "AlbumAVG_Condition_" + GlobalValues.GameValues.AlbumMemoryDataArr[thisBtnIndex].ID.ToString());
            if (!isAVG)
            {
                content = GlobalFuncs.GetLangText("AlbumInfo", "AlbumSpine_Condition_" + GlobalValues.GameValues.AllAlbumSpineList[thisBtnIndex]);
            }

            base.OnMouseEnter();
        }
    }

    /// <summary>
    /// Holds the conversation title from OnBtn until loadResCompleted starts it after loading.
    /// </summary>
    private string thisLodingAVG = "";
}
