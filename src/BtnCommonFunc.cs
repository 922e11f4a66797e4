/*
 * Button-group helpers that disable the pressed button and enable the others, either among its
 * siblings or across a fixed array with a paged data check.
 */
using UnityEngine;
using UnityEngine.UI;


public class BtnCommonFunc
{

    public BtnCommonFunc()
    {

    }

    /// <summary>
    /// gameTra's sibling index decides which child is the pressed one. Every sibling must carry a
    /// Button, because the result of GetComponent is used on each of them.
    /// </summary>
    public void Toggle(GameObject gameObj, Transform gameTra)
    {
        int childIndex = gameTra.GetSiblingIndex();
        Transform parentTrans = gameTra.parent;
        int childCount = parentTrans.childCount;
        for (int i = 0; i < childCount; i++)
        {
            if (i == childIndex)
            {
                //是自己是默認狀態
                gameObj.GetComponent<Button>().interactable = false;
            }
            else
            {
                parentTrans.GetChild(i).gameObject.GetComponent<Button>().interactable = true;
            }
        }
    }

    //用在右側分頁1~3頁
    public void Toggle(GameObject[] btnsArr, int thisBtnIndex, int nowPage = -1, int realDataCounts = 0)
    {
        int arrLength = btnsArr.Length;
        //靠button的順序
        for (int i = 0; i < arrLength; i++)
        {
            // The pressed button is disabled even when it has no matching data.
            if (i == thisBtnIndex)
            {
                //是自己是默認狀態
                btnsArr[i].GetComponent<Button>().interactable = false;
            }
            else if (nowPage == -1)
            {
                //NonError: -1代表不是要檢查可用按鈕對應的資料有沒有存在，設為按下去
                btnsArr[i].GetComponent<Button>().interactable = true;
            }
            else
            {
                //檢查該按鈕是否存在對應的資料
                if (((nowPage - 1) * arrLength + i) < realDataCounts)
                { //ex:有物品6個，3頁 bt1(0+0)btn2(0+1)btn3(0+2) bt4(3+0)btn5(3+1)btn6(3+2)
                    btnsArr[i].GetComponent<Button>().interactable = true;
                }
                else
                {
                    btnsArr[i].GetComponent<Button>().interactable = false;
                }
            }


        }
    }

}
