/*
 * A component that carries only a block type and has no behaviour.
 */
using UnityEngine;

public class DeliverZone : MonoBehaviour
{
    public BlockType type = BlockType.None;
}
