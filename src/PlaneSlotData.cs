/*
 * Asset type, made from the PlaneData menu, holding a plane sprite and agility value.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewPlaneData", menuName = "PlaneData")]
public class PlaneSlotData : ScriptableObject
{
  public Sprite artwork;
  public float agility;
 
}
