public class Player : Entity
{
    private void Awake()
    {
        MainGame.MainPlayer = this;
    }
}
