/*
 * Extension methods over the Permanent enum: each listed value maps to its own GamePrefs flag for
 * reading and writing, and to a title and a content string from Configs; a separate lookup turns a
 * value's name back into its index.
 */
using System;

public static class PermanentHelper
{
    /// <summary>
    /// Negative means not yet computed; the getter fills it on first read and returns the cached
    /// value after that.
    /// </summary>
    private static int _numPermanent = -1;
    public static int NumPermanent
    {
        get
        {
            if (_numPermanent < 0)
            {
                // One less than the declared value count: if Permanent declares 5 values,
                // NumPermanent is 4.
                _numPermanent = Enum.GetValues(typeof(Permanent)).Length - 1;
            }
            return _numPermanent;
        }
    }

    public static bool GetValue(this Permanent permanent)
    {
        switch (permanent)
        {
            case Permanent.DoubleCoinEndGame:
                return GamePrefs.DoubleCoin;
            case Permanent.RemoveEnforcedAds:
                return GamePrefs.NoEnforcedAds;
            case Permanent.RemoveAdsChest:
                return GamePrefs.NoVideoAdsChest;
            case Permanent.FreeContinueCheckpoint:
                return GamePrefs.FreeContinue;
        }
        // Values not handled by the switch read as false.
        return false;
    }

    /// <summary>
    /// Values not handled by the switch are ignored, so no flag is written.
    /// </summary>
    public static void SetValue(this Permanent permanent, bool value)
    {
        switch (permanent)
        {
            case Permanent.DoubleCoinEndGame:
                GamePrefs.DoubleCoin = value;
                break;
            case Permanent.RemoveEnforcedAds:
                GamePrefs.NoEnforcedAds = value;
                break;
            case Permanent.RemoveAdsChest:
                GamePrefs.NoVideoAdsChest = value;
                break;
            case Permanent.FreeContinueCheckpoint:
                GamePrefs.FreeContinue = value;
                break;
        }
    }

    public static string GetTitle(this Permanent permanent)
    {
        switch (permanent)
        {
            case Permanent.DoubleCoinEndGame:
                return Configs.TextInspectDoubleCoinTitle;
            case Permanent.RemoveEnforcedAds:
                return Configs.TextInspectRemoveEnforceAdsTitle;
            case Permanent.RemoveAdsChest:
                return Configs.TextInspectRemoveAdsChestTitle;
            case Permanent.FreeContinueCheckpoint:
                return Configs.TextInspectFreeCheckpointTitle;
        }
        // Values with no configured title give an empty string; GetContent does the same.
        return string.Empty;
    }

    public static string GetContent(this Permanent permanent)
    {
        switch (permanent)
        {
            case Permanent.DoubleCoinEndGame:
                return Configs.TextInspectDoubleCoinContent;
            case Permanent.RemoveEnforcedAds:
                return Configs.TextInspectRemoveEnforceAdsContent;
            case Permanent.RemoveAdsChest:
                return Configs.TextInspectRemoveAdsChestContent;
            case Permanent.FreeContinueCheckpoint:
                return Configs.TextInspectFreeCheckpointContent;
        }
        return string.Empty;
    }

    /// <summary>
    /// Casts 0 up to NumPermanent - 1 to Permanent and compares their names with strType. This
    /// treats values as numbered from 0 in steps of one, and it never checks the last index.
    /// Returns -1 when nothing matches, including for null.
    /// </summary>
    public static int GetPermanentIndex(string strType)
    {
        for (int i = 0; i < NumPermanent; ++i)
        {
            if (strType == ((Permanent)i).ToString())
            {
                return i;
            }
        }
        return -1;
    }
}
