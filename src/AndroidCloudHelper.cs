/*
 * Passes init, sign-in and the user ID straight to SavedGameHelper, and turns its raw load and
 * save data into a KeyValueList held in memory. A Load must succeed before any value can be read
 * or written. A failed Load drops the list, so any later Save reports false until another Load
 * succeeds.
 */
using UnityEngine;
using System;

/// <summary>
/// The whole save is kept as one key-value list in memory. The getters and setters touch only that
/// list, and Save uploads it serialized. Without a loaded list the getters give their defaults and
/// the setters change nothing, so no unloaded list is ever uploaded over the cloud save.
/// </summary>
public class AndroidCloudHelper : ICloudHelper
{
    /// <summary>
    /// Static, so every instance of this class shares one loaded list. It is null until a Load
    /// succeeds and is set back to null when a Load fails.
    /// </summary>
    static KeyValueList _keyValues;

    #region Implement ICloudHelper

    void ICloudHelper.Init()
    {
        SavedGameHelper.Initialize();
    }

    bool ICloudHelper.Authenticated()
    {
        return SavedGameHelper.Authenticated;
    }

    void ICloudHelper.Authenticate(Action<bool> callback)
    {
        SavedGameHelper.Authenticate(callback);
    }

    string ICloudHelper.UserID
    {
        get { return SavedGameHelper.UserID; }
    }

    void ICloudHelper.Load(Action<bool> callback)
    {
        SavedGameHelper.LoadGameData((success, data) =>
            {
                // On failure the list is dropped instead of keeping older data, so stale values
                // are never read or uploaded after a failed load.
                if (success)
                    _keyValues = KeyValueList.Deserialize(data);
                else
                    _keyValues = null;
                // The callback runs only after _keyValues is assigned, so code inside it can read
                // the loaded values right away.
                callback.SafeInvoke(success);
            });
    }

    void ICloudHelper.Save(Action<bool> callback)
    {
        // With nothing loaded, the callback gets false and SavedGameHelper is not called at all.
        if (_keyValues != null)
            SavedGameHelper.SaveGameData(_keyValues.Serialize(), callback);
        else
            callback.SafeInvoke(false);
    }

    bool ICloudHelper.HasKey(string key)
    {
        // Gives false for every key while no list is loaded, matching the getters that return
        // their defaults.
        return _keyValues != null && _keyValues.HasKey(key);
    }

    void ICloudHelper.RemoveKey(string key)
    {
        if (_keyValues != null)
            _keyValues.Remove(key);
    }

    void ICloudHelper.Clear()
    {
        if (_keyValues != null)
            _keyValues.Clear();
    }

    int ICloudHelper.GetInt(string key, int defaultValue)
    {
        return _keyValues != null ? _keyValues.GetInt(key, defaultValue) : defaultValue;
    }

    void ICloudHelper.SetInt(string key, int value)
    {
        if (_keyValues != null)
            _keyValues.SetInt(key, value);
    }

    long ICloudHelper.GetLong(string key, long defaultValue)
    {
        return _keyValues != null ? _keyValues.GetLong(key, defaultValue) : defaultValue;
    }

    void ICloudHelper.SetLong(string key, long value)
    {
        if (_keyValues != null)
            _keyValues.SetLong(key, value);
    }

    float ICloudHelper.GetFloat(string key, float defaultValue)
    {
        return _keyValues != null ? _keyValues.GetFloat(key, defaultValue) : defaultValue;
    }

    void ICloudHelper.SetFloat(string key, float value)
    {
        if (_keyValues != null)
            _keyValues.SetFloat(key, value);
    }

    string ICloudHelper.GetString(string key, string defaultValue)
    {
        return _keyValues != null ? _keyValues.GetString(key, defaultValue) : defaultValue;
    }

    void ICloudHelper.SetString(string key, string value)
    {
        if (_keyValues != null)
            _keyValues.SetString(key, value);
    }

    #endregion
}
