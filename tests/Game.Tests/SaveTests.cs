/*
 * Checks the local save path and the values read from it. DefaultCloudHelper is tested as a store
 * over PlayerPrefs, and GamePrefs writes are seen through the same keys. The other tests cover the
 * skill-level clamping on SkillType and the flags, texts and index lookup of Permanent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void LocalSaveKeepsValuesInPlayerPrefs()
    {
        // Used through ICloudHelper, the same interface through which the game reaches its store.
        ICloudHelper store = new DefaultCloudHelper();
        store.SetInt("i", 7);
        store.SetFloat("f", 2.5f);
        store.SetString("s", "text");
        // 5000000000 is larger than any int, and the next checks show it is stored as the string
        // "5000000000".
        store.SetLong("l", 5000000000L);
        // A key holding a non-numeric string makes GetLong return the given default, 3.
        PlayerPrefs.SetString("bad", "five");

        Assert.Equal(7, store.GetInt("i", 0));
        Assert.Equal(2.5f, store.GetFloat("f", 0f));
        Assert.Equal("text", store.GetString("s", null));
        Assert.Equal(5000000000L, store.GetLong("l", 0));
        Assert.Equal("5000000000", PlayerPrefs.GetString("l"));
        Assert.Equal(3L, store.GetLong("bad", 3));
        Assert.Equal(4L, store.GetLong("missing", 4));

        Assert.True(store.HasKey("i"));
        store.RemoveKey("i");
        Assert.False(store.HasKey("i"));
        store.Clear();
        Assert.False(store.HasKey("s"));

        // answers starts true and is and-ed with every callback, so one false report fails the
        // test.
        bool answers = true;
        store.Authenticate(ok => answers &= ok);
        store.Load(ok => answers &= ok);
        store.Save(ok => answers &= ok);
        Assert.True(answers && store.Authenticated());
        Assert.Null(store.UserID);

        // GamePrefs writes to the same keys; the bool true reads back as 1.
        GamePrefs.FreeContinue = true;
        GamePrefs.HoldThrowLevel = 2;
        Assert.Equal(1, store.GetInt("FreeContinue", 0));
        Assert.Equal(2, store.GetInt("HoldThrowLevel", 0));
    }

    [Fact]
    public void SkillLevelsAreClampedToTheirCaps()
    {
        GamePrefs.GroundAttackLevel = 4;
        GamePrefs.AirAttackLevel = 3;
        GamePrefs.DoubleJumpLevel = 1;
        GamePrefs.HoldThrowLevel = Configs.HoldThrowMaxLevel;
        GamePrefs.ShootingAttackLevel = 7;
        GamePrefs.SpecialSkillLevel = 2;

        // The expected values fit the stored level plus the argument, clamped to 0..max: 4 + 3 = 7
        // gives 5, 4 − 6 = −2 gives 0, 3 + 1 gives 3, 1 + 5 gives 3, and a stored 7 for Shooting
        // gives 5.
        Assert.Equal(5, SkillType.GroundAttack.GetLevel(3));
        Assert.Equal(0, SkillType.GroundAttack.GetLevel(-6));
        Assert.Equal(3, SkillType.AirAttack.GetLevel(1));
        Assert.Equal(3, SkillType.DoubleJump.GetLevel(5));
        Assert.Equal(Configs.HoldThrowMaxLevel, SkillType.HoldThrow.GetLevel(1));
        Assert.Equal(5, SkillType.Shooting.GetLevel());
        Assert.Equal(3, SkillType.SpecialSkill.GetLevel(1));
        // RunAttack gives 0 for any argument.
        Assert.Equal(0, SkillType.RunAttack.GetLevel(2));

        Assert.False(SkillType.GroundAttack.IsMaxLevel());
        // AirAttack stored at 3 of a maximum of 3 is at its maximum; GroundAttack at 4 of 5 is
        // not.
        Assert.True(SkillType.AirAttack.IsMaxLevel());
        Assert.True(SkillType.HoldThrow.IsMaxLevel());
        Assert.False(SkillType.Shooting.IsMaxLevel());
        Assert.False(SkillType.RunAttack.IsMaxLevel());

        // HoldAction has a maximum of 1; the other maxima match the clamping above.
        Assert.Equal(new[] { 5, 3, Configs.DoubleJumpMaxLevel, Configs.HoldThrowMaxLevel, 5, Configs.SpecialSkillMaxLevel, 1 },
            new[] { SkillType.GroundAttack, SkillType.AirAttack, SkillType.DoubleJump, SkillType.HoldThrow, SkillType.Shooting, SkillType.SpecialSkill, SkillType.HoldAction }
                .Select(s => s.GetMaxLevel()));
    }

    [Fact]
    public void PermanentsReadTheirOwnFlagsAndTexts()
    {
        // Count is not a permanent: setting it changes no flag, it reads false, has an empty title
        // and has index −1.
        Permanent.RemoveAdsChest.SetValue(true);
        Permanent.Count.SetValue(true);

        Assert.True(GamePrefs.NoVideoAdsChest);
        Assert.False(GamePrefs.DoubleCoin || GamePrefs.NoEnforcedAds || GamePrefs.FreeContinue);
        Assert.True(Permanent.RemoveAdsChest.GetValue());
        Assert.False(Permanent.FreeContinueCheckpoint.GetValue());
        Assert.False(Permanent.Count.GetValue());

        Assert.Equal(Configs.TextInspectFreeCheckpointTitle, Permanent.FreeContinueCheckpoint.GetTitle());
        Assert.Equal(Configs.TextInspectRemoveEnforceAdsContent, Permanent.RemoveEnforcedAds.GetContent());
        Assert.Equal(string.Empty, Permanent.Count.GetTitle());

        // Four permanents; the lookup by name is case-sensitive, so "removeAdsChest" is not found.
        Assert.Equal(4, PermanentHelper.NumPermanent);
        Assert.Equal(3, PermanentHelper.GetPermanentIndex("FreeContinueCheckpoint"));
        Assert.Equal(-1, PermanentHelper.GetPermanentIndex("Count"));
        Assert.Equal(-1, PermanentHelper.GetPermanentIndex("removeAdsChest"));
    }
}
