/*
 * Holds a one-based position number that ItemDropHandler uses to index ItemPositions.
 */
using UnityEngine;

public class PositionIndex : MonoBehaviour
{
    public int PositionalIndex;
}
