/*
 * Stores game settings as key-value pairs. When IsUseWrapper() is false, every call passes
 * straight through to ObscuredPrefs. When it is true, all keys live in one JSON object that is
 * cached in static fields and shared by every caller. That object is loaded lazily from
 * ObscuredPrefs under wrapperSaveName, and setters only mark it dirty. A scene instance then
 * writes it back after three seconds of dirty state, on OnDisable, on a scene load, or when Save
 * is called.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text;

public class SaveWrapper : MonoBehaviour
{
	/// <summary>
	/// Null until the first LoadWrapper call; tested as a bool to tell whether the save has been
	/// loaded.
	/// </summary>
	protected static JSON.JSONObject jsonSave;
	/// <summary>
	/// Dirty flag set by every wrapper-mode setter and DeleteKey, and cleared only by Save.
	/// </summary>
	protected static bool saveChanged;
	/// <summary>
	/// Zero means the autosave timer has not started; otherwise it holds the Time.time at which
	/// Update first saw the dirty flag.
	/// </summary>
	protected static float saveChangedTime;

	public const string wrapperSaveName = "saveGame";

	public static void DeleteKey(string key)
	{
		if (IsUseWrapper())
		{
			LoadWrapper();
			if (jsonSave.HasField(key))
			{
				jsonSave.RemoveField(key);
			}
			// Marks the save dirty even when the key was absent, so deleting a missing key still
			// triggers a write.
			saveChanged = true;
		}
		else
		{
			ObscuredPrefs.DeleteKey(key);
		}
	}
	
	public static float GetFloat(string key)
	{
		return GetFloat(key, 0.0f);
	}

	public static float GetFloat(string key, float defval)
	{
		if (IsUseWrapper())
		{
			float ret = defval;
			LoadWrapper();
			if (jsonSave.GetField(ref ret, key))
			{
				return ret;
			}
			else
			{
				return defval;
			}
		}
		else
		{
			return ObscuredPrefs.GetFloat(key, defval);
		}
	}
	
	public static int GetInt(string key)
	{
		return GetInt(key, 0);
	}

	public static int GetInt(string key, int defval)
	{
		if (IsUseWrapper())
		{
			int ret = defval;
			LoadWrapper();
			if (jsonSave.GetField(ref ret, key))
			{
				return ret;
			}
			else
			{
				return defval;
			}
		}
		else
		{
			return ObscuredPrefs.GetInt(key, defval);
		}
	}
	
	public static string GetString(string key)
	{
		return GetString(key, string.Empty);
	}

	public static string GetString(string key, string defval)
	{
		if (IsUseWrapper())
		{
			string ret = defval;
			LoadWrapper();
			if (jsonSave.GetField(ref ret, key))
			{
				// Strings are stored Base64-encoded by SetString, so they are decoded on read;
				// defval is returned undecoded.
				ret = CloudSave_Utils.DecodeBase64(ret);
				return ret;
			}
			else
			{
				return defval;
			}
		}
		else
		{
			return ObscuredPrefs.GetString(key, defval);
		}
	}

	public static bool HasKey(string key)
	{
		if (IsUseWrapper())
		{
			LoadWrapper();
			if (jsonSave.HasField(key))
			{
				return true;
			}
			return false;
		}
		else
		{
			return ObscuredPrefs.HasKey(key);
		}
	}
	
	public static void Save()
	{
		if (IsUseWrapper())
		{
			// In wrapper mode nothing is written unless something changed, and resetting the timer
			// stops Update from saving again.
			if (saveChanged)
			{
				StoreWrapper();
				saveChanged = false;
				saveChangedTime = 0.0f;
			}
		}
		else
		{
			ObscuredPrefs.Save();
		}
	}

	public static void SetFloat(string key, float val)
	{
		if (IsUseWrapper())
		{
			LoadWrapper();
			// Updates an existing field in place, otherwise adds it.
			if (jsonSave.HasField(key))
			{
				jsonSave.SetField(key, val);
			}
			else
			{
				jsonSave.AddField(key, val);
			}
			saveChanged = true;
		}
		else
		{
			ObscuredPrefs.SetFloat(key, val);
		}
	}
	
	public static void SetInt(string key, int val)
	{
		if (IsUseWrapper())
		{
			LoadWrapper();
			if (jsonSave.HasField(key))
			{
				jsonSave.SetField(key, val);
			}
			else
			{
				jsonSave.AddField(key, val);
			}
			saveChanged = true;
		}
		else
		{
			ObscuredPrefs.SetInt(key, val);
		}
	}
	
	public static void SetString(string key, string val)
	{
		if (IsUseWrapper())
		{
			LoadWrapper();
			
			// Only the wrapper path encodes; the ObscuredPrefs path stores the raw string.
			val = CloudSave_Utils.EncodeBase64(val);
			
			if (jsonSave.HasField(key))
			{
				jsonSave.SetField(key, val);
			}
			else
			{
				jsonSave.AddField(key, val);
			}
			saveChanged = true;
		}
		else
		{
			ObscuredPrefs.SetString(key, val);
		}
	}
	
	void Awake()
	{
		SceneManager.sceneLoaded += OnLevelLoaded;
	}
	
	void OnDestroy()
	{
		SceneManager.sceneLoaded -= OnLevelLoaded;
	}

	void Start()
	{
		if (IsUseWrapper())
		{
			// Kept across scene changes only in wrapper mode, so pending changes can still be
			// flushed.
			DontDestroyOnLoad(gameObject);
		}
	}
	
	void Update()
	{
		if (IsUseWrapper())
		{
			if (saveChanged)
			{
				// Example: a change lands and the next Update runs at Time.time 10, which starts
				// the timer at 10. At 13.1 the elapsed 3.1 exceeds 3, so Save runs.
				if (saveChangedTime == 0.0f)
				{
					saveChangedTime = Time.time;
				}
				else if ((Time.time - saveChangedTime) > 3.0f)
				{
					Save();
				}
			}
			else
			{
				if (saveChangedTime > 0.0f)
				{
					saveChangedTime = 0.0f;
				}
			}
		}
	}

	void OnDisable()
	{
		if (IsUseWrapper())
		{
			if (saveChanged)
			{
				Save();
			}
		}
	}

	/// <summary>
	/// Flushes pending changes whenever any scene loads while this object is alive.
	/// </summary>
	void OnLevelLoaded(Scene scene, LoadSceneMode mode)
	{
		if (IsUseWrapper())
		{
			if (saveChanged)
			{
				Save();
			}
		}
	}
	
	public static bool IsUseWrapper()
	{
		// Wrapper mode is chosen solely by Platform.steam.
		return Platform.steam;
	}

	protected static void LoadWrapper()
	{
		// Loaded already, so later reads and writes touch only memory.
		if (jsonSave)
		{
			return;
		}

		string saveGame = string.Empty;
		
		if (ObscuredPrefs.HasKey(wrapperSaveName))
		{
			saveGame = ObscuredPrefs.GetString(wrapperSaveName);
		}

		// A missing or empty stored string yields a fresh empty JSON object.
		if (saveGame.Length > 0)
		{
			jsonSave = new JSON.JSONObject(saveGame);
		}
		else
		{
			jsonSave = new JSON.JSONObject(JSON.JSONObject.Type.OBJECT);
		}
	}

	protected static void StoreWrapper()
	{
		// Nothing loaded means nothing to write, so the stored string is left as it was.
		if (!jsonSave)
		{
			return;
		}

		// The whole object is serialized into one string key and flushed at once.
		ObscuredPrefs.SetString(wrapperSaveName, jsonSave.Print());
		ObscuredPrefs.Save();
	}
}
