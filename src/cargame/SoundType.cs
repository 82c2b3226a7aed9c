/*
 * Declares eleven sound identifiers, from Pickup to Respawn, with implicit values 0 to 10.
 */
namespace cargame
{
    /// <summary>
    /// 声音类型
    /// </summary>
    public enum SoundType
    {
        Pickup,
        Back,
        OpenBox,
        CardFly,
        CountDown,
        Collision,
        Nitro,
        PropNitro,
        LevelUp,
        GetCar,
        Respawn,
    }
}
