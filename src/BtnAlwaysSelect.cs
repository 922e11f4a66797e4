/*
 * Lets a button show its selected look on demand and return to its normal look each time it is
 * enabled, following whichever transition mode the button uses.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class BtnAlwaysSelect : MyMonoBehaviour
{
    Button button;
    public Sprite normalSprite;
    void Awake()
    {
        // Awake caches the button and its starting sprite. OnEnable relies on both, and on an
        // active object Awake runs first.
        button = CachedGameObject().GetComponent<Button>();

        // Overwrites any inspector value, so the restored sprite is the one the image had at load.
        normalSprite = button.image.sprite;
    }

    public void AlwaysSelect()
    {
        // A transition of None matches no branch and changes nothing.
        if (button.transition == Selectable.Transition.ColorTint)
        {
            button.image.color = button.colors.selectedColor; 
        }
        else if (button.transition == Selectable.Transition.SpriteSwap)
        {
            button.image.sprite = button.spriteState.selectedSprite;
        }
        else if (button.transition == Selectable.Transition.Animation)
        {
            // Animation mode fires a trigger instead of setting a look, so the animator controller
            // must define that trigger.
            button.animator.SetTrigger(button.animationTriggers.selectedTrigger);
        }

    }

    protected void OnEnable()
    {
        if (button.transition == Selectable.Transition.ColorTint)
        {
            button.image.color = button.colors.normalColor;
        }
        else if (button.transition == Selectable.Transition.SpriteSwap)
        {
            button.image.sprite = normalSprite;
        }
        else if (button.transition == Selectable.Transition.Animation)
        {
            button.animator.SetTrigger(button.animationTriggers.normalTrigger);
        }
        
    }
}
