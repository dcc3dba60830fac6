/// <summary>
/// Identifies effects for character spawn and death, enemy spawn and death, and boss death.
/// </summary>
public enum EffectKey
{
    CHARACTER_DEAD_1,
    CHARACTER_SPAWN_1,
    ENEMY_DEAD_SMOKE_1,
    ENEMY_DEAD_EXPLOSION_1,
    ENEMY_DEAD_EXPLOSION_2,
    ENEMY_DEAD_EXPLOSION_3,
    ENEMY_SPAWN_1,
    BOSS_DEAD_1,
}
