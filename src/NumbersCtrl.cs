/*
 * Shows an integer with one Image per child of groupObj. Child 0 holds the last (ones) digit,
 * child 1 the tens digit, and so on. Because of ExecuteInEditMode, Awake also draws inputNumber in
 * the editor when isInit is set. The two setNumber overloads differ in how they apply color and
 * hide unused slots.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NumbersCtrl : MonoBehaviour {

	public bool isInit = true;
	public int inputNumber;
    /// <summary>
    /// 0 leaves unused slots unchanged, 1 makes them transparent, and 2 shows the zero sprite.
    /// </summary>
    public int noNumberDisplayType = 1; //0 顯示0, 1 都不顯示 , 2 顯示0 但數字是透明的
    public Color color;
    public Sprite[] numbers = new Sprite[10];

	public GameObject groupObj;

	void Awake () {
		if (isInit) {
			setNumber (inputNumber, color);
		}
	}

    /// <summary>設定顯示數量(int)</summary>
    /// <param name="number">要顯示的數字</param>
    public void setNumber(int number)
    {
        string new_num = number.ToString();
        int new_num_length = new_num.Length;
        int group_length = groupObj.transform.childCount;

        for (int i = 0; i < group_length; i++)
        {
            if (i < new_num_length)
            {
                // Example: 305 with three children shows 5, 0 and 3 on children 0, 1 and 2. Digits
                // beyond the child count are dropped, so 1234 shows 234. The number must be
                // non-negative, because a '-' would make int.Parse throw.
                int num = int.Parse(new_num[new_num.Length - 1 - i].ToString());
                groupObj.transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Image>().sprite = numbers[num];
                // Uses the color field with alpha forced to 1, whatever that field's alpha is.
                groupObj.transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color(color.r, color.g, color.b, 1);
            }
            else if (noNumberDisplayType == 1)
            {   //算到最後
                // Keeps the field's RGB but sets alpha to 0. In mode 2 this overload changes only
                // the sprite, not the color.
                groupObj.transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color(color.r, color.g, color.b, 0);//其他不出來是0
            }
            else if (noNumberDisplayType == 2)
            {   //算到最後
                groupObj.transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Image>().sprite = numbers[0];//其他不出來是0
            }
        }
    }
    /// <summary>設定顯示數量(int)</summary>
    /// <param name="number">要顯示的數字</param>
    public void setNumber(int number, Color color)
    {
        string new_num = number.ToString();
        int new_num_length = new_num.Length;
        int group_length = groupObj.transform.childCount;

        for (int i = 0; i < group_length; i++)
        {
            if (i < new_num_length)
            {
                int num = int.Parse(new_num[new_num.Length - 1 - i].ToString());
                groupObj.transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Image>().sprite = numbers[num];
                // Uses the color parameter as given, alpha included. The parameter hides the
                // field, which this overload does not update.
                groupObj.transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Image>().color = color;
            }
            else if (noNumberDisplayType == 1)
            {   //算到最後
                // Unused slots become fully transparent black.
                groupObj.transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color(0,0,0,0);//其他不出來是0
            }
            else if (noNumberDisplayType == 2)
            {   //算到最後
                groupObj.transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Image>().sprite = numbers[0];//其他不出來是0
                groupObj.transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Image>().color = color;
            }
        }
    }
}
