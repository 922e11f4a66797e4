/*
 * Zooms the sequencer's orthographic camera onto a subject and back. Start takes camera control,
 * records the camera's position and size, aims at the subject or its MarkToGetGroupObj child, and
 * switches the main canvas to world space. Update then runs three phases of equal length: zoom in,
 * hold, and zoom out. The whole effect therefore lasts three times the duration, after which the
 * canvas returns to screen-space camera mode and the command stops. OnDestroy restores the camera
 * and canvas if the command is removed mid-effect.
 */
using UnityEngine;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{

    /// <summary>
    /// Zoom the camera towards or away from the subject.
    /// </summary>
    /// <remarks>
    /// To add this component, choose <b>Dialogue System ▸ Sequencer Command...</b> from the main menu.
    /// </remarks>
    [AddComponentMenu("")] // Use this attribute to omit from menu, but keep script on same GameObject.
    public class SequencerCommandZoom2DWithReturn : SequencerCommand
    {
        private const float SmoothMoveCutoff = .05f;
        private Transform subject;
        private Vector3 targetPosition;
        private Vector3 originalPosition;
        private float targetSize;
        private float originalSize;
        private float duration;
        private float startTime;
        private float endTime;
        private ZoomDirection currentDirection;
        /// <summary>
        /// True only between a successful Start and the end of the backward phase; tells OnDestroy
        /// whether a restore is needed.
        /// </summary>
        private bool zoomActive;

        /// <summary>
        /// The phases run in this order.
        /// </summary>
        enum ZoomDirection { Forward=0, Pause=1, Backward=2 };

        public void Start()
        {
            subject = GetSubject(0);
            // The defaults are size 16 and duration 0; a zero duration falls under
            // SmoothMoveCutoff and stops the command at once.
            targetSize = GetParameterAsFloat(1, 16f);
            duration = GetParameterAsFloat(2, 0);
            if (DialogueDebug.LogInfo) Debug.Log(string.Format("{0}: Sequencer: Zoom2D({1}, {2}, {3}s)", new System.Object[] { DialogueDebug.prefix, Tools.GetGameObjectName(subject), targetSize, duration }));
            if ((subject == null) && DialogueDebug.LogWarnings) Debug.LogWarning(string.Format("{0}: Sequencer: Camera subject '{1}' wasn't found.", new System.Object[] { DialogueDebug.prefix, GetParameter(1) }));
            Sequencer.TakeCameraControl();
            if (subject != null)
            {
                MarkToGetGroupObj mtggo = subject.GetComponentInChildren<MarkToGetGroupObj>();
                if (mtggo != null)
                {
                    subject = mtggo.transform;
                }
                // The camera keeps its own z, so only x and y move toward the subject.
                targetPosition = new Vector3(subject.position.x, subject.position.y, Sequencer.SequencerCamera.transform.position.z);
                originalPosition = Sequencer.SequencerCamera.transform.position;
                originalSize = Sequencer.SequencerCamera.orthographicSize;
                currentDirection = ZoomDirection.Forward;
                // Durations of 0.05 seconds or less skip the zoom entirely, although camera
                // control was already taken above.
                if (duration > SmoothMoveCutoff)
                {
                    startTime = DialogueTime.time;
                    endTime = startTime + duration;
                    GlobalValues.GameObjs.MainCanvas.renderMode = RenderMode.WorldSpace;
                    zoomActive = true;
                }
                else
                {
                    Stop();
                }
            }
            else
            {
                Stop();
            }
        }

        public void Update()
        {
            if (currentDirection == ZoomDirection.Forward)
            {
                if (DialogueTime.time < endTime)
                {
                    // Example: with duration 2 and 0.5 s elapsed, fraction is 0.25, which puts the
                    // camera a quarter of the way there and, going from size 5 to 16, sets size
                    // 7.75.
                    float fraction = (DialogueTime.time - startTime) / duration;
                    Sequencer.SequencerCamera.transform.position = Vector3.Lerp(originalPosition, targetPosition, fraction);
                    Sequencer.SequencerCamera.orthographicSize = Mathf.Lerp(originalSize, targetSize, fraction);
                }
                else
                {
                    // The hold phase starts here with a new window of the same length.
                    currentDirection = ZoomDirection.Pause;
                    startTime = DialogueTime.time;
                    endTime = startTime + duration;
                }
            }
            else if (currentDirection == ZoomDirection.Pause)
            {
                if (DialogueTime.time - startTime > duration)
                {
                    currentDirection = ZoomDirection.Backward;
                    startTime = DialogueTime.time;
                    endTime = startTime + duration;
                }
            }
            else
            {
                if (DialogueTime.time < endTime)
                {
                    float fraction = (DialogueTime.time - startTime) / duration;
                    Sequencer.SequencerCamera.transform.position = Vector3.Lerp(targetPosition, originalPosition, fraction);
                    Sequencer.SequencerCamera.orthographicSize = Mathf.Lerp(targetSize, originalSize, fraction);
                }
                else
                {
                    // The canvas ends in ScreenSpaceCamera mode, and clearing zoomActive keeps
                    // OnDestroy from restoring a second time.
                    GlobalValues.GameObjs.MainCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
                    GlobalValues.GameObjs.MainCanvas.renderMode = RenderMode.ScreenSpaceCamera;
                    zoomActive = false;
                    Stop();
                }
            }
        }
        public void OnDestroy()
        {
            // A normal finish has already cleared zoomActive, so this runs only when the command
            // is destroyed during a phase. It snaps the camera back instead of animating it.
            if (zoomActive)
            {
                zoomActive = false;
                Sequencer.SequencerCamera.transform.position = originalPosition;
                Sequencer.SequencerCamera.orthographicSize = originalSize;
                GlobalValues.GameObjs.MainCanvas.renderMode = RenderMode.ScreenSpaceCamera;
            }
        }
    }
}
