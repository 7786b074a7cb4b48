/// <summary>
/// How an enemy moves by itself: none keeps still, line falls straight down and path follows the
/// waypoints handed over by its spawner or its boss.
/// </summary>
public enum TypePath
{
    none,
    line,
    path
}
