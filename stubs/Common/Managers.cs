// Stands in for the studio's framework (Common.*): sounds, canvas, translations and playtime managers.
using System.Collections.Generic;
using UnityEngine;

namespace Common.Managers
{
    public class SoundsManager
    {
        const string soundEnabledKey = "sound_enabled";

        public bool soundEnabled
        {
            get { return PlayerPrefs.GetInt(soundEnabledKey, 1) == 1; }
            set { PlayerPrefs.SetInt(soundEnabledKey, value ? 1 : 0); }
        }

        /// <summary>
        /// Plays the clip only while sound is enabled.
        /// </summary>
        public void PlaySound(AudioClip clip)
        {
            if (soundEnabled && clip != null)
            {
                Debug.Log("sound " + clip.name);
            }
        }
    }

    public class CanvasManager
    {
        Canvas _canvas;

        /// <summary>
        /// The loaded scene's Canvas, looked up again once a scene load destroyed the last one.
        /// </summary>
        public Canvas canvas
        {
            get
            {
                if (_canvas == null)
                {
                    _canvas = Object.FindObjectOfType<Canvas>();
                }
                return _canvas;
            }
        }
    }

    public class TranslationsManager
    {
        Dictionary<string, string> texts;

        /// <summary>
        /// The text of key from the "translations" resource (key=value lines), else the fallback.
        /// </summary>
        public string GetText(string key, string fallback)
        {
            if (texts == null)
            {
                texts = new Dictionary<string, string>();
                TextAsset file = Resources.Load<TextAsset>("translations");
                if (file != null)
                {
                    foreach (string line in file.text.Split('\n'))
                    {
                        int separator = line.IndexOf('=');
                        if (separator > 0 && !line.StartsWith("#"))
                        {
                            texts[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                        }
                    }
                }
            }
            string text;
            return texts.TryGetValue(key, out text) ? text : fallback;
        }
    }

    /// <summary>
    /// Seconds played over all runs: the total saved by earlier runs plus this run's time, saved now
    /// and then.
    /// </summary>
    public class TotalPlaytimeManager : MonoBehaviour
    {
        const string playtimeKey = "total_playtime";
        const float saveInterval = 5;

        float savedBeforeThisRun = -1;
        float lastSaveTime;

        public float GetTotalPlaytime()
        {
            if (savedBeforeThisRun < 0)
            {
                savedBeforeThisRun = PlayerPrefs.GetFloat(playtimeKey, 0);
            }
            return savedBeforeThisRun + Time.time;
        }

        void Update()
        {
            if (Time.time - lastSaveTime >= saveInterval)
            {
                lastSaveTime = Time.time;
                PlayerPrefs.SetFloat(playtimeKey, GetTotalPlaytime());
            }
        }
    }
}
