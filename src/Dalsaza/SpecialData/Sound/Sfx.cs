namespace Dalsaza.SpecialData.Sound
{
    /// <summary>
    /// Sounds by name; each value is a clip index of SoundController (MergeManager plays 19 itself).
    /// </summary>
    public enum Sfx
    {
        Start = 0,
        Win = 1,
        Lose = 2,
        Destroy_Base = 3
    }
}
