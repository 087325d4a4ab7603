using UnityEngine;

public class TitleOpenning : MonoBehaviour
{
    [SerializeField]
    GameObject title;

    // Start is called before the first frame update
    void Start()
    {
        // The title stays hidden until ActiveTitle is called.
        title.active = false;
    }

    public void SliceSFX()
    {
        Debug.Log("YO");
        SoundManager.Instance.PlaySFX(SFX.slice, 1);
    }

    public void ActiveTitle()
    {
        title.active = true;
    }
}
