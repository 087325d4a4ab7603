/*
 * Star pop-up effect that appears at a given position in a given colour. On Pop it hides itself
 * and spawns an ExplodeFirework effect at the star sprite's position. Pop uses the colour stored
 * by the last Active(pos, c) call.
 */
using UnityEngine;

public class StarPopUpEffect : EffectAbstract
{
    [SerializeField]
    private SpriteRenderer sr;
    [SerializeField]
    private SpriteRenderer glowSr;

    private Transform starTransform;
    ParticleSystem ps;
    Animator ani;

    BlockType type;

    Color c;

    private void Awake()
    {
        starTransform = sr.transform;
    }

    public override bool IsActive()
    {
        return gameObject.active;
    }

    public override void Active(Vector3 pos)
    {
        gameObject.active = true;
        transform.position = pos;
    }

    public override void Active(Vector3 pos, Color c)
    {
        Active(pos);

        this.type = type;
        this.c = c;

        sr.color = c;

        glowSr.color = c;
    }

    public void Pop()
    {
        Deactive();

        EffectManager.Instance.GetEffect(EffectType.ExplodeFirework).Active(starTransform.position, c);
    }


}
