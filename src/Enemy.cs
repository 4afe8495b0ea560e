/// <summary>
/// Enemy base that counts as dead once Health is zero or less, and announces that on the EnemyDied
/// message with itself as the argument after an accepted hit. Subclasses hook in through OnStart
/// and override the boss flag and the obstacle-damage check.
/// </summary>
public class Enemy : Entity
{
    public virtual bool IsBoss => false;
    public bool Died => Health <= 0;
    public int Level { get; set; }

    public virtual bool CanBeDamagedByObstacle(ObstacleBehaviour obstacle) => true;

    private void Start()
    {
        OnStart();
    }

    protected virtual void OnStart()
    {
    }

    public override bool OnDamaged(DamageData3 data)
    {
        if (!base.OnDamaged(data))
        {
            return false;
        }
        if (Died)
        {
            Messenger.Broadcast<Enemy>(EventID.EnemyDied, this);
        }
        return true;
    }
}
