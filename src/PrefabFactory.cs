public class PrefabFactory : SingletonScriptableObject<PrefabFactory>
{
}
