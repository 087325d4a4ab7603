/*
 * Contract for an object that reacts to being selected.
 */
using UnityEngine;

public interface IButtonSelectListenner
{
    void Select();
}
