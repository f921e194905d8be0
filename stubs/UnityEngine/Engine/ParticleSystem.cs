// Stand-in for UnityEngine.ParticleSystem (Unity is not on this machine): no particles are drawn; the
// one thing the game reads is how long an effect lasts before it is removed.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        /// <summary>Every effect lasts the 2 s that EffectPlay takes when there is no particle system.</summary>
        public float duration { get { return 2f; } }
    }
}
