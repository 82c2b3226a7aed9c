/*
 * Hands out sprites from a shared cache and tints images.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads sprites from Resources/Sprites once each and greys images out.
/// </summary>
public class SpriteManager
{
    public static readonly SpriteManager Instance = new SpriteManager();

    private const string SPRITE_ROOT = "Sprites/";

    private Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    public Sprite GetSprite(string name)
    {
        Sprite sprite;
        // A null result is cached as well, so a missing sprite is looked up only once.
        if (!sprites.TryGetValue(name, out sprite)) {
            sprite = Resources.Load(SPRITE_ROOT + name, typeof(Sprite)) as Sprite;
            sprites[name] = sprite;
        }
        return sprite;
    }

    public void ImageToGray(Image image)
    {
        // The color tints the sprite: gray darkens it and white shows it unchanged, and either one
        // replaces any earlier tint.
        image.color = Color.gray;
    }

    public void ImageToNormal(Image image)
    {
        image.color = Color.white;
    }
}
