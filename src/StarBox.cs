/*
 * A box builds its mesh from its own 2D collider and takes its star colour from the theme when it
 * has a block type. It pops after staying 1.2 seconds inside a delivery zone of the same type.
 * Entering a matching zone starts the timer, and leaving it cancels the stay. Update counts down
 * and then calls Pop, which notifies the level map and plays sound, effects and the pop animation.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarBox : MonoBehaviour {

    [SerializeField]
    SpriteRenderer starSR;
    Transform starTransform;

    [SerializeField]
    Animator ani;

    [SerializeField]
    public BlockType type = BlockType.None;
    Polygon.ColliderType colliderType;

    public Material material;
    public LevelMap selectedLevelMap;

    Color mainColor;

    float timer = 0;

    bool isStay;

    private bool isDestroyed;

    private void Start() {
        starTransform = starSR.transform;
        Initialize();
    }
    public void Initialize () {
        colliderType = Polygon.GetColliderType (gameObject);
		List<Polygon> polys = Polygon.GetListFromCollider (gameObject);

		// Generate the mesh for the Game Object
		// First, create a Polygon from the extracted game object's collider
		// Then, pass the polygon, itself, and Vector2 - offset as arguments for the GenerateMesh function
		PolygonGenerator2D.GenerateMesh(gameObject, Polygon.CreateFromCollider(gameObject), new Vector2(1, 1), Vector2.zero);

        MeshRenderer ren = GetComponent<MeshRenderer>();

        ren.material = material;
    }

    public void SetUp(LevelMap levelMap, Color c) {
        selectedLevelMap = levelMap;

        // Colours start at Blue = 1, so subtracting one maps Blue to index 0 of themeMaterials;
        // None keeps the colour passed in.
        if (type != BlockType.None)
            c = Controller.Instance.themeMaterials[((int)type) - 1].color;

        starSR.color = c;

    }
	void Update () {
        // Pop sets isDestroyed, so later frames return here and the box pops only once.
        if (isDestroyed)
            return;
        if (isStay) {
            if (timer > 0) {
                timer -= Time.deltaTime;
                ani.SetBool("Stay", isStay);
            }
            else {
                // isStay is cleared right after Pop so the countdown branch does not run again.
                Pop();
                isStay = false;
            }
        }

    }

    private void Pop() {
        isDestroyed = true;
        selectedLevelMap.OnStarBoxDestroyed(this);
        SoundManager.Instance.PlaySFX(SFX.starBoxPop,.5f);
        EffectManager.Instance.GetEffect(EffectType.StarPopUp).Active(transform.position, starSR.color);
		EffectManager.Instance.GetEffect(EffectType.Explode).Active(transform.position);

        ani.SetTrigger("Pop");
    }

    public void Deactive() {
        gameObject.active = false;
    }
    public void Active() {
        gameObject.active = true;
    }
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.CompareTag("DeliverZone")) {
            DeliverZone deliverZone = collision.GetComponentInParent<DeliverZone>();
            if (deliverZone.type == type) {
                isStay = true;
                // Entering a matching zone again restarts the full 1.2-second countdown.
                timer = 1.2f;
            }
        }
    }
    private void OnTriggerExit2D(Collider2D collision) {
        if (collision.CompareTag("DeliverZone")) {
            DeliverZone deliverZone = collision.GetComponentInParent<DeliverZone>();
            if (deliverZone.type == type) {
                // Leaving a matching zone before the timer runs out cancels the pop and stops the
                // stay animation.
                isStay = false;
                ani.SetBool("Stay", isStay);
            }
        }
    }
}
