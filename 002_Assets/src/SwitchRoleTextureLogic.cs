/*
 * Briefly replaces every material texture on the current role model with
 * RoleTexture.Texture2Change and puts the originals back 0.8 seconds later. BackUp saves them in
 * one flat list in renderer-then-material order and Restore reads them back in that order, so both
 * must see the same renderers with the same material counts. A non-empty list means a swap is
 * active; it blocks new swaps until Restore clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System;

public class SwitchRoleTextureLogic : MonoBehaviour {
    public static SwitchRoleTextureLogic m_pIns = null;

    [HideInInspector]
    public List<Texture> TextureBackLst;
    #region TextureBack
    void Awake()
    {
        m_pIns = this;
    }

    void Start () {
        TextureBackLst = new List<Texture>();
    }

    RoleTexture roleTexture
    {
        get
        {
            return RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<RoleTexture>();
        }
    }

    public void BackUp(IList<Renderer> _renderLst, Texture _texture) {
        int lstCount = 0;
        for (int i = 0; i < _renderLst.Count; i++) {
            Renderer render = _renderLst[i];
            if (null == render) {
                continue;
            }
            for (int j = 0; j < render.materials.Length; j++) {
                TextureBackLst.Add(render.materials[j].mainTexture);
                lstCount++;
                render.materials[j].mainTexture = _texture;
            }
        }
    }

    public void Restore(IList<Renderer> _renderLst) {
        if (TextureBackLst.Count <= 0) {
            return;
        }
        int count = 0;
        for (int i = 0; i < _renderLst.Count; i++) {
            Renderer render = _renderLst[i];
            if (render == null) {
                continue;
            }
            for (int j = 0; j < render.materials.Length; j++) {
                render.materials[j].mainTexture = TextureBackLst[count++];
            }
        }
        TextureBackLst.Clear();
    }
    #endregion
    /// <summary>
    /// Skipped while a swap is active or the role is dashing.
    /// </summary>
    public void SwitchTexture()
    {
        if (TextureBackLst.Count > 0 || RoleControl.m_pIns.m_bDash) {
            return;
        }
        RoleTexture rt = roleTexture;
        BackUp(rt.GetModelRendererLst(), rt.Texture2Change);
        Invoke("RestoreTexture", 0.8f);
    }

    public void RestoreTexture() {
        RoleTexture rt = roleTexture;
        Restore(rt.GetModelRendererLst());
    }

    /// <summary>
    /// Ends an active swap at once so a dash starts with the original textures; the pending
    /// RestoreTexture then finds the list empty and returns.
    /// </summary>
    public void BeforeDash() {
        if (TextureBackLst.Count > 0) {
            RestoreTexture();
        }
    }

    public void Reset() {
        BeforeDash();
    }

}
