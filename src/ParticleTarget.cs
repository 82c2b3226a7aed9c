/*
 * Pulls this object's particles toward a target transform. Half a second after Start, it begins
 * moving each live particle a fraction of the remaining distance every frame.
 */
using UnityEngine;

public class ParticleTarget : MonoBehaviour
{
    public Transform targetTransform;
    public float speed;

    private Vector3 targetPosition;
    private ParticleSystem particleSys;
    private ParticleSystem.Particle[] particles;

    private bool isMove;

    void Awake()
    {
        particleSys = GetComponent<ParticleSystem>();

        if (particleSys)
        {
            particles = new ParticleSystem.Particle[particleSys.main.maxParticles];

            Vector3 point = targetTransform.TransformPoint(Vector3.zero);
            // The target is converted into this transform's local space only once, in Awake, so
            // later movement of either transform is not followed.
            targetPosition = transform.InverseTransformPoint(point);
            isMove = false;
        }
    }

    // Use this for initialization
    void Start()
    {
        Invoke("Moveto", 0.5f);
    }

    void Moveto()
    {
        isMove = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isMove)
        {
            if (!targetTransform)
                return;

            if (particleSys)
            {
                int length = particleSys.GetParticles(particles);

                for (int i = 0; i < length; i++)
                {
                    // The step is a fraction per frame, not per second: with speed 0.1, a particle
                    // 10 units away moves 1 unit, then 0.9 on the next frame, and so on.
                    particles[i].position = Vector3.Lerp(particles[i].position, targetPosition, speed);
                }

                particleSys.SetParticles(particles, length);
            }
        }
    }
}
