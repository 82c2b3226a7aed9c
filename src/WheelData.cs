/*
 * Serializable wheel description. Radius, width, the NoTop flag and the tire prefab name are
 * serialized fields exposed through properties. ID and WheelType are auto-properties, which Unity
 * does not serialize.
 */
using UnityEngine;

[System.Serializable]
public class WheelData
{
       
    [SerializeField]
    private float radius;

    [SerializeField]
    private float width;

    [SerializeField]
    private bool noTop;

    [SerializeField]
    private string tirePrefab;

    public string ID { get; set; }

    public WheelType WheelType { get; set; }
 
    public float Radius
    {
        get { return radius;}
        set { radius = value;}
    }
 
	public float Width
    {
        get { return width;}
        set { width = value;}
    }
 
	public bool NoTop
    {
        get { return noTop;}
        set { noTop = value;}
    }
 
	public string TirePrefab
    {
        get { return tirePrefab;}
        set { tirePrefab = value;}
    }

}
