/*
 * Kinds of visual effect; StarPopUpEffect requests the ExplodeFirework kind when it pops.
 */
using UnityEngine;

[System.Serializable]
public enum EffectType
{
    Explode,
    ExplodeFirework,
    StarPopUp
}
