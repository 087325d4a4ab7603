/*
 * Particle effect that is shown at a position and optionally recoloured. It counts as active until
 * its particle system stops.
 */
using UnityEngine;

public class ParticleFireWorkEffect : EffectAbstract
{
    ParticleSystem ps;

    BlockType type;

    private void Awake()
    {
        ps = GetComponent<ParticleSystem>();
    }

    public override bool IsActive()
    {
        // Fetches the system again in case this runs before Awake.
        if (ps == null) ps = GetComponent<ParticleSystem>();
        return !ps.isStopped;
    }

    public override void Active(Vector3 pos)
    {
        gameObject.active = true;
        transform.position = pos;
        ps.Play();
    }

    public override void Active(Vector3 pos, Color c)
    {
        Active(pos);
        // The colour is set after Play starts.
        ps.startColor = c;
    }
}
