/*
 * Declares two particle render modes, a plain billboard and a stretched billboard.
 */
namespace UiParticles
{
    public enum UiParticleRenderMode
    {
        Billboard, 
        StreachedBillboard
    }
}
