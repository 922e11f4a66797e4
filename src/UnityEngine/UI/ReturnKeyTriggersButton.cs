/*
 * Turns a submit on the required InputField into a click on the assigned button, briefly showing
 * its hover state for highlightDuration seconds.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(InputField))]
    [AddComponentMenu("UI/Extensions/Return Key Trigger")]
    public class ReturnKeyTriggersButton : MonoBehaviour, ISubmitHandler
    {
        /// <summary>
        /// Private and set true, so the highlight always runs.
        /// </summary>
        private bool highlight = true;
        public float highlightDuration = 0.2f;
        private EventSystem _system;
        public Button button;

        void Start()
        {
            _system = EventSystem.current;
        }

        private void RemoveHighlight()
        {
            button.OnPointerExit(new PointerEventData(_system));
        }

        public void OnSubmit(BaseEventData eventData)
        {
            if (highlight)
                button.OnPointerEnter(new PointerEventData(_system));

            button.OnPointerClick(new PointerEventData(_system));

            if (highlight)
                Invoke("RemoveHighlight", highlightDuration);
        }
    }
}
