/// <summary>
/// A BaseTower subtype that adds nothing, so it carries only the inherited level.
/// </summary>
public class MainTower : BaseTower
{
}
