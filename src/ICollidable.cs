/// <summary>
/// The sides of an object that block the player's movement.
/// </summary>
public interface ICollidable
{
    bool IsCollidableLeft();

    bool IsCollidableTop();

    bool IsCollidableRight();

    bool IsCollidableBottom();
}
