/*
 * Fills the level list once and passes it to the level-button manager. Clean passes on to that
 * manager, and Show and Hide toggle the menu object.
 */
using UnityEngine;

public class MenuController : MonoBehaviour, ICleanable
{
    [SerializeField] private LevelButtonManager levelButtonManager;
    [SerializeField] private Data data;

    public void SetUp() {
        // Only an empty Data is filled, so calling SetUp again adds no duplicate levels.
        if (data.Count() == 0) {
            for (int i = 1; i <= Controller.totalLevel; i++) {
                data.Add(new LevelData(i));
            }
        }
        levelButtonManager.SetUp(data);
    }

    public void Clean() {
        levelButtonManager.Clean();
    }

    public void Show() { gameObject.active = true; }
    public void Hide() { gameObject.active = false; }
}
