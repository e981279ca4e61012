/*
 * Holds one skill's name, an unlimited flag and its current value.
 */
using UnityEngine;
using Benchy;

public class SkillsItem : MonoBehaviour
{
    public Utils.SkillsNames sName;
    public bool unlimited;
    public float currentValue;
}
