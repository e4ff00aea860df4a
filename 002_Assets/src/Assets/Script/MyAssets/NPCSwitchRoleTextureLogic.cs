/*
 * Swaps the materials on an NPC's model renderers for a while and then puts them back, in one of
 * two modes. The texture-only swap (SwitchTexture) is undone 0.8 s later through InvokeManager.
 * The covered swap (SwitchTextureWhenBeCovered) also switches to the Transparent/Diffuse shader
 * and a faded white color, and is undone by restoreAll. Backups are flat lists in
 * renderer-then-material order, and restoring walks the renderer list in that same order, so it
 * must see the same renderers and material counts as the backup did. A non-empty ShaderBackLst
 * marks the covered mode, and a non-empty TextureBackLst on its own marks the texture mode;
 * BeforeDash and Reset undo whichever mode is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCSwitchRoleTextureLogic
{
    private PKControl npc;

    public List<Texture> TextureBackLst;

    /// <summary>
    /// Shader applied to every material in the covered mode.
    /// </summary>
    private Shader shader;
    public List<Shader> ShaderBackLst;
    public List<Color> ColorBackLst;

    public NPCSwitchRoleTextureLogic( PKControl _npc )
    {
        TextureBackLst = new List<Texture>();

        this.npc = _npc;
        this.shader = Shader.Find("Transparent/Diffuse");
        this.ShaderBackLst = new List<Shader>();
        this.ColorBackLst = new List<Color>();
    }

    /// <summary>
    /// 备份和改变贴图
    /// </summary>
    /// <param name="_renderLst"></param>
    /// <param name="_texture"></param>
    public void BackUp( IList<Renderer> _renderLst, Texture _texture )
    {
        //重置
        Reset();

        //记录和改变原来的紫色贴图
        int _arrayIndex = 0;
        // Reset has already undone any earlier swap and emptied the lists, so this backup starts
        // from the real originals.
        for( int i = 0; i < _renderLst.Count; i++ )
        {
            Renderer _render = _renderLst[i];
            if( null == _render )
            {
                continue;
            }

            // Each read of materials returns the renderer's own material instances, so changing an
            // element changes what the renderer draws.
            for( int k = 0; k < _render.materials.Length; k++ )
            {
                TextureBackLst.Add( _render.materials[k].mainTexture );
                _arrayIndex++;

                _render.materials[k].mainTexture = _texture;
            }
        }
    }

    /// <summary>
    /// 还原贴图
    /// </summary>
    /// <param name="_renderLst"></param>
    public void Restore( IList<Renderer> _renderLst )
    {
        // With nothing backed up there is nothing to restore, which also makes a repeat call
        // harmless.
        if( TextureBackLst.Count <= 0 )
        {
            return;
        }

        //恢复原来的贴图
        int _arrayIndex = 0;
        for( int i = 0; i < _renderLst.Count; i++ )
        {
            Renderer _render = _renderLst[i];
            if( null == _render )
            {
                continue;
            }

            for( int k = 0; k < _render.materials.Length; k++ )
            {
                // _arrayIndex pairs each material with the backup taken at the same position. Null
                // renderers are skipped here as they were during the backup.
                _render.materials[k].mainTexture = TextureBackLst[_arrayIndex];
                _arrayIndex++;
            }
        }

        TextureBackLst.Clear();
    }

    /// <summary>
    /// 切换材质Texture
    /// </summary>
    public void SwitchTexture()
    {
        // Ignored while any swap is active or while the NPC is dashing. Otherwise a second hit
        // would back up the already swapped texture as if it were the original.
        if( TextureBackLst.Count > 0 || npc.BeInDash )
        {
            return;
        }

        RoleTexture _roleTexture = npc.CurRoleTexture;
        BackUp( _roleTexture.GetModelRendererLst(), _roleTexture.Texture2Change );

        RestoreTexture();
    }

    /// <summary>
    /// Timer 还原
    /// </summary>
    public void RestoreTexture()
    {
        // The texture comes back 0.8 s after the swap, unless the covered mode is active by then.
        Singleton<InvokeManager>.Instance.Invoke( 0.8f, restoreTexture );
    }

    /// <summary>
    /// 还原
    /// </summary>
    private void restoreTexture()
    {
        // If the covered swap began during the delay, this call steps aside and leaves the shared
        // backups for restoreAll.
        if( ShaderBackLst.Count > 0 )
        {
            return;
        }

        RoleTexture _roleTexture = npc.CurRoleTexture;
        Restore( _roleTexture.GetModelRendererLst() );
    }

    /// <summary>
    /// 冲刺前还原所有材质
    /// </summary>
    public void BeforeDash()
    {
        // The covered mode is checked first because it also fills TextureBackLst; a texture-only
        // restore would leave the shader and color changed.
        if( ShaderBackLst.Count > 0 )
        {
            restoreAll();
        }
        else if( TextureBackLst.Count > 0 )
        {
            restoreTexture();
        }
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void Reset()
    {
        BeforeDash();
    }

    /// <summary>
    /// 延迟后自动还原
    /// </summary>
    public void RestoreAll( float _timeDelay = 0f )
    {
        // Even a zero delay goes through InvokeManager rather than restoring at once.
        Singleton<InvokeManager>.Instance.Invoke( _timeDelay, restoreAll );
    }

    /// <summary>
    /// 切换成透明Shader
    /// </summary>
    public void SwitchTextureWhenBeCovered()
    {
        if( TextureBackLst.Count > 0 || npc.BeInDash )
        {
            return;
        }

        RoleTexture _roleTexture = npc.CurRoleTexture;
        BackUpAll( _roleTexture.GetModelRendererLst(), _roleTexture.TextureWhenBeCovered );

        // restoreAll clears this flag when it puts the materials back.
        npc.BeCovered = true;
    }

    /// <summary>
    /// 还原所有材质和Shader
    /// </summary>
    private void restoreAll()
    {
        RoleTexture _roleTexture = npc.CurRoleTexture;
        RestoreAll( _roleTexture.GetModelRendererLst() );

        if( npc.BeCovered )
        {
            npc.BeCovered = false;
        }
    }

    /// <summary>
    /// 备份和设置所有材质
    /// </summary>
    /// <param name="_renderLst"></param>
    /// <param name="_texture"></param>
    public void BackUpAll( IList<Renderer> _renderLst, Texture _texture )
    {
        //重置
        Reset();

        //记录和改变原来的
        int _arrayIndex = 0;
        for( int i = 0; i < _renderLst.Count; i++ )
        {
            Renderer _render = _renderLst[i];
            if( null == _render )
            {
                continue;
            }

            for( int k = 0; k < _render.materials.Length; k++ )
            {
                TextureBackLst.Add( _render.materials[k].mainTexture );
                ShaderBackLst.Add( _render.materials[k].shader );

                _arrayIndex++;

                _render.materials[k].mainTexture = _texture;
                _render.materials[k].shader = shader;

                if( _render.materials[k].HasProperty( "_Color" ) )
                {
                    ColorBackLst.Add( _render.materials[k].color );
                    // With the transparent shader, an alpha of 0.3 draws the model at 30% opacity.
                    _render.materials[k].color = new Color( 1f, 1f, 1f, 0.3f );
                }
            }
        }
    }

    /// <summary>
    /// 还原所有材质和Shader
    /// </summary>
    /// <param name="_renderLst"></param>
    public void RestoreAll( IList<Renderer> _renderLst )
    {
        // Both lists are required, so a texture-only backup is left for Restore to handle.
        if( TextureBackLst.Count <= 0 || ShaderBackLst.Count <= 0 )
        {
            return;
        }

        //恢复原来的材质
        int _arrayIndex = 0;
        for( int i = 0; i < _renderLst.Count; i++ )
        {
            Renderer _render = _renderLst[i];
            if( null == _render )
            {
                continue;
            }

            for( int k = 0; k < _render.materials.Length; k++ )
            {
                _render.materials[k].mainTexture = TextureBackLst[_arrayIndex];
                _render.materials[k].shader = ShaderBackLst[_arrayIndex];

                if( _render.materials[k].HasProperty( "_Color" ) )
                {
                    _render.materials[k].color = ColorBackLst[_arrayIndex];
                }

                _arrayIndex++;
            }
        }

        // Emptying all three lists ends the covered mode for the checks elsewhere in this class.
        TextureBackLst.Clear();
        ShaderBackLst.Clear();
        ColorBackLst.Clear();
    }
}
