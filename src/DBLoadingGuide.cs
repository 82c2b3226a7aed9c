/*
 * Serializable row for a loading guide: id, an x and y position, icon name and three texts.
 */
using UnityEngine;

[System.Serializable]
public class DBLoadingGuide
{
    public LoadingGuideID id;

    public float posX;

    public float posY;

    public string icon;

    public STR textInfo;

    public STR textLeft;

    public STR textRight;
}
