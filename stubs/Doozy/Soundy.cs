// Stand-in of Doozy Soundy (Doozy.Engine.Soundy): sound databases that keep their sounds and volumes, and SoundyManager.Play handing out SoundyControllers; no sound is played.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Doozy.Engine.Soundy
{
    /// <summary>A range of values (Soundy keeps volumes in decibels).</summary>
    [Serializable]
    public class RangedFloat
    {
        public float MinValue;
        public float MaxValue;
        public RangedFloat() { }
        public RangedFloat(float minValue, float maxValue) { MinValue = minValue; MaxValue = maxValue; }
    }

    [Serializable]
    public class AudioData
    {
        public AudioClip AudioClip;
        public AudioData() { }
        public AudioData(AudioClip audioClip) { AudioClip = audioClip; }
    }

    /// <summary>A named sound: its clips and the volume range (dB) they play at.</summary>
    [Serializable]
    public class SoundGroupData
    {
        public string DatabaseName;
        public string SoundName;
        public List<AudioData> Sounds = new List<AudioData>();
        public RangedFloat Volume = new RangedFloat(0f, 0f);
        public bool Loop;

        public bool HasSound => Sounds.Exists(s => s != null && s.AudioClip != null);
    }

    /// <summary>A database of sounds; the game finds it by its asset name and plays from it by DatabaseName.</summary>
    public class SoundDatabase : ScriptableObject
    {
        public string DatabaseName;
        public List<SoundGroupData> Database = new List<SoundGroupData>();

        public List<string> SoundNames => Database.ConvertAll(d => d.SoundName);

        public SoundGroupData GetData(string soundName) => Database.Find(d => d.SoundName == soundName);
    }

    public class SoundyDatabase : ScriptableObject
    {
        public List<SoundDatabase> SoundDatabases = new List<SoundDatabase>();

        public SoundDatabase GetSoundDatabase(string databaseName) =>
            SoundDatabases.Find(d => d != null && d.DatabaseName == databaseName);
    }

    public static class SoundySettings
    {
        static SoundyDatabase database;
        /// <summary>The sound databases; they stay (with the volumes set on them) for the whole run.</summary>
        public static SoundyDatabase Database => database ?? (database = ScriptableObject.CreateInstance<SoundyDatabase>());
    }

    /// <summary>Plays one sound through its AudioSource (which makes no sound here).</summary>
    public class SoundyController : MonoBehaviour
    {
        AudioSource audioSource;
        public AudioSource AudioSource
        {
            get
            {
                if (audioSource == null && !TryGetComponent(out audioSource)) audioSource = gameObject.AddComponent<AudioSource>();
                return audioSource;
            }
        }
        public bool InUse { get; internal set; }

        public void Play()
        {
            if (!gameObject.activeSelf) gameObject.SetActive(true);
            AudioSource.Play();
        }

        /// <summary>Stops the sound; the controller goes back to the manager's pool (kept, inactive).</summary>
        public void Stop()
        {
            AudioSource.Stop();
            InUse = false;
            if (gameObject.activeSelf) gameObject.SetActive(false);
        }
    }

    public class SoundyManager : MonoBehaviour
    {
        static SoundyManager instance;

        /// <summary>The manager; made (and kept across scenes) when first asked for. Its children are the controllers.</summary>
        public static SoundyManager Instance
        {
            get
            {
                if (instance != null) return instance;
                instance = FindObjectOfType<SoundyManager>();
                if (instance != null) return instance;
                var go = new GameObject("SoundyManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<SoundyManager>();
                return instance;
            }
        }

        /// <summary>Finds the sound by database name and sound name, and plays it on a controller named
        /// "SoundyController [soundName]" under the manager; null when the database or sound is missing.</summary>
        public static SoundyController Play(string databaseName, string soundName)
        {
            SoundDatabase db = SoundySettings.Database.GetSoundDatabase(databaseName);
            SoundGroupData data = db?.GetData(soundName);
            if (data == null)
            {
                Debug.LogWarning("Soundy: no sound [" + soundName + "] in database [" + databaseName + "]");
                return null;
            }
            SoundyController controller = null;
            foreach (Transform child in Instance.transform)
            {
                var c = child.GetComponent<SoundyController>();
                if (c != null && !c.InUse && !c.gameObject.activeSelf) { controller = c; break; }
            }
            if (controller == null)
            {
                var go = new GameObject("SoundyController");
                go.transform.SetParent(Instance.transform, false);
                controller = go.AddComponent<SoundyController>();
            }
            controller.InUse = true;
            controller.name = "SoundyController [" + soundName + "]";
            AudioData sound = data.Sounds.Find(s => s != null && s.AudioClip != null);
            controller.AudioSource.clip = sound?.AudioClip;
            controller.AudioSource.loop = data.Loop;
            controller.AudioSource.volume = Mathf.Pow(10f, data.Volume.MaxValue / 20f);
            controller.Play();
            return controller;
        }
    }
}
