/*
 * Positions, scales and colours the boss's floating health bar and turns it toward the main camera
 * every frame. Init reads the size "x;y" and offset "x;y;z" from the boss config. It adds the
 * offset of whichever LevelBossConfig shares the operater model's name, then hides the bar;
 * Character shows it once the appear sequence ends. UpdateHealth runs from Init and from
 * Character.Damage, mapping current health onto the HealthChanges thresholds to choose a colour
 * pair and fill.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
/// <summary>
/// 角色头部控制器，主要用来管理血条等信息，使其一直面向镜头
/// </summary>
public class CharacterHeadController : MonoBehaviour {

    public NGUISlider HealthSlider;

    private Character _character;

    public List<Texture> HealthColors;
    public Texture EmptyHealthTexture;

    public bool HealthSliderDisplay;

    public void Init(Character character)
    {
        _character = character;
        string[] healthLengths = _character.LevelBossData.HealthLength.Split(';');
        // Both strings must hold enough numeric pieces, two here and three for the offsets below,
        // or parsing fails.
        Vector2 healthLength = new Vector2(float.Parse(healthLengths[0], CultureInfo.InvariantCulture), float.Parse(healthLengths[1], CultureInfo.InvariantCulture));
        HealthSlider.transform.localScale = new Vector3(healthLength.x, healthLength.y, 1f);
        Vector3 extraHealthBarOffset = Vector3.zero;
        if (_character.CharacterOperaterCtrl != null
            && _character.CharacterOperaterCtrl.OperaterAnimaCtrl != null)
        {
            // A trailing "(Clone)" is removed before matching ModelName, and the first matching
            // config wins.
            string operateName = _character.CharacterOperaterCtrl.OperaterAnimaCtrl.name.Replace("(Clone)", string.Empty);
            foreach (LevelBossConfig lbc in DataManager.LevelBossDatas.Values)
            {
                if (lbc.ModelName == operateName)
                {
                    string[] healthOffs = lbc.HealthBarOffset.Split(';');
                    extraHealthBarOffset = new Vector3(float.Parse(healthOffs[0], CultureInfo.InvariantCulture), float.Parse(healthOffs[1], CultureInfo.InvariantCulture), float.Parse(healthOffs[2], CultureInfo.InvariantCulture));
                    break;
                }
            }
        }
        string[] healthBarOffsets = _character.LevelBossData.HealthBarOffset.Split(';');
        Vector3 healthBarOffset = new Vector3(float.Parse(healthBarOffsets[0], CultureInfo.InvariantCulture), float.Parse(healthBarOffsets[1], CultureInfo.InvariantCulture), float.Parse(healthBarOffsets[2], CultureInfo.InvariantCulture))
            + extraHealthBarOffset;
        HealthSlider.transform.localPosition = healthBarOffset;
        // Hidden until Character shows it after the appear sequence.
        SetHealthSliderDisplay(false);
        UpdateHealth();
    }

    public void SetHealthSliderDisplay(bool display)
    {
        HealthSlider.gameObject.SetActive(display);
        HealthSliderDisplay = display;
    }

    void Update()
    {
        HealthSlider.transform.LookAt(CameraController.m_pIns.MainCamera.transform.position);
    }

    /// <summary>
    /// 更新血条
    /// </summary>
    public void UpdateHealth()
    {
        // Thresholds descend, so segment i covers health above HealthChanges[i+1] up to
        // HealthChanges[i]. Colours are aligned to the end of HealthColors, which needs at least
        // as many entries as there are segments. Example: with thresholds 600;500;300 and four
        // colours, health 550 draws colour 1 over colour 2 at (550-500)/100 = 0.5. Health 200
        // reaches the last segment and draws colour 3 over the empty texture at 200/300.
        Texture foreHealthTexture = HealthColors[HealthColors.Count - 1];
        Texture backHealthTexture = EmptyHealthTexture;
        float healthRate = 1f;
        for (int i = 0; i < _character.HealthChanges.Count; ++i)
        {
            if (i == _character.HealthChanges.Count - 1)
            {
                healthRate = (float)_character.CurHealth / _character.HealthChanges[i];
                break;
            }
            else if (_character.CurHealth <= _character.HealthChanges[i]
                && _character.CurHealth > _character.HealthChanges[i + 1])
            {
                foreHealthTexture = HealthColors[HealthColors.Count - _character.HealthChanges.Count + i];
                backHealthTexture = HealthColors[HealthColors.Count - _character.HealthChanges.Count + i + 1];
                healthRate = (float)(_character.CurHealth - _character.HealthChanges[i + 1]) / (_character.HealthChanges[i] - _character.HealthChanges[i + 1]);
                break;
            }
        }

        HealthSlider.backgroundWidget.mainTexture = backHealthTexture;
        HealthSlider.foregroundWidget.mainTexture = foreHealthTexture;

        HealthSlider.backgroundWidget.MakePixelPerfect();
        HealthSlider.foregroundWidget.MakePixelPerfect();

        HealthSlider.value = healthRate;
    }

}
