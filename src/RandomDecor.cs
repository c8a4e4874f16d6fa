/*
 * Decor sprite that, at Start, can take a random color from Colors and a sprite picked by the
 * current wave id.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomDecor : MonoBehaviour {
    public bool ChangeColor, ChangeSprite;
    public List<Sprite> Sprites = new List<Sprite>();
    public List<Color> Colors = new List<Color>();
    public SpriteRenderer m_Renderer;

	// Use this for initialization
	void Start () {
        if (ChangeColor)
            RandomizeColor();
        if (ChangeSprite)
            RandomizeSprite();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void RandomizeColor()
    {
        // The integer Range excludes its max, so every index in Colors can be picked.
        m_Renderer.color = Colors[Random.Range(0, Colors.Count)];
    }

    public void RandomizeSprite()
    {
		// With 3 sprites, wave 7 uses index 7 % 3 = 1, so the sprite set cycles with the wave.
		int spriteSet = EnemyManager.Instance.CurrentWave.id%Sprites.Count;
		
		m_Renderer.sprite = Sprites [spriteSet];
    }
}
