/*
 * Particle explosion effect that counts as busy while its ParticleSystem is still playing, so
 * pooled copies free up only when playback stops; the colour overload is empty.
 */
using UnityEngine;

public class ExplodeParticleFX : EffectAbstract {
    ParticleSystem ps;
    private void Awake() {
        ps = GetComponent<ParticleSystem>();
    }
    public override bool IsActive() {
        if (ps == null) {
            ps = GetComponent<ParticleSystem>();
        }
        return !ps.isStopped;
    }

    public override void Active(Vector3 pos) {
        gameObject.active = true;
        transform.position = pos;
        ps.Play();
    }
    public override void Active(Vector3 pos, Color color) {

    }
}
