/*
 * Lets several subtitle panels share the same name and text elements. The panel that last showed a
 * subtitle becomes the static current owner. Only that owner may hide those elements or clear the
 * visible text, so a panel closing never wipes text another panel is showing.
 */
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem
{

    /// <summary>
    /// Attach this component to a UI element to display the subtitle as uGUI text.
    /// </summary>
    public class SharedTextSubtitlePanel : StandardUISubtitlePanel
    {

        protected static SharedTextSubtitlePanel currentOwner { get; set; }

        public override void ShowSubtitle(Subtitle subtitle)
        {
            currentOwner = this;
            base.ShowSubtitle(subtitle);
        }

        protected override void SetUIElementsActive(bool value)
        {
            Tools.SetGameObjectActive(panel, value);
            Tools.SetGameObjectActive(portraitImage, (value && (portraitImage != null) && (portraitImage.sprite != null)));
            // Showing is always allowed, but hiding needs ownership.
            if (value || (currentOwner == this))
            {
                portraitName.SetActive(value);
                subtitleText.SetActive(value);
            }
        }

        public override void ClearText()
        {
            accumulatedText = string.Empty;
            // The accumulated text is reset on every panel, while the visible text is cleared only
            // by the owner.
            if (currentOwner == this) subtitleText.text = string.Empty;
        }

    }

}
