/*
 * Keeps the player's settings and level progress in one shared object, saved as XML in a single
 * PlayerPrefs entry. The first read of Instance, or a call to Preload, runs Load. Load parses the
 * stored string and falls back to a new default object on any problem. Changes stay in memory
 * until Save serializes the object and writes and flushes the entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class GameState
{
    #region Constants
    /// <summary>
    /// Single PlayerPrefs entry that holds the whole state as one XML string.
    /// </summary>
    private const string PLAYER_PREFS_KEY = "GameState";
    #endregion

    #region Static Fields
    /// <summary>
    /// Stays null until Instance or Preload runs Load, after which both hand out this same object.
    /// </summary>
    private static GameState _instance;
    #endregion

    #region Constructors
    /// <summary>
    /// XmlSerializer runs this parameterless constructor before filling in saved values, so any
    /// property missing from an older save keeps the default set here.
    /// </summary>
    public GameState()
    {
        Volume = 0.5f;
        LevelsCompleted = new List<string>();
        AlternateControlScheme = false;

        FullScreen = GetDefaultFullScreen();
        var defaultResolution = GetDefaultResolution();
        ScreenWidth = defaultResolution.width;
        ScreenHeight = defaultResolution.height;
        Polyphony = 32;
        ControllerLeftStickSensitivity = 1f;
        ControllerRightStickSensitivity = 1f;
        ControllerVibration = 0.5f;
    }
    #endregion

    #region Static Properties
    public static GameState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Load();
            }
            return _instance;
        }
    }
    #endregion 

    #region Static Methods
    /// <summary>
    /// Same lazy load as Instance, for callers that want the read and parse done before the first
    /// access.
    /// </summary>
    public static void Preload()
    {
        if (_instance == null)
        {
            _instance = Load();
        }
    }
    #endregion

    #region Properties
    public List<string> LevelsCompleted { get; set; }
    public string LastPlayedLevel { get; set; }
    public string LastPlayedBonusLevel { get; set; }
    public bool TutorialDisplayed { get; set; }
    public bool AlternateControlScheme { get; set; }
    public float Volume { get; set; }
    public int Polyphony { get; set; }
    /// <summary>
    /// Not written to the XML, so it is false after every load and lasts only for the current run.
    /// </summary>
    [XmlIgnore]
    public bool UnlockAllLevels { get; set; }
    public bool FullScreen { get; set; }
    public int ScreenWidth { get; set; }
    public int ScreenHeight { get; set; }
    public float ControllerLeftStickSensitivity { get; set; }
    public float ControllerRightStickSensitivity { get; set; }
    public float ControllerVibration { get; set; }
    #endregion

    #region Methods
    public bool GetDefaultFullScreen()
    {
        return false;
    }

    /// <summary>
    /// Prefers 640x480 when the display lists it. Otherwise the later OrderBy becomes the primary
    /// key and, being stable, keeps height as the tie-break, so from 1024x768, 800x600 and 800x480
    /// it picks 800x480.
    /// </summary>
    public Resolution GetDefaultResolution()
    {
        var resolutions = Screen.resolutions;
        if (resolutions != null)
        {
            if (resolutions.Any(r => r.width == 640 && r.height == 480))
            {
                return new Resolution
                           {
                               width = 640,
                               height = 480
                           };
            }
            else
            {
                return resolutions
                    .OrderBy(r => r.height)
                    .OrderBy(r => r.width)
                    .FirstOrDefault();
            }
        }
        return new Resolution
        {
            width = 640,
            height = 480
        };
    }
    #endregion

    #region Instance Methods
    public void Save()
    {
        Save(this);
    }
    #endregion

    #region Static File Serialization
    /// <summary>
    /// Falls back to a default GameState when no key is stored, when the XML is not a GameState, or
    /// when parsing throws; the error is logged, not rethrown.
    /// </summary>
    private static GameState Load()
    {
        try
        {
            var data = LoadFromStorage();
            if (data != null)
            {
                var reader = new StringReader(data);
                var serializer = new XmlSerializer(typeof(GameState));
                var gameState = serializer.Deserialize(reader) as GameState;
                if (gameState != null)
                {
                    return gameState;
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("Failed to load GameState: " + ex.ToString());
        }
        return new GameState();
    }

    private static void Save(GameState gameState)
    {
        // Outside play mode nothing is written.
        if (!Application.isPlaying)
        {
            return;
        }

        // Exceptions are logged and swallowed, so the caller cannot tell whether the save
        // succeeded.
        try
        {
            var stringWriter = new StringWriter();
            var serializer = new XmlSerializer(typeof(GameState));
            serializer.Serialize(stringWriter, gameState);
            var data = stringWriter.ToString();
            SaveToStorage(data);
        }
        catch (Exception ex)
        {
            Debug.LogError("Failed to save GameState: " + ex.ToString());
        }
    }
    #endregion

    #region Static Storage Methods
    private static string LoadFromStorage()
    {
        if (PlayerPrefs.HasKey(PLAYER_PREFS_KEY))
        {
            return PlayerPrefs.GetString(PLAYER_PREFS_KEY);
        }
        return null;
    }

    private static void SaveToStorage(string data)
    {
        PlayerPrefs.SetString(PLAYER_PREFS_KEY, data);
        // Writes PlayerPrefs to disk now rather than waiting for the application to quit.
        PlayerPrefs.Save();
    }
    #endregion
}
