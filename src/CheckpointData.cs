/// <summary>
/// The run saved at a checkpoint: its stage, what the player had there and how continuing went.
/// Stage -1 means no checkpoint is saved.
/// </summary>
public class CheckpointData
{
    public int Zone;
    public int Stage = -1;
    public int DieTime;
    public bool BoosterDamage;
    public int ShieldCount;
    public int ExtraManaCount;
    // -1 while the stage has saved none: the player had the character's full amount.
    public int HP = -1;
    public int Mana = -1;
    public int Ammo = -1;

    public bool CheckpointAds { get; set; }

    public bool Purchased { get; set; }

    public int GetHP(int baseHp)
    {
        return HP < 0 ? baseHp : HP;
    }

    public int GetMana(int baseMana)
    {
        return Mana < 0 ? baseMana : Mana;
    }

    public int GetAmmo(int baseAmmo)
    {
        return Ammo < 0 ? baseAmmo : Ammo;
    }

    public string Serialize()
    {
        return string.Join(",", Zone, Stage, DieTime, BoosterDamage ? 1 : 0, ShieldCount, ExtraManaCount, HP, Mana, Ammo, CheckpointAds ? 1 : 0, Purchased ? 1 : 0);
    }

    /// <summary>
    /// Reads what Serialize wrote; an empty text is no checkpoint.
    /// </summary>
    public static CheckpointData Deserialize(string text)
    {
        var data = new CheckpointData();
        if (text == "")
        {
            return data;
        }
        int[] v = System.Array.ConvertAll(text.Split(','), int.Parse);
        data.Zone = v[0];
        data.Stage = v[1];
        data.DieTime = v[2];
        data.BoosterDamage = v[3] != 0;
        data.ShieldCount = v[4];
        data.ExtraManaCount = v[5];
        data.HP = v[6];
        data.Mana = v[7];
        data.Ammo = v[8];
        data.CheckpointAds = v[9] != 0;
        data.Purchased = v[10] != 0;
        return data;
    }
}
