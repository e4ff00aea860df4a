/*
 * Wraps one texture in an NGUI atlas that holds a single sprite and is created on this GameObject
 * when first needed. Both public Init overloads lead into init, and each call replaces the atlas
 * texture and its sprite list.
 */
using UnityEngine;

public class ImageLoader : MonoBehaviour {

    private UIAtlas uiAtlas;

    public void Init(ref UISprite _sprite, Texture2D _tex, int _maxSize)
    {
        init(ref _sprite, _tex, _maxSize);
    }

    public void Init(ref UISprite _sprite, Texture _tex, int _maxSize)
    {
        init(ref _sprite,_tex, _maxSize);
    }

    private void init(ref UISprite _sprite, Texture _tex, int _maxSize)
    {
        if (_tex == null)
            return;

        // The atlas and its material are made only once and then reused, so later calls only swap
        // the texture.
        if (uiAtlas == null)
        {
            Shader shaderUIPK = Shader.Find("Unlit/Transparent Colored");
            Material matPK = new Material(shaderUIPK); 
            uiAtlas = gameObject.AddComponent<UIAtlas>();
            uiAtlas.spriteMaterial = matPK;
        }

        uiAtlas.spriteMaterial.mainTexture = _tex;

        UISpriteData spriteData = new UISpriteData();
        spriteData.name = _tex.name;
        spriteData.SetRect(0, 0, _tex.width, _tex.height);

        // Clearing before adding leaves exactly one sprite entry, named after the texture and
        // covering its full width and height.
        uiAtlas.spriteList.Clear();
        uiAtlas.spriteList.Add(spriteData);        
    }

}
