/*
 * Contract for receiving notice that a select listener was chosen.
 */
using UnityEngine;

public interface IOnButtonSelected
{
    void OnSelected(IButtonSelectListenner obj);
}
