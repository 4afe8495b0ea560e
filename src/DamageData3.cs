/// <summary>
/// One hit: who sent it, its damage, and the force that pushes the one hit in a direction.
/// </summary>
public class DamageData3
{
    private readonly bool _fromGun;

    public DamageData3(Entity sender, int damage, int force, HDirection direction, bool fromGun)
    {
        Sender = sender;
        Damage = damage;
        Force = force;
        Direction = direction;
        _fromGun = fromGun;
    }

    public Entity Sender { get; private set; }
    public int Damage { get; private set; }
    public int Force { get; private set; }
    public HDirection Direction { get; private set; }

    public bool IsSenderPlayerGun()
    {
        return _fromGun && Sender is Player;
    }

    public void SetDamage(int damage)
    {
        Damage = damage;
    }
}
