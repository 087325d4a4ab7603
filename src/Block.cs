using UnityEngine;

public class Block : MonoBehaviour
{
    public BlockType type = BlockType.None;

    private Vector3 startPosition;
    private bool startKinematic;
    private bool isInit = false;

    /// <summary>
    /// The slicing library's event when the player cuts this block.
    /// </summary>
    public void Slice() {
        SoundManager.Instance.PlaySFX(SFX.slice, 1);
        LevelMap levelMap = GetComponentInParent<LevelMap>();
        levelMap.DoSlice();
        levelMap.SetRequirement();
    }

    private void OnBecameInvisible() {
        LevelMap levelMap = GetComponentInParent<LevelMap>();
        gameObject.active = false;
        levelMap.OnBlockDetroyed(this, GetComponent<Rigidbody2D>().mass);
    }

    /// <summary>
    /// Puts the block back where it started, still and shown.
    /// </summary>
    public void Clean() {
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        if (!isInit) {
            isInit = true;
            startPosition = transform.localPosition;
            startKinematic = rb.isKinematic;
        }
        transform.localPosition = startPosition;
        rb.velocity = Vector2.zero;
        rb.isKinematic = startKinematic;
        gameObject.active = true;
    }
}
