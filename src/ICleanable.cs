/*
 * Contract for resetting an object; Star's Clean re-arms the star and shows it again.
 */
using UnityEngine;

public interface ICleanable
{
    void Clean();
}
