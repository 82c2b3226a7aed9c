/*
 * Serializable row giving a car attribute's id, its maximum and name.
 */
using UnityEngine;

[System.Serializable]
public class DBCarAttribute
{
    public CarAttributeID id;

    public int max;

    public STR name;

}
