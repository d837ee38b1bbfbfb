/*
 * Lists the animation modes a lightning bolt can use, numbered from zero.
 */
namespace DigitalRuby.LightningBolt
{
    public enum LightningBoltAnimationMode
    {
        None = 0,
        Random = 1,
        Loop = 2,
        PingPong = 3
    }
}
