/*
 * Base for pooled effects: an inactive GameObject counts as free, and Active moves it into
 * position before enabling it.
 */
using UnityEngine;

public abstract class EffectAbstract : MonoBehaviour {
    public virtual bool IsActive(){
        return gameObject.active;
    }
    public void Deactive(){
        gameObject.active = false;
    }
    public virtual void Active(Vector3 pos){
        transform.position = pos;
        gameObject.active = true;
    }
    public abstract void Active (Vector3 pos, Color color);
}
