using UnityEngine;

/// <summary>
/// The look of the object's marker on the map.
/// </summary>
public class IndicateObjOnMap : MonoBehaviour
{
    public Color Color;
    public Vector3 Scale;
}
