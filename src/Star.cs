/*
 * Target star that a block of the same type must touch. The first matching touch marks the star
 * activated, plays its pop animation and calls Check on the parent LevelMap. Later touches are
 * ignored until Clean re-arms the star and shows it again.
 */
using UnityEngine;

public class Star : MonoBehaviour, ICleanable
{
    private Transform _transform;

    public BlockType type;

    private bool isActivated = false;

    SpriteRenderer sr;

    // Start is called before the first frame update
    void Start()
    {
        _transform = transform;

        if(sr == null)
        {
            sr = GetComponentInChildren<SpriteRenderer>();
        }
    }

    public void SetColor(Color c)
    {
        // The renderer is fetched here as well so that colouring works even before Start has run.
        if(sr == null)
        {
            sr = GetComponentInChildren<SpriteRenderer>();
        }

        if (type == BlockType.None)
        {
            sr.color = c;
        }
        else
        {
            // A type other than None picks a theme material by its numeric value minus one, so
            // value 1 reads index 0.
            sr.color = Controller.Instance.themeMaterials[(int)type - 1].color;
        }

    }

    public void Active() { gameObject.active = true; }
    public void Deactive() { gameObject.active = false; }

    public void Pop()
    {
        GetComponent<Animator>().SetTrigger("Active");
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (isActivated) return;

        if(collision.CompareTag("Block"))
        {
            Block block = collision.GetComponent<Block>();

            if(block.type == type)
            {
                isActivated = true;

                Pop();

                _transform.GetComponentInParent<LevelMap>().Check();
            }
        }
    }


    public void Clean()
    {
        isActivated = false;

        Active();
    }
}
