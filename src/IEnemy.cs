/// <summary>
/// An enemy that GeneratorEnemies brings back into the world.
/// </summary>
public interface IEnemy
{
    void Respawn();
}
