/*
 * Swaps renderer materials to a see-through look and back. A TextureSwitchController records each
 * material's texture and shader, then applies the given texture, the "Transparent/Diffuse" shader
 * and white at 0.3 alpha where the material has a color; RestoreAll puts the recorded values back.
 * RoadTextureManager pools controllers for reuse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class TextureSwitchController {
    private Shader shader;
    List<Shader> shaderBackLst;
    List<Color> colorBackLst;
    List<Texture> textureBackLst;
	public TextureSwitchController() {
        textureBackLst = new List<Texture>();
        shader = Shader.Find("Transparent/Diffuse");
        shaderBackLst = new List<Shader>();
        colorBackLst = new List<Color>();
	}
	/// <summary>
	/// Backups are appended in renderer order, then material order; null renderers are skipped and
	/// add nothing.
	/// </summary>
	public void BackUpAll(IList<Renderer> _renderLst,Texture _texture) {
        int num = 0;
        for (int i = 0; i < _renderLst.Count; ++i)
        {
            Renderer renderer = _renderLst[i];

            if (null == renderer)
            {
                continue;
            }

            for (int j = 0; j < renderer.materials.Length; ++j)
            {
                textureBackLst.Add(renderer.materials[j].mainTexture);
                shaderBackLst.Add(renderer.materials[j].shader);
                ++num;
                renderer.materials[j].mainTexture = _texture;
                renderer.materials[j].shader = shader;

                if (renderer.materials[j].HasProperty("_Color"))
                {
                    colorBackLst.Add(renderer.materials[j].color);
                    renderer.materials[j].color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
                }
            }
        }
	}
	/// <summary>
	/// Restores with a running index, so it needs the same renderers, in the same order and with
	/// the same material counts, as the matching BackUpAll. Does nothing when no backup is held,
	/// and empties the backups afterwards.
	/// </summary>
	public void RestoreAll(IList<Renderer> _renderLst) {
        if (textureBackLst.Count <= 0)
        {
            return;
        }
        int index = 0;
        for (int i = 0; i < _renderLst.Count; ++i)
        {
            Renderer renderer = _renderLst[i];

            if (renderer == null)
            {
                continue;
            }

            for (int j = 0; j < renderer.materials.Length; ++j)
            {
                renderer.materials[j].mainTexture = textureBackLst[index];
                renderer.materials[j].shader = shaderBackLst[index];

                if (renderer.materials[j].HasProperty("_Color"))
                {
                    renderer.materials[j].color = colorBackLst[index];
                }

                ++index;
            }
        }

        textureBackLst.Clear();
        shaderBackLst.Clear();
        colorBackLst.Clear();
    }
}
public class RoadTextureManager
{
    /// <summary>
    /// The shared instance comes from the generic Singleton holder.
    /// </summary>
    public static RoadTextureManager Instance { get { return Singleton<RoadTextureManager>.Instance; } }
    private IList<TextureSwitchController> freeLst;
    private RoadTextureManager(){
        freeLst = new List<TextureSwitchController>();
    }
    /// <summary>
    /// Reuses the oldest recycled controller when one exists, otherwise makes a new one.
    /// </summary>
    public TextureSwitchController GetOneController() {
        TextureSwitchController _ret = null;
        if (freeLst.Count > 0) {
            _ret = freeLst[0];
            freeLst.RemoveAt(0);
		}else {
            _ret = new TextureSwitchController();
		}
		return _ret;
	}
    /// <summary>
    /// Does not clear the controller's backups; a controller restored with RestoreAll before
    /// recycling comes back empty.
    /// </summary>
    public void Recycle(TextureSwitchController _controller) {
        freeLst.Add(_controller);
    }
}
