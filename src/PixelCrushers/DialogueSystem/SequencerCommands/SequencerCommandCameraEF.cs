/*
 * Runs one dialogue sequencer command that fades a named full-screen camera effect in or out, or
 * switches it on or off. Awake first caches every effect it can drive: filter components found on
 * the main camera, and overrides read from the profile of a post-processing Volume. Start then
 * merges the command's key=value parameters over built-in defaults, picks the effect by its name
 * parameter, and starts DOTween fades. On fade-out, completion callbacks switch each effect off
 * and sometimes reset its fields. Camera filters are toggled through `enabled` and Volume
 * overrides through `active`, and the command reports itself finished without waiting for any
 * fade.
 */
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.SequencerCommands;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using DG.Tweening;
using SCPE;
using UnityEngine;
using UnityEngine.Rendering;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>
    /// The empty menu path keeps this command out of Unity's Add Component menu. The sequencer adds
    /// it itself when a sequence uses the command, and it does all of its work in Awake and Start.
    /// </summary>
    [AddComponentMenu("")]
    public class SequencerCommandCameraEF : SequencerCommand
    {
        /// <summary>
        /// The class name with the "SequencerCommand" prefix removed, set in Start. It is used only
        /// to name the command in error messages.
        /// </summary>
        private string commandName;

        public SequencerCommandCameraEF()
        {
        }

        /// <summary>
        /// Caches every effect before Start runs, so Start can reach any of them by field. The
        /// camera filters come from whatever `Camera.main` is at this moment, and any filter
        /// missing there leaves its field null. The Volume is found through the shared game-object
        /// dictionary, so that entry must already be filled when a sequence first uses this
        /// command.
        /// </summary>
        private void Awake()
        {
            // CEF_Digital_1 drives two components together: this one and the chromatic TV filter
            // on the next line. The Scan_1 pair below works the same way.
            this.CEF_Digital_1_0 = Camera.main.GetComponent<CameraFilterPack_AAA_SuperComputer>();
            this.CEF_Digital_1_1 = Camera.main.GetComponent<CameraFilterPack_TV_Chromatical>();
            this.CEF_Digital_2_0 = Camera.main.GetComponent<CameraFilterPack_AAA_SuperHexagon>();
            this.CEF_Digital_3_0 = Camera.main.GetComponent<CameraFilterPack_FX_Screens>();
            this.CEF_Gray_1_0 = Camera.main.GetComponent<CameraFilterPack_Colors_Adjust_PreFilters>();
            this.CEF_Glitch_1_0 = Camera.main.GetComponent<CameraFilterPack_Real_VHS>();
            this.CEF_Draw_1_0 = Camera.main.GetComponent<CameraFilterPack_Drawing_Paper3>();
            this.CEF_Glitch_2_0 = Camera.main.GetComponent<CameraFilterPack_FX_Glitch1>();
            this.CEF_Glitch_3_0 = Camera.main.GetComponent<CameraFilterPack_FX_Glitch3>();
            this.CEF_WideScreen_1_0 = Camera.main.GetComponent<CameraFilterPack_TV_WideScreenHorizontal>();
            this.CEF_Spot_1_0 = Camera.main.GetComponent<CameraFilterPack_FX_Spot>();
            this.CEF_Scan_1_0 = Camera.main.GetComponent<CameraFilterPack_NightVision_4>();
            this.CEF_Scan_1_1 = Camera.main.GetComponent<CameraFilterPack_TV_ARCADE_2>();
            this.CEF_Shake_1_0 = Camera.main.GetComponent<CameraFilterPack_FX_EarthQuake>();
            this.CEF_Tile_1_0 = Camera.main.GetComponent<CameraFilterPack_TV_Tiles>();
            // Every override below reads from this one Volume's profile. Changing their values or
            // `active` flags therefore changes the shared profile, not a per-command copy.
            this.CameraVolume = GlobalValues.GameObjs.CameraEffectObjsDict[GlobalValues.GameObjs.CameraEffectObjsDict_ENUM.SCPE_Volume].GetComponent<Volume>();
            // TryGet returns a success flag that is discarded here. An override missing from the
            // profile is only noticed when Start touches it, and the catch block there reports it.
            this.CameraVolume.profile.TryGet<BlackBars>(out this.CEF_BlackBars_1_0);
            this.CameraVolume.profile.TryGet<Danger>(out this.CEF_Danger_1_0);
            this.CameraVolume.profile.TryGet<Colorize>(out this.CEF_ColorGray_1_0);
            this.CameraVolume.profile.TryGet<HueShift3D>(out this.CEF_HueShift3D_1_0);
            this.CameraVolume.profile.TryGet<DoubleVision>(out this.CEF_DoubleVision_1_0);
            this.CameraVolume.profile.TryGet<Scanlines>(out this.CEF_Scanlines_1_0);
            this.CameraVolume.profile.TryGet<RadialBlur>(out this.CEF_RadialBlur_1_0);
            this.CameraVolume.profile.TryGet<LightStreaks>(out this.CEF_LightStreaks_1_0);
            this.CameraVolume.profile.TryGet<OldFilm>(out this.CEF_OldFilm_1_0);
            this.CameraVolume.profile.TryGet<Negative>(out this.CEF_Negative_1_0);
            this.CameraVolume.profile.TryGet<LimitlessGlitch7>(out this.CEF_Glitch_4_0);
            this.CameraVolume.profile.TryGet<LimitlessGlitch13>(out this.CEF_Glitch_5_0);
        }

        /// <summary>
        /// Start parses parameters, runs exactly one effect branch and then calls Stop. Defaults go
        /// into varDict first, so every key Start later reads always exists, even when the caller
        /// passes almost nothing. Only keys that are already in varDict get overwritten, so unknown
        /// or misspelled keys are silently ignored.
        /// </summary>
        public void Start()
        {
            // Regex.Split on the ignore-case pattern turns "SequencerCommandCameraEF" into ["",
            // "CameraEF"]. The last token, "CameraEF", becomes commandName.
            string[] tokens = Regex.Split(base.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            this.commandName = tokens[tokens.Length - 1];
            string parameters = base.GetParameters();
            // An empty name matches no branch below and ends up in the unknown-effect error at the
            // end of the chain.
            this.varDict.Add("name", "");
            // Only the exact string "1" means close. Any other value, including "true" or "01",
            // runs the open path.
            this.varDict.Add("close", "0");
            // Fade time in seconds for every DOTween fade below. Glitch_1 and Negative switch
            // instantly and ignore it.
            this.varDict.Add("fadeduration", "0.2");
            this.varDict.Add("widescreen_1_size", "0.53");
            this.varDict.Add("widescreen_1_smooth", "0.001");
            this.varDict.Add("spot_1_radius", "-0.2");
            this.varDict.Add("shake_1_x", "0.008");
            this.varDict.Add("shake_1_y", "0.008");
            this.varDict.Add("digital_3_tiles", "50");
            this.varDict.Add("mode", "");
            this.varDict.Add("blackbars_1_size", "0.3");
            this.varDict.Add("radialblur_1_angle", "-180");
            this.varDict.Add("radialblur_1_iterations", "3");
            // Parameters are counted by splitting the raw string on commas, then fetched one by
            // one through GetParameter.
            int parameterCount = parameters.Split(',').Length;
            for (int i = 0; i < parameterCount; i++)
            {
                // Keys are split at '='. Only the key part is lower-cased, so "Name=CEF_Gray_1"
                // still sets "name", while values such as mode and close keep their case.
                string[] keyValue = base.GetParameter(i, null).Split('=');
                string key = keyValue[0].ToLower();
                if (this.varDict.ContainsKey(key))
                {
                    this.varDict[key] = keyValue[1];
                }
            }
            // All ten numbers are parsed up front, before the effect is chosen. A value that is
            // not a number, even for a parameter the chosen effect never uses, throws and lands in
            // the catch block, and no effect starts.
            try
            {
                // InvariantCulture always reads '.' as the decimal point, whatever the player's
                // locale. "0.5" parses as one half, and a comma could not be used anyway because
                // commas separate parameters.
                float inDuration = float.Parse(this.varDict["fadeduration"], CultureInfo.InvariantCulture);
                float widescreenSize = float.Parse(this.varDict["widescreen_1_size"], CultureInfo.InvariantCulture);
                float widescreenSmooth = float.Parse(this.varDict["widescreen_1_smooth"], CultureInfo.InvariantCulture);
                float spotRadius = float.Parse(this.varDict["spot_1_radius"], CultureInfo.InvariantCulture);
                float shakeX = float.Parse(this.varDict["shake_1_x"], CultureInfo.InvariantCulture);
                float shakeY = float.Parse(this.varDict["shake_1_y"], CultureInfo.InvariantCulture);
                float digitalTiles = float.Parse(this.varDict["digital_3_tiles"], CultureInfo.InvariantCulture);
                float blackBarsSize = float.Parse(this.varDict["blackbars_1_size"], CultureInfo.InvariantCulture);
                float radialBlurAngle = float.Parse(this.varDict["radialblur_1_angle"], CultureInfo.InvariantCulture);
                float radialBlurIterations = float.Parse(this.varDict["radialblur_1_iterations"], CultureInfo.InvariantCulture);
                // Both sides are lower-cased, so effect names match without regard to case.
                // "cef_digital_1" selects this branch.
                if (this.varDict["name"].ToLower() == "CEF_Digital_1".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        // Open path: each fade runs from 0 to full strength, while the lines after
                        // it write the start value at once and enable the component, so it does
                        // not first appear at its old value.
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Digital_1_0.Shape = x;
                        }, 0f, 1f, inDuration);
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Digital_1_1.Fade = x;
                        }, 0f, 1f, inDuration);
                        this.CEF_Digital_1_0.Shape = 0f;
                        this.CEF_Digital_1_1.Fade = 0f;
                        this.CEF_Digital_1_0.enabled = true;
                        this.CEF_Digital_1_1.enabled = true;
                    }
                    else
                    {
                        // Close path: both fades run back to 0. Each has its own completion
                        // callback, so each component is switched off by its own tween.
                        Tweener tweener = DOTween.To(delegate(float x)
                        {
                            this.CEF_Digital_1_0.Shape = x;
                        }, 1f, 0f, inDuration);
                        Tweener tweener2 = DOTween.To(delegate(float x)
                        {
                            this.CEF_Digital_1_1.Fade = x;
                        }, 1f, 0f, inDuration);
                        tweener.OnComplete(this.CEF_Digital_1_0OnComplete);
                        tweener2.OnComplete(this.CEF_Digital_1_1OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_Digital_2".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Digital_2_0._AlphaHexa = x;
                        }, 0f, 1f, inDuration);
                        // The start value is written in the same step as enabling, matching the
                        // order used by the other open branches.
                        this.CEF_Digital_2_0._AlphaHexa = 0f;
                        this.CEF_Digital_2_0.enabled = true;
                    }
                    else
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Digital_2_0._AlphaHexa = x;
                        }, 1f, 0f, inDuration).OnComplete(this.CEF_Digital_2_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_Digital_3".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        // Instead of changing a strength, this effect opens by sliding PosX from
                        // -1 to 0. Closing reverses that slide.
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Digital_3_0.PosX = x;
                        }, -1f, 0f, inDuration);
                        // The tile count from digital_3_tiles is set once when opening and is not
                        // tweened. The close callback puts it back to the default of 50.
                        this.CEF_Digital_3_0.Tiles = digitalTiles;
                        this.CEF_Digital_3_0.PosX = -1f;
                        this.CEF_Digital_3_0.enabled = true;
                    }
                    else
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Digital_3_0.PosX = x;
                        }, 0f, -1f, inDuration).OnComplete(this.CEF_Digital_3_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_Gray_1".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Gray_1_0.FadeFX = x;
                        }, 0f, 1f, inDuration);
                        this.CEF_Gray_1_0.FadeFX = 0f;
                        this.CEF_Gray_1_0.enabled = true;
                    }
                    else
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Gray_1_0.FadeFX = x;
                        }, 1f, 0f, inDuration).OnComplete(this.CEF_Gray_1_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_Glitch_1".ToLower())
                {
                    // The VHS filter has no fade. It is switched on or off at once, and
                    // fadeduration has no effect here.
                    if (this.varDict["close"] != "1")
                    {
                        this.CEF_Glitch_1_0.enabled = true;
                    }
                    else
                    {
                        this.CEF_Glitch_1_0.enabled = false;
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_Draw_1".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Draw_1_0.Fade_With_Original = x;
                        }, 0f, 1f, inDuration);
                        this.CEF_Draw_1_0.Fade_With_Original = 0f;
                        this.CEF_Draw_1_0.enabled = true;
                    }
                    else
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Draw_1_0.Fade_With_Original = x;
                        }, 1f, 0f, inDuration).OnComplete(this.CEF_Draw_1_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_Glitch_2".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        // The glitch strength only rises to 0.044, and the close fade starts from
                        // that same fixed value. Glitch_3 below does the same with 0.061.
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Glitch_2_0.Glitch = x;
                        }, 0f, 0.044f, inDuration);
                        this.CEF_Glitch_2_0.Glitch = 0f;
                        this.CEF_Glitch_2_0.enabled = true;
                    }
                    else
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Glitch_2_0.Glitch = x;
                        }, 0.044f, 0f, inDuration).OnComplete(this.CEF_Glitch_2_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_Glitch_3".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Glitch_3_0._Glitch = x;
                        }, 0f, 0.061f, inDuration);
                        this.CEF_Glitch_3_0._Glitch = 0f;
                        this.CEF_Glitch_3_0.enabled = true;
                    }
                    else
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Glitch_3_0._Glitch = x;
                        }, 0.061f, 0f, inDuration).OnComplete(this.CEF_Glitch_3_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_WideScreen_1".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        // Opening shrinks Size from 0.8 down to widescreen_1_size, 0.53 by
                        // default, while Smooth runs from 0.001 to widescreen_1_smooth.
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_WideScreen_1_0.Size = x;
                        }, 0.8f, widescreenSize, inDuration);
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_WideScreen_1_0.Smooth = x;
                        }, 0.001f, widescreenSmooth, inDuration);
                        // Only Size is set to its start value here. Smooth keeps whatever value it
                        // had until its own tween writes to it.
                        this.CEF_WideScreen_1_0.Size = 0.8f;
                        this.CEF_WideScreen_1_0.enabled = true;
                    }
                    else
                    {
                        // Close starts from the current Size, not from a fixed value, so a
                        // caller-chosen size shrinks back to 0.8 smoothly. For example, a 0.4 size
                        // fades over 0.2 seconds to 0.8. Smooth is left as it is.
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_WideScreen_1_0.Size = x;
                        }, this.CEF_WideScreen_1_0.Size, 0.8f, inDuration).OnComplete(this.CEF_WideScreen_1_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_Spot_1".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        // The spot radius moves from 0.8 to spot_1_radius, -0.2 by default. Close
                        // fades from whatever the current radius is back to 0.8.
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Spot_1_0.Radius = x;
                        }, 0.8f, spotRadius, inDuration);
                        this.CEF_Spot_1_0.Radius = 0.8f;
                        this.CEF_Spot_1_0.enabled = true;
                    }
                    else
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Spot_1_0.Radius = x;
                        }, this.CEF_Spot_1_0.Radius, 0.8f, inDuration).OnComplete(this.CEF_Spot_1_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_Scan_1".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        // Scan_1 pairs night-vision and arcade filters with different peaks, 0.135
                        // and 0.5. The close branch starts from those same fixed peaks.
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Scan_1_0.FadeFX = x;
                        }, 0f, 0.135f, inDuration);
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Scan_1_1.Fade = x;
                        }, 0f, 0.5f, inDuration);
                        this.CEF_Scan_1_0.FadeFX = 0f;
                        this.CEF_Scan_1_1.Fade = 0f;
                        this.CEF_Scan_1_0.enabled = true;
                        this.CEF_Scan_1_1.enabled = true;
                    }
                    else
                    {
                        Tweener tweener3 = DOTween.To(delegate(float x)
                        {
                            this.CEF_Scan_1_0.FadeFX = x;
                        }, 0.135f, 0f, inDuration);
                        Tweener tweener4 = DOTween.To(delegate(float x)
                        {
                            this.CEF_Scan_1_1.Fade = x;
                        }, 0.5f, 0f, inDuration);
                        tweener3.OnComplete(this.CEF_Scan_1_0OnComplete);
                        tweener4.OnComplete(this.CEF_Scan_1_1OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_Shake_1".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        // Shake amplitude comes from shake_1_x and shake_1_y and is set straight
                        // away. Only Speed is faded, from 0 to 15, so the shake builds up its
                        // speed rather than its size.
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Shake_1_0.Speed = x;
                        }, 0f, 15f, inDuration);
                        this.CEF_Shake_1_0.X = shakeX;
                        this.CEF_Shake_1_0.Y = shakeY;
                        this.CEF_Shake_1_0.Speed = 0f;
                        this.CEF_Shake_1_0.enabled = true;
                    }
                    else
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Shake_1_0.Speed = x;
                        }, 15f, 0f, inDuration).OnComplete(this.CEF_Shake_1_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_Tile_1".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Tile_1_0.Fade = x;
                        }, 0f, 1f, inDuration);
                        this.CEF_Tile_1_0.Fade = 0f;
                        this.CEF_Tile_1_0.enabled = true;
                    }
                    else
                    {
                        DOTween.To(delegate(float x)
                        {
                            // Close fades from the current Fade value rather than from 1.
                            this.CEF_Tile_1_0.Fade = x;
                        }, this.CEF_Tile_1_0.Fade, 0f, inDuration).OnComplete(this.CEF_Tile_1_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_BlackBars_1".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        // mode "2" makes the bars vertical, and any other value, including the
                        // empty default, makes them horizontal.
                        if (this.varDict["mode"] == "2")
                        {
                            this.CEF_BlackBars_1_0.mode.value = BlackBars.Direction.Vertical;
                        }
                        else
                        {
                            this.CEF_BlackBars_1_0.mode.value = BlackBars.Direction.Horizontal;
                        }
                        this.CEF_BlackBars_1_0.size.value = 0f;
                        // Override state is switched on for mode only. Size is changed purely
                        // through its value.
                        this.CEF_BlackBars_1_0.mode.overrideState = true;
                        this.CEF_BlackBars_1_0.active = true;
                        // For Volume overrides, the start values are written and `active` is set
                        // before the fade begins, the reverse of the order in the camera-filter
                        // branches. The bars grow from 0 to blackbars_1_size, 0.3 by default.
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_BlackBars_1_0.size.value = x;
                        }, 0f, blackBarsSize, inDuration);
                    }
                    else
                    {
                        // Close shrinks from the current size to 0, so any caller-chosen size
                        // closes smoothly.
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_BlackBars_1_0.size.value = x;
                        }, this.CEF_BlackBars_1_0.size.value, 0f, inDuration).OnComplete(this.CEF_BlackBars_1_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_Danger_1".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        this.CEF_Danger_1_0.intensity.value = 0f;
                        this.CEF_Danger_1_0.size.value = 0f;
                        this.CEF_Danger_1_0.active = true;
                        // Intensity and size both rise from 0 to 1 over the same duration.
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Danger_1_0.intensity.value = x;
                        }, 0f, 1f, inDuration);
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Danger_1_0.size.value = x;
                        }, 0f, 1f, inDuration);
                    }
                    else
                    {
                        // Only the intensity tween gets a completion callback. Both fades last
                        // inFadeDuration, so the size fade is also finished when the override is
                        // deactivated.
                        Tweener tweener5 = DOTween.To(delegate(float x)
                        {
                            this.CEF_Danger_1_0.intensity.value = x;
                        }, 1f, 0f, inDuration);
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Danger_1_0.size.value = x;
                        }, 1f, 0f, inDuration);
                        tweener5.OnComplete(this.CEF_Danger_1_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_ColorGray_1".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        this.CEF_ColorGray_1_0.intensity.value = 0f;
                        this.CEF_ColorGray_1_0.active = true;
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_ColorGray_1_0.intensity.value = x;
                        }, 0f, 1f, inDuration);
                    }
                    else
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_ColorGray_1_0.intensity.value = x;
                        }, 1f, 0f, inDuration).OnComplete(this.CEF_ColorGray_1_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_HueShift3D_1".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        this.CEF_HueShift3D_1_0.intensity.value = 0f;
                        this.CEF_HueShift3D_1_0.active = true;
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_HueShift3D_1_0.intensity.value = x;
                        }, 0f, 1f, inDuration);
                    }
                    else
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_HueShift3D_1_0.intensity.value = x;
                        }, 1f, 0f, inDuration).OnComplete(this.CEF_HueShift3D_1_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_DoubleVision_1".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        // mode "2" selects the edge-only double vision. Any other value, including
                        // the empty default, selects full screen.
                        if (this.varDict["mode"] == "2")
                        {
                            this.CEF_DoubleVision_1_0.mode.value = DoubleVision.Mode.Edges;
                        }
                        else
                        {
                            this.CEF_DoubleVision_1_0.mode.value = DoubleVision.Mode.FullScreen;
                        }
                        this.CEF_DoubleVision_1_0.intensity.value = 0f;
                        this.CEF_DoubleVision_1_0.active = true;
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_DoubleVision_1_0.intensity.value = x;
                        }, 0f, 1f, inDuration);
                    }
                    else
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_DoubleVision_1_0.intensity.value = x;
                        }, 1f, 0f, inDuration).OnComplete(this.CEF_DoubleVision_1_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_Scanlines_1".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        this.CEF_Scanlines_1_0.intensity.value = 0f;
                        this.CEF_Scanlines_1_0.active = true;
                        // Scanlines peak at 0.4, and the close fade starts from that same value.
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Scanlines_1_0.intensity.value = x;
                        }, 0f, 0.4f, inDuration);
                    }
                    else
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Scanlines_1_0.intensity.value = x;
                        }, 0.4f, 0f, inDuration).OnComplete(this.CEF_Scanlines_1_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_RadialBlur_1".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        this.CEF_RadialBlur_1_0.amount.value = 0f;
                        this.CEF_RadialBlur_1_0.active = true;
                        // The cast truncates, so radialblur_1_iterations "3.7" gives 3 iterations.
                        // Angle, -180 by default, is set once and is not faded. Only amount is
                        // faded.
                        this.CEF_RadialBlur_1_0.iterations.value = (int)radialBlurIterations;
                        this.CEF_RadialBlur_1_0.angle.value = radialBlurAngle;
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_RadialBlur_1_0.amount.value = x;
                        }, 0f, 1f, inDuration);
                    }
                    else
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_RadialBlur_1_0.amount.value = x;
                        }, 1f, 0f, inDuration).OnComplete(this.CEF_RadialBlur_1_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_LightStreaks_1".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        this.CEF_LightStreaks_1_0.intensity.value = 0f;
                        this.CEF_LightStreaks_1_0.active = true;
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_LightStreaks_1_0.intensity.value = x;
                        }, 0f, 1f, inDuration);
                    }
                    else
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_LightStreaks_1_0.intensity.value = x;
                        }, 1f, 0f, inDuration).OnComplete(this.CEF_LightStreaks_1_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_OldFilm_1".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        this.CEF_OldFilm_1_0.fade.value = 0f;
                        this.CEF_OldFilm_1_0.active = true;
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_OldFilm_1_0.fade.value = x;
                        }, 0f, 1f, inDuration);
                    }
                    else
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_OldFilm_1_0.fade.value = x;
                        }, 1f, 0f, inDuration).OnComplete(this.CEF_OldFilm_1_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_Negative_1".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        // Negative switches instantly in both directions, with no fade.
                        this.CEF_Negative_1_0.active = true;
                    }
                    else
                    {
                        this.CEF_Negative_1_0.active = false;
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_Glitch_4".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        // LimitlessGlitch7 exposes its fade as `Fade`, while LimitlessGlitch13 in
                        // the next branch uses `fade`.
                        this.CEF_Glitch_4_0.Fade.value = 0f;
                        this.CEF_Glitch_4_0.active = true;
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Glitch_4_0.Fade.value = x;
                        }, 0f, 1f, inDuration);
                    }
                    else
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Glitch_4_0.Fade.value = x;
                        }, 1f, 0f, inDuration).OnComplete(this.CEF_Glitch_4_0OnComplete);
                    }
                }
                else if (this.varDict["name"].ToLower() == "CEF_Glitch_5".ToLower())
                {
                    if (this.varDict["close"] != "1")
                    {
                        this.CEF_Glitch_5_0.fade.value = 0f;
                        this.CEF_Glitch_5_0.active = true;
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Glitch_5_0.fade.value = x;
                        }, 0f, 1f, inDuration);
                    }
                    else
                    {
                        DOTween.To(delegate(float x)
                        {
                            this.CEF_Glitch_5_0.fade.value = x;
                        }, 1f, 0f, inDuration).OnComplete(this.CEF_Glitch_5_0OnComplete);
                    }
                }
                else
                {
                    // An unknown name, or the empty default, reaches this branch. The message
                    // names the conversation title, the current dialogue entry's id, commandName
                    // and the name that was given. It is sent both to the in-game system messages
                    // and to the Unity console, and no effect changes.
                    string msg = "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + this.commandName + "裡name=輸入不存在的特效名字:" + this.varDict["name"];
                    GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(msg);
                }
            }
            catch (Exception e)
            {
                // Any exception in the try block lands here, for example a float.Parse failure or
                // a null effect field. The message carries the exception text plus the same
                // conversation title and entry id, so the faulty dialogue node can be found.
                string errorStr = string.Concat(new string[]
                {
                    e.ToString(),
                    "\nDialogue System的Conversation Title為[",
                    DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title,
                    "]裡的ID為[",
                    GlobalValues.GameValues.NowDialogueEntry.id.ToString(),
                    "]的節點在使用",
                    this.commandName,
                    "函式的某項參數=後有可能並非數字或正確的字串所造成的錯誤"
                });
                GlobalFuncs.SystemMsgAddWords(errorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(errorStr);
            }
            // Stop is called right away, whether or not anything failed, so the sequence continues
            // without waiting for the fade. Tweens that are already running go on by themselves
            // and call the callbacks below when they end.
            base.Stop();
        }

        /// <summary>
        /// Completion callbacks for fade-outs of Volume overrides only deactivate the override. The
        /// next open writes the override's start value again, so nothing else needs resetting.
        /// </summary>
        private void CEF_Glitch_5_0OnComplete()
        {
            this.CEF_Glitch_5_0.active = false;
        }

        private void CEF_Glitch_4_0OnComplete()
        {
            this.CEF_Glitch_4_0.active = false;
        }

        private void CEF_OldFilm_1_0OnComplete()
        {
            this.CEF_OldFilm_1_0.active = false;
        }

        private void CEF_LightStreaks_1_0OnComplete()
        {
            this.CEF_LightStreaks_1_0.active = false;
        }

        private void CEF_RadialBlur_1_0OnComplete()
        {
            this.CEF_RadialBlur_1_0.active = false;
        }

        private void CEF_Scanlines_1_0OnComplete()
        {
            this.CEF_Scanlines_1_0.active = false;
        }

        private void CEF_DoubleVision_1_0OnComplete()
        {
            this.CEF_DoubleVision_1_0.active = false;
        }

        private void CEF_HueShift3D_1_0OnComplete()
        {
            this.CEF_HueShift3D_1_0.active = false;
        }

        private void CEF_ColorGray_1_0OnComplete()
        {
            this.CEF_ColorGray_1_0.active = false;
        }

        /// <summary>
        /// Called only from the intensity fade of the Danger close. The size fade has no callback.
        /// </summary>
        private void CEF_Danger_1_0OnComplete()
        {
            this.CEF_Danger_1_0.active = false;
        }

        private void CEF_BlackBars_1_0OnComplete()
        {
            this.CEF_BlackBars_1_0.active = false;
        }

        /// <summary>
        /// The camera filter is disabled first, then Shape is put back to 1, the upper end of its
        /// fade. While disabled, the component therefore holds its full value until the next open
        /// sets it to 0 again.
        /// </summary>
        private void CEF_Digital_1_0OnComplete()
        {
            this.CEF_Digital_1_0.enabled = false;
            this.CEF_Digital_1_0.Shape = 1f;
        }

        private void CEF_Digital_1_1OnComplete()
        {
            this.CEF_Digital_1_1.enabled = false;
            this.CEF_Digital_1_1.Fade = 1f;
        }

        private void CEF_Digital_2_0OnComplete()
        {
            this.CEF_Digital_2_0.enabled = false;
            this.CEF_Digital_2_0._AlphaHexa = 1f;
        }

        /// <summary>
        /// Restores the defaults of this effect: 50 tiles, matching the default of digital_3_tiles,
        /// and the resting PosX of 0.
        /// </summary>
        private void CEF_Digital_3_0OnComplete()
        {
            this.CEF_Digital_3_0.enabled = false;
            this.CEF_Digital_3_0.Tiles = 50f;
            this.CEF_Digital_3_0.PosX = 0f;
        }

        private void CEF_Gray_1_0OnComplete()
        {
            this.CEF_Gray_1_0.enabled = false;
        }

        private void CEF_Draw_1_0OnComplete()
        {
            this.CEF_Draw_1_0.enabled = false;
        }

        private void CEF_Glitch_2_0OnComplete()
        {
            this.CEF_Glitch_2_0.enabled = false;
        }

        private void CEF_Glitch_3_0OnComplete()
        {
            this.CEF_Glitch_3_0.enabled = false;
        }

        /// <summary>
        /// Size is left at 0.8 and Smooth at its opened value. The next open sets Size again, while
        /// Smooth is only changed once its own tween starts.
        /// </summary>
        private void CEF_WideScreen_1_0OnComplete()
        {
            this.CEF_WideScreen_1_0.enabled = false;
        }

        private void CEF_Spot_1_0OnComplete()
        {
            this.CEF_Spot_1_0.enabled = false;
        }

        /// <summary>
        /// Resets FadeFX to the 0.135 peak after disabling, the same value the open fade aims for.
        /// The Scan_1_1 callback below does the same with 0.5.
        /// </summary>
        private void CEF_Scan_1_0OnComplete()
        {
            this.CEF_Scan_1_0.enabled = false;
            this.CEF_Scan_1_0.FadeFX = 0.135f;
        }

        private void CEF_Scan_1_1OnComplete()
        {
            this.CEF_Scan_1_1.enabled = false;
            this.CEF_Scan_1_1.Fade = 0.5f;
        }

        /// <summary>
        /// Speed goes back to 15 only after the filter is off. The X and Y amplitudes stay at their
        /// last values until the next open sets them.
        /// </summary>
        private void CEF_Shake_1_0OnComplete()
        {
            this.CEF_Shake_1_0.enabled = false;
            this.CEF_Shake_1_0.Speed = 15f;
        }

        private void CEF_Tile_1_0OnComplete()
        {
            this.CEF_Tile_1_0.enabled = false;
            this.CEF_Tile_1_0.Fade = 1f;
        }

        /// <summary>
        /// Parameter table keyed by lower-case name. Start fills it with defaults and then
        /// overwrites only known keys, so it holds both the parsed input and the values the
        /// branches read.
        /// </summary>
        private Dictionary<string, string> varDict = new Dictionary<string, string>();
        /// <summary>
        /// Camera filter components taken from the main camera in Awake. Each is shown or hidden
        /// through `enabled`, and its own public fields are tweened.
        /// </summary>
        private CameraFilterPack_AAA_SuperComputer CEF_Digital_1_0;
        private CameraFilterPack_TV_Chromatical CEF_Digital_1_1;
        private CameraFilterPack_AAA_SuperHexagon CEF_Digital_2_0;
        private CameraFilterPack_FX_Screens CEF_Digital_3_0;
        private CameraFilterPack_Colors_Adjust_PreFilters CEF_Gray_1_0;
        private CameraFilterPack_Drawing_Paper3 CEF_Draw_1_0;
        private CameraFilterPack_Real_VHS CEF_Glitch_1_0;
        private CameraFilterPack_FX_Glitch1 CEF_Glitch_2_0;
        private CameraFilterPack_FX_Glitch3 CEF_Glitch_3_0;
        private CameraFilterPack_TV_WideScreenHorizontal CEF_WideScreen_1_0;
        private CameraFilterPack_FX_Spot CEF_Spot_1_0;
        private CameraFilterPack_NightVision_4 CEF_Scan_1_0;
        private CameraFilterPack_TV_ARCADE_2 CEF_Scan_1_1;
        private CameraFilterPack_FX_EarthQuake CEF_Shake_1_0;
        private CameraFilterPack_TV_Tiles CEF_Tile_1_0;
        /// <summary>
        /// The post-processing Volume whose profile provides all the override fields below.
        /// </summary>
        private Volume CameraVolume;
        /// <summary>
        /// Overrides from the shared profile. Each is shown or hidden through `active`, and its
        /// parameters are changed through `.value`.
        /// </summary>
        private BlackBars CEF_BlackBars_1_0;
        private Danger CEF_Danger_1_0;
        private Colorize CEF_ColorGray_1_0;
        private HueShift3D CEF_HueShift3D_1_0;
        private DoubleVision CEF_DoubleVision_1_0;
        private Scanlines CEF_Scanlines_1_0;
        private RadialBlur CEF_RadialBlur_1_0;
        private LightStreaks CEF_LightStreaks_1_0;
        private OldFilm CEF_OldFilm_1_0;
        private Negative CEF_Negative_1_0;
        /// <summary>
        /// The Glitch_4 and Glitch_5 names both refer to LimitlessGlitch overrides, not to camera
        /// filters like Glitch_1 to Glitch_3.
        /// </summary>
        private LimitlessGlitch7 CEF_Glitch_4_0;
        private LimitlessGlitch13 CEF_Glitch_5_0;
    }
}
