/*
 * Holds a single serialized float, threshNum, and has no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class ThreshScript : MonoBehaviour
{
    public float threshNum;
}
