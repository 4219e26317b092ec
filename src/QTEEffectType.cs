// The BaseQTE event on which QTEEffectSpawner spawns its effect.
public enum QTEEffectType
{
    Failed,
    Trigger
}
