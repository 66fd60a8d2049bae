// Stand-in for UnityEngine.ParticleSystem and the legacy ParticleEmitter (Unity engine): plain, nothing is simulated; a system counts as playing from Play until its duration has passed unless it loops.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public float duration = 5f;
        public bool loop = true;
        private bool playing;
        private float playStart;

        public bool isPlaying { get { return playing && (loop || Time.time - playStart < duration); } }

        public void Play()
        {
            playing = true;
            playStart = Time.time;
        }

        public void Stop() { playing = false; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;

        public int particleCount { get; private set; }

        public void Emit() { particleCount++; }
    }
}
