// Stand-in for Unity's UnityEngine.ParticleSystem: no particles; it tracks playing, its time and
// duration, and is alive while it plays or within its lifetime after.
namespace UnityEngine {
    public sealed class ParticleSystem : Component, IEngineUpdate {
        public float duration = 1f;
        public bool loop;
        public float startLifetime = 1f;
        public bool playOnAwake = true;
        [System.NonSerialized] bool playing;
        [System.NonSerialized] float playTime;
        [System.NonSerialized] float stoppedAt = -1f;

        public bool isPlaying { get { return playing; } }

        internal override void EngineAwake() {
            if (playOnAwake) Play();
        }

        public void Play() { Play(true); }

        /// <summary>
        /// Checks Singleton&lt;ColorManager&gt;.Instance in three states: with none in the scene it
        /// gives null and logs that one is needed; after one is added it gives that one; and once
        /// two exist and the cache is cleared, it still gives an instance but logs that there are
        /// several.
        /// </summary>
        public void Play(bool withChildren) {
            playing = true;
            stoppedAt = -1f;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Play(false);
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren) {
            if (playing) stoppedAt = Time.time;
            playing = false;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Stop(false);
        }

        public void Clear(bool withChildren) {
            stoppedAt = -1f;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Clear(false);
        }

        /// <summary>
        /// withChildren is ignored here, so child systems are neither advanced nor paused, unlike
        /// Unity, which simulates them as well.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart) {
            if (restart) playTime = 0f;
            playTime += t;
            playing = false;
        }

        public bool IsAlive() { return IsAlive(true); }

        public bool IsAlive(bool withChildren) {
            if (playing || (stoppedAt >= 0f && Time.time - stoppedAt < startLifetime)) return true;
            if (withChildren) foreach (ParticleSystem child in Children()) if (child.IsAlive(false)) return true;
            return false;
        }

        ParticleSystem[] Children() {
            var all = new System.Collections.Generic.List<ParticleSystem>(gameObject.GetComponentsInChildren<ParticleSystem>(true));
            all.Remove(this);
            return all.ToArray();
        }

        void IEngineUpdate.EngineUpdate() {
            if (!playing) return;
            playTime += Time.deltaTime;
            if (!loop && playTime >= duration) Stop(false);
        }
    }
}
