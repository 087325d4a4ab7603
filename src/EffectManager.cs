/*
 * Pools effect instances by EffectType. On Start it registers itself as the shared Instance and
 * builds fifteen inactive copies of each of three prefabs under its own transform. GetEffect
 * returns the first pooled instance whose IsActive reports false, or null when every copy is busy;
 * the caller activates it.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : MonoBehaviour {
    [SerializeField]
    private GameObject[] effectPrefabs;
    private Transform _transform;
    [SerializeField]
    private Dictionary<EffectType, List<EffectAbstract>> effectList = new Dictionary<EffectType, List<EffectAbstract>>();
    // Start is called before the first frame update
    private void Start() {
        Instance = this;
        _transform = transform;
        Init();
    }

    public static EffectManager Instance { get; set; }

    public EffectAbstract GetEffect(EffectType type) {
        List<EffectAbstract> l = effectList[type];
        for (int i = 0; i < l.Count; i++) {
            if (!l[i].IsActive()) {
                return l[i];
            }
        }
        return null;
    }
    private void Init() {
        InstantiateEffect(EffectType.Explode);
        InstantiateEffect(EffectType.ExplodeFirework);
        InstantiateEffect(EffectType.StarPopUp);
    }

    private void InstantiateEffect(EffectType type) {
        List<EffectAbstract> l = new List<EffectAbstract>();
        for (int i = 0; i < 15; i++) {
            // The enum value indexes effectPrefabs, so the array order must match the EffectType
            // values.
            GameObject _go = Instantiate(effectPrefabs[(int)type], _transform);
            EffectAbstract _effect = _go.GetComponent<EffectAbstract>();
            l.Add(_effect);
            _go.active = false;
        }
        effectList.Add(type, l);
    }
}
