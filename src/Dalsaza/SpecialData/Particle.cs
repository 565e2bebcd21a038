namespace Dalsaza.SpecialData
{
    /// <summary>
    /// The effects EffectManager shows.
    /// </summary>
    public enum Particle
    {
        Soldier_death
    }
}
