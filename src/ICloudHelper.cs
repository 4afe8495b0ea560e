using System;

/// <summary>
/// Key-value storage of the saved game, local or synced with a cloud save.
/// </summary>
public interface ICloudHelper
{
    void Init();
    bool Authenticated();
    void Authenticate(Action<bool> callback);
    string UserID { get; }
    void Load(Action<bool> callback);
    void Save(Action<bool> callback);
    bool HasKey(string key);
    void RemoveKey(string key);
    void Clear();
    int GetInt(string key, int defaultValue);
    void SetInt(string key, int value);
    long GetLong(string key, long defaultValue);
    void SetLong(string key, long value);
    float GetFloat(string key, float defaultValue);
    void SetFloat(string key, float value);
    string GetString(string key, string defaultValue);
    void SetString(string key, string value);
}
