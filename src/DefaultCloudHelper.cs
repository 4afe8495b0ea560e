/*
 * An ICloudHelper that keeps everything locally in Unity PlayerPrefs. Authentication, Load and
 * Save report success at once without any network work. Every key operation goes straight to
 * PlayerPrefs.
 */
using UnityEngine;
using System;

public class DefaultCloudHelper : ICloudHelper
{
    #region Implement ICloudHelper

    void ICloudHelper.Init()
    {
    }

    bool ICloudHelper.Authenticated()
    {
        return true;
    }

    void ICloudHelper.Authenticate(Action<bool> callback)
    {
        callback(true);
    }

    string ICloudHelper.UserID
    {
        // No account exists here, so callers always get a null user ID.
        get { return null; }
    }

    void ICloudHelper.Load(Action<bool> callback)
    {
        callback(true);
    }

    void ICloudHelper.Save(Action<bool> callback)
    {
        callback(true);
    }

    bool ICloudHelper.HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    void ICloudHelper.RemoveKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    void ICloudHelper.Clear()
    {
        // DeleteAll wipes every PlayerPrefs key, including keys that were not written through this
        // helper.
        PlayerPrefs.DeleteAll();
    }

    int ICloudHelper.GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    void ICloudHelper.SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    long ICloudHelper.GetLong(string key, long defaultValue)
    {
        // PlayerPrefs has no long type, so SetLong stores the value as a decimal string. Here it
        // is read back and converted by ToLong, with the default passed along.
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetString(key).ToLong(defaultValue);
        else
            return defaultValue;
    }

    void ICloudHelper.SetLong(string key, long value)
    {
        // Stored as a string so no digits are lost. A key written here should only be read back
        // with GetLong, not GetInt.
        PlayerPrefs.SetString(key, value.ToString());
    }

    float ICloudHelper.GetFloat(string key, float defaultValue)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    void ICloudHelper.SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    string ICloudHelper.GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    void ICloudHelper.SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    #endregion
}
