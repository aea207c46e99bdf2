/*
 * Asset type, made from the SlotData menu, pairing a list of ints with a gun transform.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NewSlotData", menuName = "SlotData")]
public class GunSlot : ScriptableObject
{
    public List<int> possibleGunLevels;
    public Transform gunTransform;
}
