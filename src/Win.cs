/// <summary>
/// The win screen: a GameOver of its own.
/// </summary>
public class Win : GameOver
{
}
