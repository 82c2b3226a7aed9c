// Stand-in for UnityEngine.ParticleSystem and MeshRenderer (not Unity itself): particles are a list of positions, not simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class ParticleSystem : Component {
    public struct Particle {
        public Vector3 position;
    }

    public struct MainModule {
        private readonly ParticleSystem m_System;

        internal MainModule(ParticleSystem system) => m_System = system;

        public int maxParticles { get => m_System.maxParticles; set => m_System.maxParticles = value; }
    }

    [SerializeField] private int maxParticles = 1000;
    public float startSpeed = 5;
    private readonly List<Particle> m_Particles = new List<Particle>();

    public MainModule main => new MainModule(this);
    public bool isPlaying { get; private set; }

    public void Play() => Play(true);

    public void Play(bool withChildren) {
        isPlaying = true;
        foreach (Transform child in withChildren ? transform.children : new List<Transform>()) {
            Array.ForEach(child.gameObject.GetComponents<ParticleSystem>(), p => p.Play(true));
        }
    }

    /// <summary>Adds particles at the local origin, up to maxParticles.</summary>
    public void Emit(int count) {
        // Unity emits with the system's shape and start settings and then moves and ages the
        // particles; here each one sits at the local origin and never moves or dies.
        for (int i = 0; i < count && m_Particles.Count < maxParticles; i++) {
            m_Particles.Add(new Particle());
        }
    }

    public int GetParticles(Particle[] particles) {
        int count = Math.Min(particles.Length, m_Particles.Count);
        m_Particles.CopyTo(0, particles, 0, count);
        return count;
    }

    public void SetParticles(Particle[] particles, int size) {
        m_Particles.Clear();
        m_Particles.AddRange(new ArraySegment<Particle>(particles, 0, Math.Min(size, particles.Length)));
    }
}

public class Renderer : Component {
    public Material material;
}

public class MeshRenderer : Renderer {
}
